#!/bin/bash
# Starts the SQL Server stand-in, the site's host and nginx on http://127.0.0.1:8080/; stopping it stops all three.
cd "$(dirname "$0")"
site=src/无刷新级联
trap 'kill $(jobs -p)' EXIT
python3 stubs/sqlserver.py $site/App_Data/Database.sql &
(cd $site && exec fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000) &
nginx -p "$PWD" -c nginx.conf &
wait
