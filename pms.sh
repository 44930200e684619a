#!/bin/bash
# ./pms.sh start|test: see README.md
set -e
cd "$(dirname "$0")"
web=$PWD/src/Capstone/Jallebex_PMS/Source/CoreWeb/WebMainApp
packages="mono-complete mono-fastcgi-server4 nginx-light mariadb-server odbc-mariadb unixodbc wkhtmltopdf fonts-dejavu-core curl python3-pytest python3-requests poppler-utils"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q $packages; }
dotnet build "$web"
service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS jallebex; CREATE USER IF NOT EXISTS pms@localhost IDENTIFIED BY 'pms';
  GRANT ALL ON jallebex.* TO pms@localhost"
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000 & fastcgi=$!
nginx -p "$PWD/" -c nginx.conf -g "daemon off;" & nginx=$!
trap 'kill $fastcgi $nginx' EXIT
for i in $(seq 60); do curl -sf -o /dev/null http://localhost:8080/Login/Login && break; sleep 2; done
if [ "$1" = test ]; then /usr/bin/python3 -m pytest -q tests; else echo "Open http://localhost:8080/Login/Login"; wait; fi
