#!/usr/bin/env python3
# Stand-in for the Google Geocoding web service (maps/api/geocode/json), for YODA's GoogleGeocoder.
# It answers GET ...?address=<text> in Google's JSON shape (status, results[0].geometry.location
# lat/lng) from the small table of French towns below: the first five-digit postal code of the
# address that the table holds, else the first town name of the table found in the address.
# Anything else gets status ZERO_RESULTS. Each request is logged on stderr (address and answer).
# Start: python3 stubs/geocoder/geocoder.py [port]   (default 8089; yoda.ini [GOOGLE] GEOCODER=
# http://127.0.0.1:8089/maps/api/geocode/json)
import json
import re
import sys
import unicodedata
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs

# postal code, town, latitude, longitude
TOWNS = [
    ("75001", "Paris", 48.8603, 2.3477),
    ("69001", "Lyon", 45.7676, 4.8344),
    ("13001", "Marseille", 43.2999, 5.3841),
    ("31000", "Toulouse", 43.6045, 1.4440),
    ("33000", "Bordeaux", 44.8378, -0.5792),
    ("44000", "Nantes", 47.2184, -1.5536),
    ("59000", "Lille", 50.6292, 3.0573),
    ("67000", "Strasbourg", 48.5734, 7.7521),
    ("38000", "Grenoble", 45.1885, 5.7245),
    ("73000", "Chambery", 45.5646, 5.9178),
    ("74000", "Annecy", 45.8992, 6.1294),
    ("62000", "Arras", 50.2910, 2.7775),
    ("06000", "Nice", 43.7102, 7.2620),
    ("35000", "Rennes", 48.1173, -1.6778),
]


def plain(text):
    """Upper case without accents, for comparing town names."""
    text = unicodedata.normalize("NFD", text)
    return "".join(c for c in text if unicodedata.category(c) != "Mn").upper()


def find(address):
    for code in re.findall(r"\b\d{5}\b", address):
        for town in TOWNS:
            if town[0] == code:
                return town
    words = plain(address)
    for town in TOWNS:
        if re.search(r"\b" + plain(town[1]) + r"\b", words):
            return town
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        address = parse_qs(urlparse(self.path).query).get("address", [""])[0]
        town = find(address)
        if town is None:
            answer = {"results": [], "status": "ZERO_RESULTS"}
        else:
            code, name, lat, lng = town
            location = {"lat": lat, "lng": lng}
            answer = {"results": [{
                "formatted_address": "%s %s, France" % (code, name),
                "geometry": {"location": location, "location_type": "APPROXIMATE",
                             "viewport": {"northeast": location, "southwest": location}},
                "types": ["locality", "political"]}], "status": "OK"}
        body = json.dumps(answer).encode("utf-8")
        self.log_message("address=%r -> %s", address, answer["status"])
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=UTF-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
