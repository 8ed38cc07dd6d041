#!/usr/bin/env bash
# Update page stand-in: serves stubs/update on 127.0.0.1:8765, where the settings downloadLink
# and updatePageLink point. update/update.txt holds the line that UpdateChecker looks for.
cd "$(dirname "$0")/update" && exec python3 -m http.server 8765 --bind 127.0.0.1
