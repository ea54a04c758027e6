#!/bin/sh
# Builds GPSmeter, starts the stand-in server (stubs/server.py) on 127.0.0.1 and runs the program
# under Mono, on this desktop's display or, without one, under Xvfb. PORT picks the server's port.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build GPSmeter.sln
python3 stubs/server.py "$PORT" --version 5.4.0 --log server.log &
server=$!
trap 'kill $server' EXIT
export MONO_IOMAP=all
export http_proxy=http://127.0.0.1:$PORT
exe=GPSmeter/bin/Debug/net48/GPSmeter.exe
if [ -n "$DISPLAY" ]; then
	mono "$exe"
else
	xvfb-run -a mono "$exe"
fi
