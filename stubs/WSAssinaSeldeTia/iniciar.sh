#!/bin/sh
# Starts the document web-service stand-in (xsp4 on port 56754) in the background unless something already answers there.
cd "$(dirname "$0")" || exit 1
URL=http://localhost:56754/WSAssinaSeldeTia/ServicoAssinaSeldeTia.asmx
curl -sf -o /dev/null "$URL?wsdl" && exit 0
setsid nohup xsp4 --port 56754 --nonstop --applications "/WSAssinaSeldeTia:$(pwd)" </dev/null >xsp4.log 2>&1 &
for i in $(seq 60); do
	sleep 1
	curl -sf -o /dev/null "$URL?wsdl" && exit 0
done
echo "xsp4 não respondeu em $URL (veja $(pwd)/xsp4.log)" >&2
exit 1
