#!/usr/bin/env bash
# Builds and runs the Systems stores module on this machine, everything on 127.0.0.1:
#   bash site.sh test    builds, starts PostgreSQL, the FastCGI server and nginx on a fresh
#                        database, runs the tests, and stops what it started
#   bash site.sh start   builds and serves the site at http://127.0.0.1:8080/ until Ctrl-C
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
PORT=8080
PG="15 main"
export MONO_IOMAP=all

install() {
    local need=()
    command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
    command -v mcs >/dev/null || need+=(mono-mcs)
    command -v nginx >/dev/null || [ -x /usr/sbin/nginx ] || need+=(nginx-light)
    command -v pg_ctlcluster >/dev/null || need+=(postgresql-15)
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
    fi
}

build() {
    (cd "$ROOT" && npm install --silent --no-audit --no-fund)
    mkdir -p "$ROOT/src/Scripts"
    cp "$ROOT/node_modules/jquery/dist/jquery.min.js" "$ROOT/stubs/datepicker.js" "$ROOT/src/Scripts/"
    cp -r "$ROOT/stubs/Images" "$ROOT/stubs/DateTime" "$ROOT/stubs/Styles" "$ROOT/src/"
    dotnet build -nologo -v q "$ROOT/NsCAPDAL/NsCAPDAL.csproj"
    dotnet build -nologo -v q "$ROOT/stubs/Stubs.csproj"
}

# Starts the cluster and gives the site its role and database; "fresh" recreates the database.
database() {
    pg_ctlcluster $PG status >/dev/null 2>&1 || { pg_ctlcluster $PG start; STARTED_PG=1; }
    local psql="runuser -u postgres -- psql -q -v ON_ERROR_STOP=1"
    $psql -tc "select 1 from pg_roles where rolname='stores'" | grep -q 1 \
        || $psql -c "create role stores login password 'stores'"
    [ "${1:-}" = fresh ] && $psql -c "drop database if exists stores"
    if ! $psql -tc "select 1 from pg_database where datname='stores'" | grep -q 1; then
        $psql -c "create database stores owner stores"
        PGPASSWORD=stores psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U stores -d stores -f "$ROOT/db/schema.sql"
    fi
}

web() {
    mkdir -p "$RUN"
    sed -e "s|@RUN@|$RUN|g" -e "s|@SRC@|$ROOT/src|g" -e "s|@PORT@|$PORT|g" > "$RUN/nginx.conf" <<'CONF'
pid @RUN@/nginx.pid;
error_log @RUN@/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path @RUN@; fastcgi_temp_path @RUN@; proxy_temp_path @RUN@;
    uwsgi_temp_path @RUN@; scgi_temp_path @RUN@;
    server {
        listen 127.0.0.1:@PORT@;
        root @SRC@;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    /usr/sbin/nginx -c "$RUN/nginx.conf" -p "$RUN"
    for _ in $(seq 120); do
        curl -sf "http://127.0.0.1:$PORT/signin.axd" >/dev/null && return 0
        sleep 1
    done
    echo "the site did not answer; see $RUN/fastcgi.log" >&2
    return 1
}

stop() {
    [ -f "$RUN/nginx.pid" ] && /usr/sbin/nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/fastcgi.pid"
    [ -n "${STARTED_PG:-}" ] && pg_ctlcluster $PG stop || true
}

case "${1:-}" in
    test)
        install; build
        trap stop EXIT
        database fresh; web
        SITE_URL="http://127.0.0.1:$PORT" dotnet test "$ROOT/tests/Tests.csproj" -nologo
        ;;
    start)
        install; build
        trap stop EXIT
        database; web
        echo "The site is at http://127.0.0.1:$PORT/Systems/hardwareitems.aspx (sign in first: http://127.0.0.1:$PORT/signin.axd?DepartmentId=1&Role=Head). Ctrl-C stops it."
        wait
        ;;
    *) echo "usage: bash site.sh test|start" >&2; exit 2 ;;
esac
