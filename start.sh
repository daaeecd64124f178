#!/usr/bin/env bash
# Installs what is missing, loads the database afresh from db/, builds the SubSonic stand-in
# into src/Bin and starts the site on http://127.0.0.1:8080/ (Mono FastCGI behind nginx).
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-complete mono-fastcgi-server4 nginx-light mariadb-server curl > /dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete mono-fastcgi-server4 nginx-light mariadb-server curl
fi

service mariadb start
mysql <<'SQL'
DROP DATABASE IF EXISTS bralafen;
CREATE DATABASE bralafen;
CREATE USER IF NOT EXISTS bralafen@localhost IDENTIFIED BY 'bralafen';
GRANT ALL ON bralafen.* TO bralafen@localhost;
SQL
mysql bralafen < db/schema.sql
mysql bralafen < db/sample.sql

dotnet build stubs/SubSonic -o src/Bin

logs=/tmp/bralafen
mkdir -p $logs
cat > $logs/nginx.conf <<CONF
daemon off;
pid $logs/nginx.pid;
error_log $logs/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            fastcgi_pass 127.0.0.1:9071;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
pkill -f fastcgi-mono-server4 || true
[ -f $logs/nginx.pid ] && kill "$(cat $logs/nginx.pid)" 2> /dev/null || true
sleep 1
nohup fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:9071 > $logs/mono.log 2>&1 &
nohup nginx -c $logs/nginx.conf > $logs/nginx.log 2>&1 &

# The first request compiles the pages and App_Code.
for i in $(seq 120); do
    if curl -sf -o /dev/null http://127.0.0.1:8080/_Products/Products.aspx; then
        echo "The site is up on http://127.0.0.1:8080/"
        exit 0
    fi
    sleep 2
done
echo "The site did not answer; see $logs/" >&2
exit 1
