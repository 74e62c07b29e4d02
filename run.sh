#!/usr/bin/env bash
# Starts the program: builds the site (build/site.sh), starts PostgreSQL, creates and loads the
# database if it is not there (db/create.sh), then fastcgi-mono-server4 and nginx on 127.0.0.1.
# Prints the URL; Ctrl-C stops everything it started.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
SITE="$ROOT/site"
RUN="$ROOT/.run"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9000}"

bash "$ROOT/build/site.sh"
mkdir -p "$RUN"

PG_STARTED=
if ! pg_lsclusters -h 2>/dev/null | awk '$1 == 15 && $2 == "main" { print $4 }' | grep -q online; then
    pg_ctlcluster 15 main start || service postgresql start
    PG_STARTED=1
fi
bash "$ROOT/db/create.sh"

PIDS=()
stop() {
    trap - INT TERM EXIT
    echo "stopping..."
    for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null || true; done
    wait 2>/dev/null || true
    if [ -n "$PG_STARTED" ]; then pg_ctlcluster 15 main stop || service postgresql stop || true; fi
}
trap stop INT TERM EXIT

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    >"$RUN/fastcgi.log" 2>&1 &
PIDS+=($!)

sed -e "s|@SITE@|$SITE|g" -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
    "$ROOT/build/nginx.conf" >"$RUN/nginx.conf"
nginx -e "$RUN/nginx-error.log" -c "$RUN/nginx.conf" &
PIDS+=($!)

echo "The program runs at http://127.0.0.1:$PORT/  (logs in $RUN; Ctrl-C stops it)"
wait -n
