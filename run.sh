#!/usr/bin/env bash
# Starts the program on 127.0.0.1:8080: the SQL Server stand-in (stubs/SqlServer) on the schema, fastcgi-mono-server4
# with the web application (WebAppDp) and nginx in front of it. "./run.sh stop" stops all three.
set -euo pipefail
cd "$(dirname "$0")"
top=$(pwd)
state=${RUN_DIR:-/tmp/webappdp}
mkdir -p "$state"

stop() {
    for name in nginx fastcgi sqlserver; do
        if [ -f "$state/$name.pid" ]; then
            kill "$(cat "$state/$name.pid")" 2>/dev/null || true
            rm -f "$state/$name.pid"
        fi
    done
}

if [ "${1:-}" = "stop" ]; then
    stop
    exit 0
fi
stop

dotnet build BackEnd.slnx -v q -nologo
dotnet build stubs/SqlServer -v q -nologo -o "$state/sqlserver" >/dev/null

dotnet "$state/sqlserver/SqlServer.dll" 14330 Data/Schema.sql >"$state/sqlserver.log" 2>&1 &
echo $! >"$state/sqlserver.pid"

fastcgi-mono-server4 /applications=/:"$top/WebAppDp" /socket=tcp:127.0.0.1:9123 >"$state/fastcgi.log" 2>&1 &
echo $! >"$state/fastcgi.pid"

cat >"$state/nginx.conf" <<CONF
pid $state/nginx.pid;
error_log $state/nginx-error.log;
events { }
http {
    access_log $state/nginx-access.log;
    client_body_temp_path $state/body;
    fastcgi_temp_path $state/fastcgi_temp;
    server {
        listen 127.0.0.1:8080;
        root $top/WebAppDp;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9123;
        }
    }
}
CONF
nginx -p "$state" -c "$state/nginx.conf"

for i in $(seq 1 120); do
    if curl -sf -o /dev/null -m 60 http://127.0.0.1:8080/; then
        echo "started on http://127.0.0.1:8080/"
        exit 0
    fi
    sleep 1
done
echo "the program did not start; see $state/*.log" >&2
exit 1
