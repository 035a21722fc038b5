#!/usr/bin/env bash
# ./site.sh install | test | start
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
state="$root/.state"
SQL_PORT=14330
FASTCGI_PORT=19000
WEB_PORT=18080
SMS_PORT=18090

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
    [ "$1" = "$state/test.db" ] && rm -f "$1"
    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$SQL_PORT" "$1" "$root/db" > "$state/sqlserver.log" 2>&1 &
    echo $! > "$state/pids"
    wait_port "$SQL_PORT"
    python3 stubs/SmsGateway/sms_gateway.py "$SMS_PORT" 500 > "$state/sms.log" 2>&1 &
    echo $! >> "$state/pids"
    wait_port "$SMS_PORT"
    fastcgi-mono-server4 /applications=/:"$root/web" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$state/fastcgi.log" 2>&1 &
    echo $! >> "$state/pids"
    wait_port "$FASTCGI_PORT"
    nginx -p "$root" -c "$root/nginx.conf" -g "daemon off;" &
    echo $! >> "$state/pids"
    wait_port "$WEB_PORT"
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
start)
    trap stop_all EXIT
    start_all "$state/site.db"
    echo "The site is at http://127.0.0.1:$WEB_PORT/ (admin: http://127.0.0.1:$WEB_PORT/AdminLogin/SignIN.aspx); Ctrl-C stops it."
    wait
    ;;
*)
    echo "usage: ./site.sh install | test | start" >&2
    exit 2
    ;;
esac
