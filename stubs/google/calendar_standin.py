#!/usr/bin/env python3
"""Stand-in for Google Calendar (API v3 "events: insert"), for SoltiLib.GoogleAPI.CallCalendar.
Answers POST .../events with the event, an id and status "confirmed", and records each event as
one JSON line in the log file (default TEMP/calendar.log). Nothing is sent to Google.
Usage: calendar_standin.py [port (8091)] [log file]"""
import http.server, json, os, sys, uuid

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8091
LOG = sys.argv[2] if len(sys.argv) > 2 else os.path.join("TEMP", "calendar.log")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if not self.path.endswith("/events"):
            return self.send_error(404)
        try:
            event = json.loads(body)
        except ValueError:
            return self.send_error(400)
        event.update(id=uuid.uuid4().hex, status="confirmed")
        os.makedirs(os.path.dirname(LOG) or ".", exist_ok=True)
        with open(LOG, "a", encoding="utf-8") as f:
            f.write(json.dumps(event, ensure_ascii=False) + "\n")
        out = json.dumps(event).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)


http.server.HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
