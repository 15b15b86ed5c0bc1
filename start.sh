#!/usr/bin/env bash
# Serves the built site on 127.0.0.1:$PORT (8080 unless set): nginx in front of Debian's
# mono-fastcgi-server4, which listens on the next port. Ctrl-C or SIGTERM stops both.
cd "$(dirname "$0")/src/newwwww/newwwww" || exit 1
port=${PORT:-8080}
run=$(mktemp -d)
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $PWD;
        client_max_body_size 20m;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -p "$run" -e stderr -c nginx.conf -g "daemon off; pid $run/nginx.pid;" &
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap exit INT TERM
wait
