#!/usr/bin/env bash
# Builds and runs the example program; its SQLite files are written beside it.
set -euo pipefail
source "$(dirname "$0")/host.sh"
install_packages
dotnet build "$ROOT/examples/Example.csproj"
cd "$ROOT/examples/bin/Debug/net48"
mono Example.exe
