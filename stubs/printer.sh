#!/usr/bin/env bash
# Printer stand-in: starts CUPS with Debian's PDF printer (cups-pdf) as the default printer.
# Each print job lands as a PDF in ~/PDF of the user who printed.
set -e
if ! command -v cupsd >/dev/null || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
  apt-get install -y cups printer-driver-cups-pdf poppler-utils
fi
pgrep -x cupsd >/dev/null || cupsd
lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
