#!/bin/bash
# Stops the nginx and fastcgi-mono-server4 that scripts/start-service.sh started (by their pid files in run/).
REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN_DIR="${RUN_DIR:-$REPO/run}"

if [ -f "$RUN_DIR/nginx.pid" ]; then
    nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR/" -s stop 2>/dev/null || kill "$(cat "$RUN_DIR/nginx.pid")" 2>/dev/null
    echo "nginx stopped"
fi
rm -f "$RUN_DIR/nginx.pid"

if [ -f "$RUN_DIR/fastcgi.pid" ]; then
    pid="$(cat "$RUN_DIR/fastcgi.pid")"
    if kill "$pid" 2>/dev/null; then
        for i in $(seq 1 20); do
            kill -0 "$pid" 2>/dev/null || break
            sleep 0.5
        done
        kill -9 "$pid" 2>/dev/null
        echo "fastcgi-mono-server4 stopped"
    fi
    rm -f "$RUN_DIR/fastcgi.pid"
fi
exit 0
