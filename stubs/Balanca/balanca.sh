#!/bin/bash
# Scale stand-in: a pseudo-terminal named DIR/COM<PORTA> whose far end (balanca.py) answers as
# the scale model does. serialPC opens "COM" + port relative to the program's working directory,
# so run the program from DIR, with LD_PRELOAD=DIR/libptymodem.so (see ptymodem.c).
# usage: balanca.sh DIR PORTA MODELO PESO      e.g. balanca.sh /tmp/pdv 3 Toledo-PRT2 1250
# Prints the pid of socat; kill it to take the scale away.
set -e
aqui="$(cd "$(dirname "$0")" && pwd)"
dir="$1"; porta="$2"; modelo="$3"; peso="$4"
mkdir -p "$dir"
[ -f "$dir/libptymodem.so" ] || cc -shared -fPIC -O2 -o "$dir/libptymodem.so" "$aqui/ptymodem.c" -ldl
rm -f "$dir/COM$porta"
socat pty,raw,echo=0,link="$dir/COM$porta" SYSTEM:"exec python3 -u '$aqui/balanca.py' '$modelo' '$peso'" >/dev/null 2>&1 &
echo $!
for i in $(seq 1 50); do [ -e "$dir/COM$porta" ] && exit 0; sleep 0.1; done
echo "balanca.sh: $dir/COM$porta not created" >&2
exit 1
