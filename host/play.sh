#!/usr/bin/env bash
# Starts the stub server on this machine, then the game, whose server names are pointed at it.
# bash host/play.sh [--platform NAME] [--data FOLDER]   (commands on standard input)
cd "$(dirname "$0")/.." || exit 1
dotnet build host/Host.csproj -v q -nologo >&2 && dotnet build stubs/Server/Server.csproj -v q -nologo >&2 || exit 1
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --web 8080 --match 8090 >&2 &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/8080) 2>/dev/null && break; sleep 0.1; done
export WWW_HOSTS=fs2.solnozo.example=127.0.0.1:8080,gamecenter.example=127.0.0.1:8080 MATCH_SERVER=127.0.0.1:8090
dotnet host/bin/Debug/net10.0/Host.dll "$@"
