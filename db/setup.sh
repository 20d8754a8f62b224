#!/usr/bin/env bash
# Brings up the clinic database YSR2000 for every part: installs PostgreSQL 15 if it is missing,
# starts it on 127.0.0.1:5432 with loopback logins trusted, creates database ysr2000 with schema dba
# (search_path dba, public) and the login roles the programs use, and loads db/*.sql in order.
# Idempotent: the files are loaded again (schema dba made anew) only when their content changed.
set -euo pipefail
exec 9>/tmp/ysr2000-setup.lock; flock 9
here=$(cd "$(dirname "$0")" && pwd)
if ! command -v pg_ctlcluster >/dev/null 2>&1 || ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
[ -d "/etc/postgresql/$ver/main" ] || pg_createcluster "$ver" main >/dev/null
hba="/etc/postgresql/$ver/main/pg_hba.conf"
if ! grep -q '^# ysr2000 trust' "$hba"; then
  { echo '# ysr2000 trust'; echo 'local all all trust'; echo 'host all all 127.0.0.1/32 trust'; echo 'host all all ::1/128 trust'; cat "$hba"; } > "$hba.new"
  mv "$hba.new" "$hba"; chown postgres:postgres "$hba"
  pg_ctlcluster "$ver" main status >/dev/null 2>&1 && pg_ctlcluster "$ver" main reload
fi
# the server must not inherit the lock (fd 9), or every later run waits for it
pg_ctlcluster "$ver" main status >/dev/null 2>&1 || pg_ctlcluster "$ver" main start 9>&-
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
psql_() { psql -h 127.0.0.1 -p 5432 -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
for role in liveinfo dba ysr; do
  psql_ -d postgres -tc "SELECT 1 FROM pg_roles WHERE rolname='$role'" | grep -q 1 || psql_ -d postgres -c "CREATE ROLE $role LOGIN SUPERUSER PASSWORD '$role'"
done
psql_ -d postgres -tc "SELECT 1 FROM pg_database WHERE datname='ysr2000'" | grep -q 1 || psql_ -d postgres -c "CREATE DATABASE ysr2000 ENCODING 'UTF8' TEMPLATE template0"
psql_ -d postgres -c "ALTER DATABASE ysr2000 SET search_path = dba, public"
sum=$(cat "$here"/*.sql | sha1sum | cut -d' ' -f1)
have=$(psql_ -d ysr2000 -tAc "SELECT to_regclass('public.ysr_schema_version') IS NOT NULL" )
[ "$have" = t ] && have=$(psql_ -d ysr2000 -tAc "SELECT sum FROM public.ysr_schema_version") || have=
if [ "$have" != "$sum" ] || [ "${1:-}" = --reset ]; then
  PGOPTIONS="-c client_min_messages=warning" psql_ -d ysr2000 -c "DROP SCHEMA IF EXISTS dba CASCADE; CREATE SCHEMA dba;"
  for f in "$here"/*.sql; do PGOPTIONS="-c client_min_messages=warning" psql_ -d ysr2000 -o /dev/null -f "$f"; done
  psql_ -d ysr2000 -c "CREATE TABLE IF NOT EXISTS public.ysr_schema_version(sum text); DELETE FROM public.ysr_schema_version; INSERT INTO public.ysr_schema_version VALUES ('$sum')"
fi
echo "ysr2000 ready on 127.0.0.1:5432"
