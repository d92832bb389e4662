#!/usr/bin/env bash
# Stand-in for the serial cable to the I2C panel board: a linked pseudo-terminal pair from socat,
# plus modemlines.c (built here with gcc, loaded with LD_PRELOAD) so that Mono's SerialPort can
# open a pseudo-terminal. Runs the command it is given with the line in place and tells it the two
# ends: SERIAL_APP (the program's end) and SERIAL_BOARD (the board's end).
# Usage: stubs/serial-line.sh COMMAND [ARGS...]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
work=$(mktemp -d)
lib="$here/obj/modemlines.so"
if [ ! -f "$lib" ] || [ "$here/modemlines.c" -nt "$lib" ]; then
  mkdir -p "$here/obj"
  gcc -shared -fPIC -O2 -o "$lib" "$here/modemlines.c" -ldl
fi
socat pty,raw,echo=0,link="$work/app" pty,raw,echo=0,link="$work/board" 2>"$work/socat.log" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null || true; rm -rf "$work"' EXIT
for _ in $(seq 50); do [ -e "$work/app" ] && [ -e "$work/board" ] && break; sleep 0.1; done
[ -e "$work/app" ] || { echo "serial-line: socat made no pseudo-terminal pair" >&2; cat "$work/socat.log" >&2; exit 1; }
export SERIAL_APP SERIAL_BOARD LD_PRELOAD="$lib${LD_PRELOAD:+:$LD_PRELOAD}"
SERIAL_APP=$(readlink -f "$work/app")
SERIAL_BOARD=$(readlink -f "$work/board")
"$@"
