#!/usr/bin/env bash
# The start: builds, starts the server stand-in in the background, waits until it answers, then
# runs the example, which reads its commands from standard input.
set -e
cd "$(dirname "$0")/.."
dotnet build --nologo -v q 1>&2
export WWW_SERVER="${WWW_SERVER:-http://127.0.0.1:${PORT:-8765}}"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll >/dev/null &
server=$!
trap 'kill $server' EXIT
until curl -s -o /dev/null "$WWW_SERVER/moregames/moregames.xml"; do sleep 0.5; done
dotnet example/bin/Debug/net10.0/Example.dll
