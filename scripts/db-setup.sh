#!/usr/bin/env bash
# CalvoVio database setup (written for this project): PostgreSQL on 127.0.0.1 stands in for the SQL
# Server the code was written for (see stubs/SqlServerStandIn). Idempotent: run it before every start.
#   1. installs postgresql (apt-get) only if it is missing, and starts it on 127.0.0.1:5432;
#   2. creates the role and database (calvovio / calvovio, database calvovio);
#   3. creates the tables from the EF model (EF's DDL for CalvoVio.DAL.CalvoVioDBContext through the
#      stand-in: stubs/SqlServerStandIn/tool, run with mono) and the stand-in's setup SQL;
#   4. loads CalvoVio.DAL/Database/*.sql: the functions, then seed.sql last.
# Steps 3 and 4 run one setup at a time (a lock file) and take no table lock where nothing is
# missing: each statement commits on its own and the schema tool alters only what is missing.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
DB_NAME=calvovio
DB_USER=calvovio
DB_PASSWORD=calvovio
DB_HOST=127.0.0.1
DB_PORT=5432

log() { echo "db-setup: $*"; }

as_postgres() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi
}

# 1. PostgreSQL installed and running -------------------------------------------------------------
if ! command -v pg_ctlcluster >/dev/null 2>&1 || ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    log "installing postgresql"
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq postgresql >/dev/null
fi

if [ -z "$(pg_lsclusters -h 2>/dev/null)" ]; then
    ver="$(ls /usr/lib/postgresql | sort -n | tail -1)"
    log "creating cluster $ver/main"
    pg_createcluster "$ver" main >/dev/null
fi
read -r PG_VER PG_CLUSTER PG_PORT PG_STATUS _ < <(pg_lsclusters -h | head -1)
if [ "$PG_PORT" != "$DB_PORT" ]; then
    log "cluster $PG_VER/$PG_CLUSTER listens on $PG_PORT, expected $DB_PORT" >&2
    exit 1
fi
if [ "$PG_STATUS" != online ]; then
    log "starting cluster $PG_VER/$PG_CLUSTER"
    pg_ctlcluster "$PG_VER" "$PG_CLUSTER" start || service postgresql start
fi
for _ in $(seq 1 30); do
    pg_isready -q -h "$DB_HOST" -p "$DB_PORT" && break
    sleep 1
done
pg_isready -q -h "$DB_HOST" -p "$DB_PORT" || { log "postgresql does not answer on $DB_HOST:$DB_PORT" >&2; exit 1; }

# 2. role and database ----------------------------------------------------------------------------
as_postgres psql -q -v ON_ERROR_STOP=1 -d postgres <<SQL
DO \$\$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$DB_USER') THEN
        CREATE ROLE $DB_USER LOGIN PASSWORD '$DB_PASSWORD';
    ELSE
        ALTER ROLE $DB_USER LOGIN PASSWORD '$DB_PASSWORD';
    END IF;
END
\$\$;
ALTER ROLE $DB_USER SET search_path = dbo, public;
SQL
# CALVOVIO_DB_RESET=1 (CI sets it) starts from an empty database.
if [ "${CALVOVIO_DB_RESET:-0}" = 1 ]; then
    log "dropping database $DB_NAME"
    as_postgres dropdb --if-exists --force "$DB_NAME"
fi
if ! as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = '$DB_NAME'" | grep -q 1; then
    log "creating database $DB_NAME"
    as_postgres createdb -O "$DB_USER" "$DB_NAME"
fi

# 3. tables from the EF model, and the stand-in's setup SQL ---------------------------------------
TOOL_DIR="$ROOT/stubs/SqlServerStandIn/tool"
TOOL="$TOOL_DIR/bin/Release/net48/CalvoVio.SqlServerStandIn.SchemaTool.exe"
log "building the schema tool"
dotnet build "$TOOL_DIR/CalvoVio.SqlServerStandIn.SchemaTool.csproj" -c Release -nologo -v q >/tmp/calvovio-schematool-build.log 2>&1 \
    || { cat /tmp/calvovio-schematool-build.log >&2; exit 1; }
# Several services share this database and each runs this script at its start: one setup at a time
# (two at once fail on "tuple concurrently updated" or deadlock on each other's DDL).
exec 9>"${TMPDIR:-/tmp}/calvovio-db-setup.lock"
flock -w 600 9 || { log "another db-setup holds ${TMPDIR:-/tmp}/calvovio-db-setup.lock" >&2; exit 1; }
log "creating tables from the EF model"
mono "$TOOL" create

# 4. functions and seed ---------------------------------------------------------------------------
export PGPASSWORD="$DB_PASSWORD"
DB_SQL="$ROOT/CalvoVio.DAL/Database"
for f in $(ls "$DB_SQL"/*.sql | sort); do
    [ "$(basename "$f")" = seed.sql ] && continue
    log "loading $(basename "$f")"
    psql -q -v ON_ERROR_STOP=1 -h "$DB_HOST" -p "$DB_PORT" -U "$DB_USER" -d "$DB_NAME" -f "$f" >/dev/null
done
log "loading seed.sql"
psql -q -v ON_ERROR_STOP=1 -h "$DB_HOST" -p "$DB_PORT" -U "$DB_USER" -d "$DB_NAME" -f "$DB_SQL/seed.sql" >/dev/null
log "ready: Host=$DB_HOST;Port=$DB_PORT;Database=$DB_NAME;Username=$DB_USER"
