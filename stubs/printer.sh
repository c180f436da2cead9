#!/bin/bash
# Stand-in for a real printer: starts CUPS and makes the cups-pdf virtual printer "PDF" the default.
# Printing writes a PDF into /var/spool/cups-pdf/ANONYMOUS (or ~/PDF).
for i in $(seq 50); do
    pgrep -x cupsd >/dev/null || cupsd
    lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
    lpadmin -d PDF 2>/dev/null && exit
    sleep 0.2
done
exit 1
