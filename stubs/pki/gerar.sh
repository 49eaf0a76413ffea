#!/bin/bash
# Test PKI (stands in for ICP-Brasil): CA "AC TESTE SELDETIA" and its CRL, signers as PFX (password 1234),
# a TSA certificate; puts the CA into Mono's trusted roots and signer.pfx (with its key) into the personal store.
set -e
PKI="$(cd "$(dirname "$0")" && pwd)"
OUT="$PKI/out"
LCR=http://localhost:56754/WSAssinaSeldeTia/lcr/ac-teste.crl
rm -rf "$OUT.tmp" && mkdir -p "$OUT.tmp" && cd "$OUT.tmp"
touch index.txt && echo 01 > crlnumber
cat > ac.cnf <<CNF
[ca]
default_ca = ac
[ac]
database = index.txt
certificate = ca.crt
private_key = ca.key
default_md = sha256
default_crl_days = 3650
crlnumber = crlnumber
crl_extensions = lcr_ext
[lcr_ext]
authorityKeyIdentifier = keyid:always
[req]
distinguished_name = dn
[dn]
[ca_ext]
basicConstraints = critical,CA:TRUE
keyUsage = critical,keyCertSign,cRLSign
subjectKeyIdentifier = hash
[assinante]
basicConstraints = critical,CA:FALSE
keyUsage = critical,\${ENV::USO}
crlDistributionPoints = URI:$LCR
subjectAltName = otherName:2.16.76.1.3.2;PRINTABLESTRING:\${ENV::NOME}
authorityKeyIdentifier = keyid
[tsa]
basicConstraints = critical,CA:FALSE
keyUsage = critical,digitalSignature
extendedKeyUsage = critical,timeStamping
crlDistributionPoints = URI:$LCR
authorityKeyIdentifier = keyid
CNF
export OPENSSL_CONF="$PWD/ac.cnf" NOME=- USO=digitalSignature
DN="/C=BR/O=ICP-Brasil/OU=Certificado de Teste"
PFX="-keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:1234"

openssl req -x509 -newkey rsa:2048 -nodes -keyout ca.key -out ca.crt -days 3650 \
    -subj "$DN/CN=AC TESTE SELDETIA" -extensions ca_ext 2>/dev/null

# emitir NOME ARQUIVO CN EXTENSOES: key and certificate signed by the CA, as ARQUIVO.pfx
emitir() {
    openssl req -new -newkey rsa:2048 -nodes -keyout "$2.key" -out "$2.csr" -subj "$DN/CN=$3" 2>/dev/null
    NOME="$1" openssl x509 -req -in "$2.csr" -CA ca.crt -CAkey ca.key -set_serial "0x$(openssl rand -hex 8)" \
        -days 3650 -sha256 -extfile ac.cnf -extensions "$4" -out "$2.crt" 2>/dev/null
    openssl pkcs12 -export -in "$2.crt" -inkey "$2.key" -certfile ca.crt -name "$3" $PFX -out "$2.pfx"
}
USO=digitalSignature,nonRepudiation emitir "JOAO DA SILVA" signer "JOAO DA SILVA:12345678909" assinante
USO=digitalSignature,nonRepudiation emitir "MARIA SOUZA" revoked "MARIA SOUZA:98765432100" assinante
USO=keyEncipherment emitir "PEDRO LIMA" cifragem "PEDRO LIMA:11122233396" assinante
emitir - tsa "CARIMBO DO TEMPO TESTE" tsa
openssl req -x509 -newkey rsa:2048 -nodes -keyout selfsigned.key -out selfsigned.crt -days 3650 \
    -subj "$DN/CN=AUTO ASSINADO:55566677788" -addext "keyUsage=critical,digitalSignature,nonRepudiation" 2>/dev/null
openssl pkcs12 -export -in selfsigned.crt -inkey selfsigned.key $PFX -out selfsigned.pfx

openssl ca -revoke revoked.crt -crl_reason keyCompromise 2>/dev/null
openssl ca -gencrl 2>/dev/null | openssl crl -outform DER -out ac-teste.crl
mkdir -p "$PKI/../WSAssinaSeldeTia/lcr" && cp ac-teste.crl "$PKI/../WSAssinaSeldeTia/lcr/"

# Mono's stores: drop what an earlier run left there, then the CA as trusted root (also in the new-certs form that
# X509Certificate2.Verify reads) and its CRL (for Mono's X509Chain), the signer with its key in "My" ("MY",
# X509Store's default name, is the same folder).
M=~/.config/.mono/certs
N=~/.config/.mono/new-certs/Trust
for f in $M/My/* $M/Trust/* $M/CA/*.crl $N/*; do
    for t in "x509 -inform DER" "crl -inform DER" x509; do
        [ -f "$f" ] && openssl $t -in "$f" -noout -issuer 2>/dev/null | grep -q "AC TESTE SELDETIA" && rm -f "$f"
    done
done
certmgr -add -c Trust ca.crt >/dev/null
mkdir -p $N && cp ca.crt $N/$(openssl x509 -in ca.crt -noout -subject_hash).0
certmgr -add -crl CA ac-teste.crl >/dev/null
openssl x509 -in signer.crt -outform DER -out signer.cer
certmgr -add -c My signer.cer >/dev/null
certmgr -importKey -c -p 1234 My signer.pfx >/dev/null
[ -e $M/MY ] || ln -s My $M/MY

rm -f *.csr *.key *.cer index.txt* crlnumber* ac.cnf $(ls *.crt | grep -v ca.crt)
rm -rf "$OUT" && mv "$OUT.tmp" "$OUT"
