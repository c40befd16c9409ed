#!/usr/bin/env bash
# Builds everything and runs every test (under Xvfb, against PostgreSQL on 127.0.0.1).
set -euo pipefail
cd "$(dirname "$0")"
. ./setup.sh
xvfb-run -a dotnet test tests/Tests.csproj -c Release --no-build -nologo "$@"
