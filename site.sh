#!/usr/bin/env bash
# ./site.sh install | test | start
set -euo pipefail
cd "$(dirname "$0")"

case "${1:-}" in
install)
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx-light
    ;;
test)
    dotnet build DonationReceipt.csproj
    dotnet test tests/Tests.csproj
    ;;
*)
    echo "usage: ./site.sh install | test | start" >&2
    exit 2
    ;;
esac
