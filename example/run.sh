#!/usr/bin/env bash
# Runs the example: makes a test certificate with openssl, starts the tax authority and SAT
# stand-ins on the ports that example/App.config names, runs the example, and stops them.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
command -v openssl >/dev/null || { apt-get update && apt-get install -y openssl; }
work=$(mktemp -d)
pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; rm -rf "$work"; }
trap cleanup EXIT

openssl req -x509 -newkey rsa:2048 -nodes -keyout "$work/key.pem" -out "$work/cert.pem" -days 30 \
  -subj "/CN=Empresa de Ejemplo" 2>/dev/null
openssl pkcs12 -export -inkey "$work/key.pem" -in "$work/cert.pem" -out "$work/empresa.p12" -passout pass:ejemplo

for p in example/Example.csproj stubs/Hacienda/Hacienda.csproj stubs/SatCfdi/SatCfdi.csproj; do
  dotnet build "$root/$p" -v quiet -nologo -clp:NoSummary
done
dotnet "$root/stubs/Hacienda/bin/Debug/net10.0/Hacienda.dll" 18941 cpj-3-101-123456@stag.comprobanteselectronicos.go.cr clave-de-ejemplo & pids+=($!)
dotnet "$root/stubs/SatCfdi/bin/Debug/net10.0/SatCfdi.dll" 18942 & pids+=($!)
for port in 18941 18942; do
  for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
done

cd "$work"
dotnet "$root/example/bin/Debug/net10.0/Example.dll" "$work/empresa.p12" ejemplo
