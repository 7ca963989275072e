#!/usr/bin/env bash
# Stand-in database for the form's Oracle SQL: no Oracle server runs here, so this script sets up a
# local MariaDB that stubs/OracleClient talks to ("Data Source=localhost:3306/DBNAME;User ID=mate;Password=mate").
#   bash stubs/start-db.sh [DBNAME]      (DBNAME defaults to MATE; MATE_S, MATE_P... live side by side)
# Installs mariadb-server when missing, starts it on localhost:3306 when it is not running (no systemd
# needed), creates DBNAME and the user mate/mate, the stored function TO_NUMBER(text) that MariaDB
# lacks, and loads db/schema.sql into DBNAME (tables dropped and recreated). Safe to run again.
set -euo pipefail

DB="${1:-MATE}"
if [[ ! "$DB" =~ ^[A-Za-z0-9_]+$ ]]; then
  echo "start-db.sh: bad database name '$DB'" >&2
  exit 2
fi
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SCHEMA="$ROOT/db/schema.sql"
LOG=/var/log/mate-mariadb.log

# One run at a time on this machine (apt and the server start are shared by every database).
exec 9>/tmp/mate-start-db.lock
flock 9

if ! dpkg -s mariadb-server >/dev/null 2>&1; then
  echo "start-db.sh: installing mariadb-server"
  export DEBIAN_FRONTEND=noninteractive
  apt-get update
  apt-get install -y --no-install-recommends mariadb-server mariadb-client
fi

ping_db() { mariadb-admin --protocol=socket -uroot ping >/dev/null 2>&1; }

if ! ping_db; then
  echo "start-db.sh: starting MariaDB on localhost:3306"
  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  if [ ! -d /var/lib/mysql/mysql ]; then
    mariadb-install-db --user=mysql --datadir=/var/lib/mysql >>"$LOG" 2>&1
  fi
  # In its own session, without the lock's descriptor, so it outlives this script.
  setsid mysqld_safe --user=mysql --bind-address=127.0.0.1 --port=3306 </dev/null >>"$LOG" 2>&1 9>&- &
  for _ in $(seq 1 60); do
    ping_db && break
    sleep 1
  done
  if ! ping_db; then
    echo "start-db.sh: MariaDB did not answer within 60 s; see $LOG" >&2
    tail -n 20 "$LOG" >&2 || true
    exit 1
  fi
fi

mariadb --protocol=socket -uroot <<SQL
CREATE DATABASE IF NOT EXISTS \`$DB\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'mate'@'localhost' IDENTIFIED BY 'mate';
CREATE USER IF NOT EXISTS 'mate'@'127.0.0.1' IDENTIFIED BY 'mate';
ALTER USER 'mate'@'localhost' IDENTIFIED BY 'mate';
ALTER USER 'mate'@'127.0.0.1' IDENTIFIED BY 'mate';
GRANT ALL PRIVILEGES ON \`$DB\`.* TO 'mate'@'localhost';
GRANT ALL PRIVILEGES ON \`$DB\`.* TO 'mate'@'127.0.0.1';
FLUSH PRIVILEGES;
USE \`$DB\`;
-- Oracle's TO_NUMBER(text); '' and blanks give NULL as in Oracle.
DROP FUNCTION IF EXISTS TO_NUMBER;
CREATE FUNCTION TO_NUMBER(s TEXT) RETURNS DECIMAL(38,10) DETERMINISTIC NO SQL
  RETURN CASE WHEN TRIM(s) = '' THEN NULL ELSE CAST(TRIM(s) AS DECIMAL(38,10)) END;
SQL

mariadb --protocol=socket -uroot "$DB" <"$SCHEMA"
echo "start-db.sh: database $DB ready on localhost:3306 (user mate/mate)"
