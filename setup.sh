#!/usr/bin/env bash
# Installs what is missing (Debian's mono-devel and mariadb-server, plus the packages named as arguments),
# starts MariaDB with db/schema.sql loaded, and builds the rules and their tests.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-devel mariadb-server $*"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $packages
fi
service mariadb start
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS selnotec;
CREATE USER IF NOT EXISTS 'selnotec'@'localhost' IDENTIFIED BY 'selnotec';
CREATE USER IF NOT EXISTS 'selnotec'@'127.0.0.1' IDENTIFIED BY 'selnotec';
GRANT ALL ON selnotec.* TO 'selnotec'@'localhost', 'selnotec'@'127.0.0.1';
-- string literals as the original database server reads them: a quote is doubled, a backslash is plain text
SET GLOBAL sql_mode = CONCAT(@@GLOBAL.sql_mode, ',NO_BACKSLASH_ESCAPES');
SQL
mariadb selnotec < db/schema.sql
dotnet build -v q tests/Selnotec.login.Rules.Tests.csproj
