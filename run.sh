#!/usr/bin/env bash
# Starts the server replacement and the phone host together. The host reads one command a line from
# standard input (a terminal or a pipe) and prints the screen after each; it stops at end of input.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-5080}
dotnet build -nologo -v q stubs/PelvoLinServer/PelvoLinServer.csproj >/dev/null
dotnet build -nologo -v q stubs/PhoneHost/PhoneHost.csproj >/dev/null
dotnet stubs/PelvoLinServer/bin/Debug/net10.0/PelvoLinServer.dll "$PORT" >&2 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do sleep 0.2; done
export PELVOLIN_API_URL=http://127.0.0.1:$PORT/api
export PELVOLIN_WP_URL=http://127.0.0.1:$PORT
export PELVOLIN_NICOSIA_URL=http://127.0.0.1:$PORT/nicosia
dotnet stubs/PhoneHost/bin/Debug/net10.0/PhoneHost.dll
