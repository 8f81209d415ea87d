#!/usr/bin/env bash
# Builds everything, starts the resource server stand-in on 127.0.0.1, runs the example with the
# standard proxy setting pointing at it, and stops the server.
set -e
cd "$(dirname "$0")/.."
dotnet build example -v q -nologo
dotnet build stubs/Cdn -v q -nologo
dotnet stubs/Cdn/bin/Debug/net10.0/Cdn.dll http://127.0.0.1:8099 > /dev/null &
trap 'kill $!' EXIT
until (exec 3<> /dev/tcp/127.0.0.1/8099) 2> /dev/null; do sleep 0.2; done
http_proxy=http://127.0.0.1:8099 dotnet example/bin/Debug/net10.0/example.dll
