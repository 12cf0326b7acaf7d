#!/usr/bin/env bash
# Starts MariaDB, the database and the site on http://127.0.0.1:8080/; logs and pids go to run/.
set -e
cd "$(dirname "$0")"
mkdir -p run
service mariadb start > run/mariadb.log 2>&1
mysql -e "CREATE DATABASE IF NOT EXISTS selsarex; CREATE USER IF NOT EXISTS 'selsarex'@'localhost' IDENTIFIED BY 'selsarex'; GRANT ALL ON selsarex.* TO 'selsarex'@'localhost';"
mysql selsarex < schema.sql
dotnet build src/SelsaRex > run/build.log 2>&1 || { cat run/build.log; exit 1; }
fastcgi-mono-server4 /applications=/:"$PWD/src/SelsaRex" /socket=tcp:127.0.0.1:9000 > run/mono.log 2>&1 &
echo $! > run/mono.pid
nginx -p "$PWD" -c "$PWD/nginx.conf"
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx && exit 0
    sleep 1
done
echo "the site did not answer; see run/" >&2
exit 1
