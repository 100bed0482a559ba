#!/usr/bin/env bash
# Starts the authentication server stand-in on 127.0.0.1:8080 (the program's default server address) and the
# program under Mono against it, with the vpncmd stand-in in the program's VpnCmdDeployPath folder and, through
# ComSpec, the route stand-in. Usage: stubs/start.sh [/en|/ja]   (needs a display; e.g. under xvfb-run -a)
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build VPNManagementTool.slnx -v q -nologo
APP=VPNManagementTool/bin/Debug/net48
mkdir -p "$APP/vpncmd"
cp stubs/VpnCmdStub/bin/Debug/net48/vpncmd*.exe* "$APP/vpncmd/"
mono stubs/AuthServerStub/bin/Debug/net48/AuthServerStub.exe 8080 stubs/AuthServerStub/seed.xml &
SERVER=$!
trap 'kill $SERVER' EXIT
export MONO_IOMAP=all
export ComSpec="$PWD/stubs/RouteStub/bin/Debug/net48/cmd.exe"
mono "$APP/VPNManagementTool.exe" "$@"
