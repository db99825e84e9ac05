#!/bin/bash
# Starts the fax server stand-in: a PostgreSQL cluster in a fresh folder on 127.0.0.1:54329
# holding stubs/faxserver.sql and the rows of example/data/rows.sql, and the FaxServer web
# service (stubs/FaxServer, built beforehand) on 127.0.0.1:8089.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
DATA=/tmp/faxserver-pg
RUN="runuser -u postgres --"; [ "$(id -u)" -ne 0 ] && RUN="sudo -u postgres"
pkill -f FaxServer.exe || true
[ -f $DATA/postmaster.pid ] && $RUN $PGBIN/pg_ctl -D $DATA stop -m fast || true
rm -rf $DATA && mkdir -p $DATA && chown postgres $DATA
$RUN $PGBIN/initdb -D $DATA -A trust -U postgres >/dev/null
$RUN $PGBIN/pg_ctl -D $DATA -o "-h 127.0.0.1 -p 54329 -k /tmp" -l $DATA/log -w start >/dev/null
PSQL="psql -h 127.0.0.1 -p 54329 -v ON_ERROR_STOP=1 -q"
$PSQL -U postgres -c "CREATE ROLE faxserver LOGIN" -c "CREATE DATABASE faxserver OWNER faxserver"
$PSQL -U faxserver -d faxserver -f $ROOT/stubs/faxserver.sql -f $ROOT/example/data/rows.sql \
  -c "UPDATE messages SET document = decode('$(base64 -w0 $ROOT/example/data/scan.tif)', 'base64') WHERE message_id = 1"
nohup mono $ROOT/stubs/FaxServer/bin/Debug/net48/FaxServer.exe http://127.0.0.1:8089/ \
  "Host=127.0.0.1;Port=54329;Database=faxserver;Username=faxserver" > /tmp/faxserver.log 2>&1 &
for i in $(seq 50); do grep -q listening /tmp/faxserver.log 2>/dev/null && exit 0; sleep 0.2; done
cat /tmp/faxserver.log; exit 1
