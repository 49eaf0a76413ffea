#!/usr/bin/env bash
# Starts Assina SeldeTia Web under Mono: ./iniciar.sh CHAVE [SENHA NOME]
# Does what an installer would: the registry values, the install folder and its database, the test PKI and
# the web-service stand-in; then runs the program for the login CHAVE (stored first when SENHA and NOME follow).
set -e
raiz=$(cd "$(dirname "$0")" && pwd)
export MONO_IOMAP=all
inst="${ASSINA_INST:-$raiz/install}"
mkdir -p "$inst"

exe="$raiz/AssinaSeldetiaWEB/bin/Debug/net48/AssinaSeldetiaWEB.exe"
[ -f "$exe" ] || dotnet build "$raiz/AssinaSeldetiaWEB" -v q -nologo >/dev/null

csharp -e "var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\SeldeTia\\Assina SeldeTia Web\"); k.SetValue(\"Caminho Inst\", \"$inst\"); k.SetValue(\"Versao\", \"${ASSINA_VERSAO:-1.0.0}\"); k.Close();"
[ -f "$inst/SLAssinaWEB.sqlite" ] || sqlite3 "$inst/SLAssinaWEB.sqlite" < "$raiz/AssinaSeldetiaWEBCore/SLAssinaWEB.sql"

[ -d "$raiz/stubs/pki/out" ] || bash "$raiz/stubs/pki/gerar.sh"
bash "$raiz/stubs/WSAssinaSeldeTia/iniciar.sh"

cd "$inst"
exec mono "$exe" "$@"
