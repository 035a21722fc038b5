#!/usr/bin/env bash
# ./site.sh install | test | start
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
state="$root/.state"
SQL_PORT=14330

wait_port() {
    for _ in $(seq 1 120); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2> /dev/null && return 0
        sleep 0.5
    done
    echo "nothing listens on port $1" >&2
    return 1
}

# starts the stand-ins on a fresh database ($1) and leaves their pids in $state/pids
start_all() {
    mkdir -p "$state"
    dotnet build -v q DonationReceipt.csproj
    dotnet build -v q stubs/SqlServer/SqlServer.csproj
    rm -f "$1"
    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$SQL_PORT" "$1" "$root/db" > "$state/sqlserver.log" 2>&1 &
    echo $! > "$state/pids"
    wait_port "$SQL_PORT"
}

stop_all() {
    [ -f "$state/pids" ] && kill $(cat "$state/pids") 2> /dev/null || true
}

case "${1:-}" in
install)
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx-light
    ;;
test)
    trap stop_all EXIT
    start_all "$state/test.db"
    dotnet test tests/Tests.csproj
    ;;
*)
    echo "usage: ./site.sh install | test | start" >&2
    exit 2
    ;;
esac
