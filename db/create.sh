#!/bin/sh
# Creates the cablequote database on the local PostgreSQL and loads the T-SQL helpers, the
# schema, the workflow tables and the seed rows. Run as root. With --reset the database is
# dropped and made again; without it an existing database is left as it is.
set -e
DIR=$(cd "$(dirname "$0")/.." && pwd)
DB=${CABLEQUOTE_DBNAME:-cablequote}
ROLE=cablequote
RESET=no
[ "$1" = "--reset" ] && RESET=yes

pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q -X -d postgres "$@"; }

if [ -z "$(pg -tAc "select 1 from pg_roles where rolname = '$ROLE'")" ]; then
    pg -c "create role $ROLE login password '$ROLE'"
fi
if [ "$RESET" = yes ]; then
    pg -c "drop database if exists $DB with (force)"
fi
if [ -n "$(pg -tAc "select 1 from pg_database where datname = '$DB'")" ]; then
    echo "database $DB exists (use --reset to make it again)"
    exit 0
fi
pg -c "create database $DB owner $ROLE encoding 'UTF8' template template0"

load() {
    [ -f "$1" ] || return 0
    PGPASSWORD=$ROLE psql -v ON_ERROR_STOP=1 -q -X -h 127.0.0.1 -U $ROLE -d $DB -f "$1"
}
load "$DIR/stubs/sql/tsql.sql"
load "$DIR/db/workflow.sql"
load "$DIR/db/schema.sql"
load "$DIR/db/seed.sql"
echo "database $DB created"
