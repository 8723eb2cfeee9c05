#!/bin/bash
# Starts the CalvoVio web service the way IIS ran it, on this machine's Mono:
#   1. builds the web service project and the stand-in projects under stubs/ (dotnet build, net48),
#   2. lays out the site outside git in run/site (bin/ with every dll, the .svc file, Web.config),
#   3. runs scripts/db-setup.sh if it exists (PostgreSQL, schema, functions, seed),
#   4. starts fastcgi-mono-server4 on 127.0.0.1:$FASTCGI_PORT behind nginx on 127.0.0.1:$PORT,
#   5. waits until the service answers and prints its addresses.
# scripts/stop-service.sh stops both servers.
# Overrides: WEB_PROJECT (csproj whose folder holds the .svc and Web.config), RUN_DIR, PORT, FASTCGI_PORT.
set -euo pipefail

REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
WEB_PROJECT="${WEB_PROJECT:-$REPO/CalvoVio.Webservice/CalvoVio.Webservice.csproj}"
WEB_DIR="$(cd "$(dirname "$WEB_PROJECT")" && pwd)"
RUN_DIR="${RUN_DIR:-$REPO/run}"
SITE="$RUN_DIR/site"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"

RUN_DIR="$RUN_DIR" "$REPO/scripts/stop-service.sh" >/dev/null 2>&1 || true
mkdir -p "$RUN_DIR"

# 1. Build. Package dlls (EntityFramework, Newtonsoft.Json, Npgsql, ...) are copied next to each
#    project's own dll so that bin/ holds everything the site loads.
projects=("$WEB_PROJECT")
for p in "$REPO"/stubs/*/*.csproj; do
    [ -e "$p" ] && projects+=("$p")
done
for p in "${projects[@]}"; do
    echo "building $p"
    dotnet build "$p" -c Debug -nologo -v:q -p:CopyLocalLockFileAssemblies=true >"$RUN_DIR/build.log" 2>&1 || {
        grep -E ' error ' "$RUN_DIR/build.log" | sort -u | head -40
        echo "build failed: $p (see $RUN_DIR/build.log)" >&2
        exit 1
    }
done

# 2. Site layout.
rm -rf "$SITE"
mkdir -p "$SITE/bin"
for p in "${projects[@]}"; do
    out="$(dirname "$p")/bin/Debug/net48"
    cp -r "$out"/. "$SITE/bin/"
done
cp "$WEB_DIR"/*.svc "$SITE/"
cp "$WEB_DIR/Web.config" "$SITE/Web.config"

# 3. Database.
if [ -f "$REPO/scripts/db-setup.sh" ]; then
    echo "setting up the database (scripts/db-setup.sh)"
    bash "$REPO/scripts/db-setup.sh"
fi

# 4. Servers.
mkdir -p "$RUN_DIR/nginx-temp"
chmod 777 "$RUN_DIR/nginx-temp"
cat >"$RUN_DIR/nginx.conf" <<EOF
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN_DIR/nginx-access.log;
    client_body_temp_path $RUN_DIR/nginx-temp/body;
    fastcgi_temp_path $RUN_DIR/nginx-temp/fastcgi;
    proxy_temp_path $RUN_DIR/nginx-temp/proxy;
    uwsgi_temp_path $RUN_DIR/nginx-temp/uwsgi;
    scgi_temp_path $RUN_DIR/nginx-temp/scgi;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_read_timeout 300s;
        }
    }
}
EOF

for port in "$PORT" "$FASTCGI_PORT"; do
    if curl -s -o /dev/null --max-time 2 "http://127.0.0.1:$port/"; then
        echo "127.0.0.1:$port is already in use (another service running?)" >&2
        exit 1
    fi
done
echo "starting fastcgi-mono-server4 on 127.0.0.1:$FASTCGI_PORT"
cd "$SITE"
MONO_IOMAP=all nohup fastcgi-mono-server4 "/applications=/:$SITE" "/socket=tcp:127.0.0.1:$FASTCGI_PORT" \
    /printlog /loglevels=Standard >"$RUN_DIR/fastcgi.log" 2>&1 &
echo $! >"$RUN_DIR/fastcgi.pid"
cd "$REPO"

echo "starting nginx on 127.0.0.1:$PORT"
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR/"

# 5. Wait until the service answers (the first request starts the ASP.NET application).
svc="$(basename "$(ls "$SITE"/*.svc | head -1)")"
url="http://127.0.0.1:$PORT/$svc"
for i in $(seq 1 120); do
    if ! kill -0 "$(cat "$RUN_DIR/fastcgi.pid")" 2>/dev/null; then
        tail -20 "$RUN_DIR/fastcgi.log" >&2
        echo "fastcgi-mono-server4 exited; see $RUN_DIR/fastcgi.log" >&2
        exit 1
    fi
    code="$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "$url" || true)"
    case "$code" in
        000|502|503|504) sleep 1 ;;
        *) break ;;
    esac
done
if [ "$code" = "000" ] || [ "$code" = "502" ] || [ "$code" = "503" ] || [ "$code" = "504" ]; then
    echo "the service did not answer at $url (last status $code); see $RUN_DIR/fastcgi.log" >&2
    exit 1
fi
if [ "$code" != "200" ]; then
    curl -s --max-time 60 "$url" | sed 's/<[^>]*>//g' | grep -v '^\s*$' | grep -m3 -A2 'Exception' >&2 || true
    echo "the service answered GET $url with $code (servers left running; scripts/stop-service.sh stops them)" >&2
    exit 1
fi
echo "service is up (GET $url -> $code)"
echo "SOAP endpoint: $url/soap   (basicHttpBinding, SOAPAction \"urn:Zalvevia/<Operation>\")"
echo "JSON endpoint: $url/json/<Route>   (webHttpBinding)"
