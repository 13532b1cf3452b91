#!/usr/bin/env bash
# Запуск: nginx перед fastcgi-mono-server4 на 127.0.0.1:$PORT (8080); "run.sh test" - тесты на новой базе
set -e
cd "$(dirname "$0")"
dotnet build src/GalleTra.csproj
PORT=${PORT:-8080}
tmp=$(mktemp -d)
web=$PWD/src
if [ "$1" = test ]; then
    cp -r src "$tmp/web"; web=$tmp/web; rm -f "$web/App_Data/Base.db"
fi
[ -f "$web/App_Data/Base.db" ] || sqlite3 "$web/App_Data/Base.db" < "$web/App_Data/Base.sql"
cat > "$tmp/nginx.conf" <<EOF
daemon off;
pid $tmp/nginx.pid;
events {}
http {
    access_log off;
    client_body_temp_path $tmp/body;
    fastcgi_temp_path $tmp/fastcgi;
    server {
        listen 127.0.0.1:$PORT;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
EOF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$tmp"' EXIT
fastcgi-mono-server4 --applications=/:"$web" --socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -e "$tmp/error.log" -c "$tmp/nginx.conf" &
echo "http://127.0.0.1:$PORT/"
if [ "$1" = test ]; then
    for i in $(seq 120); do curl -sf "http://127.0.0.1:$PORT/Secure/Default" >/dev/null && break; sleep 1; done
    BASE_URL="http://127.0.0.1:$PORT" /usr/bin/python3 -m pytest -v tests
else
    wait
fi
