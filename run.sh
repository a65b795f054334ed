#!/bin/bash
# Serves the bank master page UID02139A on 127.0.0.1 (nginx + fastcgi-mono-server4, SQLite).
# ./run.sh: build, make the database if missing, serve in the foreground.
# ./run.sh test: build, make a fresh database, serve on the test ports, run the tests, stop.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
NEED=""
for PACKAGE in mono-complete mono-fastcgi-server4 nginx-light sqlite3 curl; do
	dpkg -s $PACKAGE >/dev/null 2>&1 || NEED="$NEED $PACKAGE"
done
if [ -n "$NEED" ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $NEED >/dev/null
fi
dotnet build src -nologo -v q
DB=src/App_Data/ixlelin.db
if [ "$1" = test ]; then
	HTTP_PORT=${IXLELIN_TEST_HTTP_PORT:-8191}
	FCGI_PORT=${IXLELIN_TEST_FCGI_PORT:-9191}
	rm -f $DB
else
	HTTP_PORT=${IXLELIN_HTTP_PORT:-8090}
	FCGI_PORT=${IXLELIN_FCGI_PORT:-9090}
fi
mkdir -p src/App_Data
[ -f $DB ] || cat stubs/schema.sql src/UID02139A.sql | sqlite3 $DB
RUN=$(mktemp -d)
cat > $RUN/nginx.conf <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
	access_log off;
	client_body_temp_path $RUN/body;
	fastcgi_temp_path $RUN/fastcgi;
	server {
		listen 127.0.0.1:$HTTP_PORT;
		root $ROOT/src;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
LOG=/dev/stderr
[ "$1" = test ] && LOG=src/App_Data/host.log
fastcgi-mono-server4 /applications=/:$ROOT/src/ /socket=tcp:127.0.0.1:$FCGI_PORT 2>>$LOG &
HOST_PIDS=$!
/usr/sbin/nginx -c $RUN/nginx.conf &
HOST_PIDS="$HOST_PIDS $!"
trap "kill $HOST_PIDS 2>/dev/null; rm -rf $RUN" EXIT
URL=http://127.0.0.1:$HTTP_PORT/UID02139A.aspx
if [ "$1" = test ]; then
	for i in $(seq 60); do
		curl -sf -o /dev/null "$URL" && break
		sleep 2
	done
	set +e
	IXLELIN_URL=$URL IXLELIN_DB=$ROOT/$DB dotnet test tests -nologo
	exit $?
fi
echo "Serving $URL?ZZLiveBlock=FULL01 (every right) and $URL?ZZLiveBlock=VIEW01 (ACCESS only)"
wait
