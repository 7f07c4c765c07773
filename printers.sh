#!/bin/bash
# Sets up this machine's printers for the suite: CUPS with two cups-pdf queues, PDF (the printer
# config.ini names) and VPSign_VPad (the pad's printer, "VPSign VPad"). Printed jobs land as PDF
# files in ~/PDF of the user who printed.
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
for queue in PDF VPSign_VPad; do
	lpadmin -p "$queue" -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
done
lpstat -p
