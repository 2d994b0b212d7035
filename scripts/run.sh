#!/usr/bin/env bash
# Starts what the back end needs, if it is not running yet, then runs the given command with
# POS_DB set: PostgreSQL 15 (installed from Debian's packages when missing) with its data in
# .run/pgdata on 127.0.0.1:55432, src/schema.sql and stubs/sample.sql loaded into database pos,
# and the provider stand-in (stubs/) on 127.0.0.1:18380. Both keep running afterwards; stop the
# stand-in with: kill "$(cat .run/stub.pid)"
set -euo pipefail
cd "$(dirname "$0")/.."
RUN=$PWD/.run
PGBIN=/usr/lib/postgresql/15/bin
export POS_DB="Host=127.0.0.1;Port=55432;Username=postgres;Database=pos"

if [ ! -x "$PGBIN/postgres" ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql-15 postgresql-client-15
fi
mkdir -p "$RUN"
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ "$(id -u)" = 0 ]; then
  chown postgres "$RUN"
  # postgres must be able to reach the data folder inside the checkout
  d=$RUN; until runuser -u postgres -- test -x "$RUN" || [ "$d" = / ]; do d=$(dirname "$d"); chmod o+x "$d"; done
fi
[ -f "$RUN/pgdata/PG_VERSION" ] || as_pg "$PGBIN/initdb" -D "$RUN/pgdata" -U postgres --auth=trust >/dev/null
as_pg "$PGBIN/pg_ctl" -D "$RUN/pgdata" status >/dev/null ||
  as_pg "$PGBIN/pg_ctl" -D "$RUN/pgdata" -l "$RUN/pgdata/server.log" -w \
    -o "-p 55432 -c listen_addresses=127.0.0.1 -c unix_socket_directories=''" start >/dev/null
psql() { PGOPTIONS='-c client_min_messages=warning' command psql -h 127.0.0.1 -p 55432 -U postgres -v ON_ERROR_STOP=1 -qtA "$@"; }
[ "$(psql -d postgres -c "select 1 from pg_database where datname = 'pos'")" = 1 ] || psql -d postgres -c "create database pos"
psql -d pos -f src/schema.sql -f stubs/sample.sql

if ! (exec 3<>/dev/tcp/127.0.0.1/18380) 2>/dev/null; then
  dotnet build stubs/ProviderStub.csproj -o "$RUN/stub" -v q -nologo >/dev/null
  # the app id, merchant public key and SM4 key of stubs/sample.sql's interface row
  setsid nohup dotnet "$RUN/stub/ProviderStub.dll" 18380 test_app \
    0435b06848d8ffc934fef0cc8060a274be4fcc4c23ae13fddd9dacee8d01282dcfc9a31209da1135110f4bfc2a0eaa11d6b2a07e35c1a3018efe8efb70d4a96659 \
    64ed94e96ee52d90bd1e9b548af591e3 </dev/null >"$RUN/stub.log" 2>&1 &
  echo $! >"$RUN/stub.pid"
  for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/18380) 2>/dev/null && break; sleep 0.5; done
fi

"$@"
