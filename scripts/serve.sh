#!/usr/bin/env bash
# Builds and serves every web service at http://127.0.0.1:PORT/ (PORT: first argument, default
# 8080) until stopped with Ctrl-C.
set -euo pipefail
source "$(dirname "$0")/host.sh"
install_packages
build
start_host "${1:-8080}"
echo "Serving the web services at http://127.0.0.1:${1:-8080}/ (Ctrl-C stops)"
wait
