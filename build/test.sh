#!/usr/bin/env bash
# Starts PostgreSQL and creates the tests' own database, builds everything and lays out the
# web root site/ (build/site.sh; the job tests start the program on it) and runs the tests under mono; prints "P passed, F failed" from the xunit
# summary and exits non-zero on any failure or error.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
BIN="$ROOT/tests/bin/Debug"

if ! pg_lsclusters -h 2>/dev/null | awk '$1 == 15 && $2 == "main" { print $4 }' | grep -q online; then
    pg_ctlcluster 15 main start || service postgresql start
fi
# The tests load tests/data and write records of their own: they run on a database of their own,
# made again each run (the program and the site the tests start reach it through CABLEQUOTE_DB), so
# the program's database keeps the seed's rows its jobs need.
export CABLEQUOTE_DBNAME="${CABLEQUOTE_TESTS_DBNAME:-cablequote_tests}"
export CABLEQUOTE_DB="Host=127.0.0.1;Port=5432;Database=$CABLEQUOTE_DBNAME;Username=cablequote;Password=cablequote"
bash "$ROOT/db/create.sh" --reset

bash "$ROOT/build/site.sh"

set +e
OUT="$(cd "$BIN" && timeout -k 30 1200 mono xunit.console.exe BraraRia.CableSalesQuote.Tests.dll 2>&1)"
RC=$?
# Mono's runtime itself may abort (a signal, exit code 128 and up) or hang (stopped after 20 minutes,
# exit code 124) before xunit sums up: the tests run once more on their database made afresh.
if [ $RC -ge 124 ]; then
    echo "$OUT" | tail -3
    echo "the test runner aborted (exit code $RC); running the tests again"
    bash "$ROOT/db/create.sh" --reset
    OUT="$(cd "$BIN" && timeout -k 30 1200 mono xunit.console.exe BraraRia.CableSalesQuote.Tests.dll 2>&1)"
    RC=$?
fi
set -e
echo "$OUT"

SUMMARY="$(echo "$OUT" | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | tail -1 || true)"
if [ -z "$SUMMARY" ]; then
    echo "0 passed, 0 failed (no xunit summary; runner exit code $RC)"
    exit 1
fi
read -r N E F S <<<"$(echo "$SUMMARY" | grep -oE '[0-9]+' | tr '\n' ' ')"
P=$((N - F - E - S))
echo "$P passed, $((F + E)) failed"
if [ "$F" -ne 0 ] || [ "$E" -ne 0 ] || [ "$RC" -ne 0 ]; then
    exit 1
fi
