#!/bin/bash
# Starts the CUPS scheduler if it is not running and creates the queue "PDF" (cups-pdf) if it is
# missing. Safe to run again. Needs the Debian packages cups and printer-driver-cups-pdf.
# cups-pdf writes each job as a PDF into Out of /etc/cups/cups-pdf.conf: ${HOME}/PDF of the
# job's user (root: /root/PDF), anonymous jobs into /var/spool/cups-pdf/ANONYMOUS.
# The receipts are laid out in "Lucida Console" (a Windows font); fontconfig would stand a
# proportional font in for it and the columns would not line up, so it is aliased to DejaVu Sans
# Mono (fonts-dejavu-core).
# cups-pdf labels each job with its job id (Label 1), so each receipt is a file of its own.
# The raw queue "Etiqueta" (label printer, RawPrinterHelper) writes each job's bytes unchanged to
# /tmp/Etiqueta.prn (CUPS' file device, FileDevice Yes), which the tests read.
set -e
export LC_ALL=C

conf=/etc/fonts/conf.d/60-lucida-console.conf
if [ ! -f $conf ]; then
  cat > $conf <<'XML'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig>
  <alias binding="same">
    <family>Lucida Console</family>
    <prefer><family>DejaVu Sans Mono</family></prefer>
  </alias>
</fontconfig>
XML
  fc-cache -f >/dev/null 2>&1 || true
fi

if ! grep -q '^FileDevice Yes' /etc/cups/cups-files.conf; then
  echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
  # a scheduler already running reads it only at its start
  pkill -x cupsd && sleep 1 || true
fi
sed -i 's/^#\?Label .*/Label 1/' /etc/cups/cups-pdf.conf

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
if ! lpstat -p Etiqueta >/dev/null 2>&1; then
  # a queue without a driver runs no filter, and the file device then writes nothing: the
  # driver hands each raw job to CUPS' gziptoany, which passes its bytes on unchanged
  printf '%s\n' '*PPD-Adobe: "4.3"' '*NickName: "Raw"' '*cupsFilter: "application/vnd.cups-raw 0 gziptoany"' > /tmp/Etiqueta.ppd
  lpadmin -p Etiqueta -v file:/tmp/Etiqueta.prn -E -P /tmp/Etiqueta.ppd 2>/dev/null
fi
cupsenable Etiqueta
cupsaccept Etiqueta
