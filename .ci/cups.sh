#!/bin/bash
# Starts the CUPS scheduler if it is not running and creates the queue "PDF" (cups-pdf) if it is
# missing. Safe to run again. Needs the Debian packages cups and printer-driver-cups-pdf.
# cups-pdf writes each job as a PDF into Out of /etc/cups/cups-pdf.conf: ${HOME}/PDF of the
# job's user (root: /root/PDF), anonymous jobs into /var/spool/cups-pdf/ANONYMOUS.
set -e

if ! lpstat -r 2>/dev/null | grep -q "is running"; then
  mkdir -p /run/cups
  cupsd
  for i in $(seq 1 50); do
    lpstat -r 2>/dev/null | grep -q "is running" && break
    sleep 0.2
  done
  lpstat -r | grep -q "is running" || { echo "cups.sh: cupsd did not start" >&2; exit 1; }
fi

if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null
fi
cupsenable PDF
cupsaccept PDF
