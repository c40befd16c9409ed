#!/usr/bin/env bash
# Starts the program (under Xvfb when there is no display). Arguments go to ErpMain.exe,
# e.g. ./start.sh transfer ... or ./start.sh sync ...
set -euo pipefail
cd "$(dirname "$0")"
. ./setup.sh
cd 000_ErpMain/bin/Release/net48
if [ -n "${DISPLAY:-}" ]; then
    exec mono ErpMain.exe "$@"
else
    exec xvfb-run -a mono ErpMain.exe "$@"
fi
