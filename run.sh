#!/bin/bash
# Start YODA: builds if needed, prepares the run folder ./run and starts Yoda.exe under Mono
# (under xvfb-run when there is no display).
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="${YODA_RUN:-$ROOT/run}"
dotnet build "$ROOT/src/YODA/YODA.csproj" -nologo -v q
BIN="$ROOT/src/YODA/bin/Debug/net48"
mkdir -p "$RUN/TEMP" "$RUN/MODELE"
cp -u "$BIN"/*.exe "$BIN"/*.dll "$RUN"/
[ -f "$RUN/yoda.ini" ] || cp "$ROOT/src/YODA/yoda.ini" "$RUN/yoda.ini"
# The six models that YodaExcelClass.InitModel copies into DOC, and the models of MODELE.
cp -u "$ROOT"/models/* "$RUN"/
cp -u "$ROOT"/models/* "$RUN/MODELE"/
cp -u "$ROOT/src/YODA/yoda.pdf" "$RUN"/
cp -u "$ROOT"/stubs/bin/CASH.exe "$ROOT"/stubs/bin/Cash.exe "$RUN"/
cd "$RUN"
# The code spells some file names in several cases; Mono does not fold case.
link() { [ -e "$2" ] || [ -L "$2" ] || ln -s "$1" "$2"; }
link yoda.ini Yoda.ini; link yoda.ini YODA.ini; link YODA.mdb Yoda.mdb; link YODA.mdb yoda.mdb
link TEMP temp; link TEMP Temp; link DOC Doc; link LastBackup.txt LastBackUp.txt
# Image.FromFile hands its path to libgdiplus, which MONO_IOMAP does not reach: the logo's .\ spelling.
link login.gif '.\login.gif'
export PATH="$ROOT/stubs/bin:$PATH" MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then exec mono Yoda.exe "$@"; else exec xvfb-run -a mono Yoda.exe "$@"; fi
