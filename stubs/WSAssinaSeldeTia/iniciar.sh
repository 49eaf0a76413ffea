#!/bin/sh
# Starts the document web-service stand-in on http://localhost:56754/WSAssinaSeldeTia/ in the background, unless it already answers.
cd "$(dirname "$0")" || exit 1
URL=http://localhost:56754/WSAssinaSeldeTia/ServicoAssinaSeldeTia.asmx
curl -sf "$URL?wsdl" | grep -q wsdl:definitions && exit 0
mkdir -p bin
[ bin/Hospedeiro.exe -nt Hospedeiro.cs ] || mcs -nologo -r:System.Web -out:bin/Hospedeiro.exe Hospedeiro.cs || exit 1
setsid nohup mono bin/Hospedeiro.exe 56754 /WSAssinaSeldeTia . </dev/null >servidor.log 2>&1 &
PID=$!
for i in $(seq 60); do
	curl -sf "$URL?wsdl" | grep -q wsdl:definitions && exit 0
	kill -0 $PID 2>/dev/null || break
	sleep 1
done
echo "O serviço substituto não respondeu em $URL (veja $(pwd)/servidor.log)" >&2
exit 1
