#!/bin/sh
# Starts the hospital database stand-in: a MariaDB server (Debian's mariadb-server) with its own
# data folder (first argument, default /tmp/his-mariadb), listening on 127.0.0.1 only, at port
# HIS_DB_PORT (default 13306), and loads his.sql. The old-mode setting lets MySql.Data 6.9 read the
# server's collations, and leaves out UTF8_IS_UTF8MB3, so that its charset=utf8 means utf8mb4. If that server already runs, only loads his.sql.
# Stop it with: kill $(cat <data folder>/mariadbd.pid)
set -e
dir=${1:-/tmp/his-mariadb}
port=${HIS_DB_PORT:-13306}
user=$(id -un)
socket="$dir/mariadbd.sock"
if ! mariadb-admin --no-defaults --socket="$socket" -u "$user" ping >/dev/null 2>&1; then
    if [ ! -d "$dir/mysql" ]; then
        mkdir -p "$dir"
        mariadb-install-db --no-defaults --datadir="$dir" --user="$user" --auth-root-authentication-method=socket >"$dir/install.log"
    fi
    mariadbd --no-defaults --datadir="$dir" --socket="$socket" --pid-file="$dir/mariadbd.pid" --user="$user" \
        --bind-address=127.0.0.1 --port="$port" --old-mode=NO_NULL_COLLATION_IDS --log-error="$dir/error.log" >/dev/null 2>&1 &
    tries=0
    until mariadb-admin --no-defaults --socket="$socket" -u "$user" ping >/dev/null 2>&1; do
        tries=$((tries + 1))
        [ $tries -lt 60 ] || { cat "$dir/error.log" >&2; exit 1; }
        sleep 0.5
    done
fi
mariadb --no-defaults --socket="$socket" -u "$user" < "$(dirname "$0")/his.sql"
echo "MariaDB listening on 127.0.0.1:$port (data in $dir)"
