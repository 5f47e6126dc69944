#!/usr/bin/env bash
# Installs what is missing, builds, starts the web services host on a loopback port, runs every
# test and stops the host.
set -euo pipefail
source "$(dirname "$0")/host.sh"
install_packages
build
PORT=${TEST_PORT:-8090}
start_host "$PORT"
INDICATORS_URL="http://127.0.0.1:$PORT/" dotnet test "$ROOT/Indicators.sln" --no-build
