# Shared steps of the scripts: Debian packages, build, and the ASP.NET host of the web services.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
WEB_ROOT="$ROOT/003_PrireTecFinanceTradingIndicators"
export MONO_IOMAP=all

install_packages() {
	local missing=""
	for p in mono-devel mono-fastcgi-server4 nginx-light libmono-sqlite4.0-cil libsqlite3-0; do
		dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
	done
	if [ -n "$missing" ]; then
		apt-get update
		DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
	fi
}

build() {
	dotnet build "$ROOT/Indicators.sln"
}

# start_host PORT: fastcgi-mono-server4 serves the web root, nginx listens on 127.0.0.1:PORT.
start_host() {
	local port=$1 fastcgi_port=$(( $1 + 1000 ))
	HOST_DIR=$(mktemp -d)
	sed -e "s|@DIR@|$HOST_DIR|g" -e "s|@WEB_ROOT@|$WEB_ROOT|g" -e "s|@PORT@|$port|g" -e "s|@FASTCGI_PORT@|$fastcgi_port|g" \
		"$ROOT/scripts/nginx.conf" > "$HOST_DIR/nginx.conf"
	fastcgi-mono-server4 /applications=/:"$WEB_ROOT" /socket=tcp:127.0.0.1:$fastcgi_port > "$HOST_DIR/fastcgi.log" 2>&1 &
	FASTCGI_PID=$!
	nginx -c "$HOST_DIR/nginx.conf" &
	NGINX_PID=$!
	trap stop_host EXIT
	trap "exit 130" INT TERM
	for i in $(seq 1 60); do
		curl -sf -o /dev/null "http://127.0.0.1:$port/Filters.asmx?wsdl" && return 0
		sleep 1
	done
	echo "The web services did not answer on port $port" >&2
	return 1
}

stop_host() {
	[ -n "$NGINX_PID" ] && kill "$NGINX_PID" 2>/dev/null
	[ -n "$FASTCGI_PID" ] && kill "$FASTCGI_PID" 2>/dev/null
	wait 2>/dev/null
	NGINX_PID= FASTCGI_PID=
}
