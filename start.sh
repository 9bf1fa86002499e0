#!/usr/bin/env bash
# Serves the site on http://127.0.0.1:PORT/ under fastcgi-mono-server4 (on PORT+1) behind nginx,
# until stopped. Usage: ./start.sh [SITE_ROOT (default src)] [PORT (default 8080)]
set -eu
root=$(realpath "${1:-$(dirname "$0")/src}")
port=${2:-8080}
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
cat >"$run/nginx.conf" <<CONF
daemon off;
user root;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location = / { rewrite ^ /QuestionGuide.aspx; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:$((port + 1)) >"$run/mono.log" 2>&1 &
nginx -c "$run/nginx.conf" &
echo "Serving $root on http://127.0.0.1:$port/"
wait
