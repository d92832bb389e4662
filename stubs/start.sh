#!/usr/bin/env bash
# Starts the cockpit program with its stand-ins: the serial line (serial-line.sh), the panel board
# (PanelBoard) and the connect hub (ConnectHub). Builds if needed, points `port` at the line in the
# copy of configuracion.ini beside the built exe, runs the program (under xvfb-run -a when there is
# no display) and ends the stand-ins when the program closes.
# Usage: stubs/start.sh [SWITCHES_FILE] [VALUES_FILE]   (defaults: stubs/switches.txt, stubs/values.txt)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
top=$(dirname "$here")
if [ -z "${SERIAL_APP:-}" ]; then
  dotnet build "$top/VFCockpit.slnx" -v q -nologo >/dev/null || dotnet build "$top/VFCockpit.slnx" -v q -nologo
  exec "$here/serial-line.sh" "$0" "$@"
fi
switches=$(readlink -f "${1:-$here/switches.txt}")
values=$(readlink -f "${2:-$here/values.txt}")
bin="$top/VFCockpitSOLOGA/bin/Debug/net48"
mono "$here/PanelBoard/bin/Debug/net48/PanelBoard.exe" "$SERIAL_BOARD" "$switches" &
board=$!
mono "$here/ConnectHub/bin/Debug/net48/ConnectHub.exe" "$values" &
hub=$!
trap 'kill $board $hub 2>/dev/null || true' EXIT
sed -i "s|^port=.*|port=$SERIAL_APP|" "$bin/configuracion.ini"
cd "$bin"
if [ -n "${DISPLAY:-}" ]; then mono VFCockpitSOLOGA.exe; else xvfb-run -a mono VFCockpitSOLOGA.exe; fi
