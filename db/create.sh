#!/usr/bin/env bash
# Creates the role (if missing) and the database named in App.config (telnovex / telnovex / telnovex) and loads db/schema.sql; an existing database is dropped first.
# Run as root (or as a user that can become postgres) with the PostgreSQL server started.
set -euo pipefail
cd "$(dirname "$0")"
su postgres -c "psql -q -c \"DROP DATABASE IF EXISTS telnovex\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'telnovex'\"" | grep -q 1 \
    || su postgres -c "psql -q -c \"CREATE ROLE telnovex LOGIN PASSWORD 'telnovex'\""
su postgres -c "createdb -O telnovex telnovex"
PGPASSWORD=telnovex psql -h localhost -U telnovex -d telnovex -q -v ON_ERROR_STOP=1 -f schema.sql
