#!/usr/bin/env bash
# Starts the RENVATEC web back end on 127.0.0.1: builds it if needed, copies the site into a run
# folder (its data files only the first time), points the copy's settings at this machine, starts
# fastcgi-mono-server4 behind nginx (which also serves the vault as the file server) and the
# stand-ins, prints the URL and runs until stopped.
#   PORT     the site's port (default 8080); the stand-ins take the five ports after it
#   RUN_DIR  the run folder (default ./run)
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
run=$(mkdir -p "${RUN_DIR:-$root/run}" && cd "${RUN_DIR:-$root/run}" && pwd)
site=$run/site
spa=$root/RENVATEC.Spa

if [ ! -f "$spa/bin/RENVATEC.Spa.dll" ] || [ -n "$(find "$root" -name '*.cs' -newer "$spa/bin/RENVATEC.Spa.dll" -not -path '*/obj/*' -not -path "$root/tests/*" -not -path "$run/*" | head -1)" ]; then
  dotnet build "$root/RENVATEC.slnx" -v q -nologo >&2
fi

mkdir -p "$site" "$run/tmp"
for data in Web.config App_Data Settings; do
  [ -e "$site/$data" ] || [ ! -e "$spa/$data" ] || cp -r "$spa/$data" "$site/"
done
rm -rf "$site/bin" "$site/Views"
cp -r "$spa/bin" "$spa/Views" "$spa/Global.asax" "$site/"
mkdir -p "$site/Uploads"

python3 "$root/stubs/configure.py" "$site/Web.config" "$port"
vault=$(python3 "$root/stubs/configure.py" "$site/Web.config" --vault)
fileSite=$(python3 "$root/stubs/configure.py" "$site/Web.config" --file-site)
mkdir -p "$vault"

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 200m;
  client_body_temp_path $run/tmp;
  fastcgi_temp_path $run/tmp;
  proxy_temp_path $run/tmp;
  uwsgi_temp_path $run/tmp;
  scgi_temp_path $run/tmp;
  server {
    listen 127.0.0.1:$port;
    location /$fileSite/ { alias $vault/; default_type application/octet-stream; }
    location / {
      root $site;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 4));
    }
  }
}
CONF

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait 2>/dev/null' EXIT
trap 'exit 0' INT TERM
(cd "$site" && exec fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 4)) >"$run/fastcgi.log" 2>&1) &
pids+=($!)
nginx -p "$run" -c "$run/nginx.conf" &
pids+=($!)
endpoint() { python3 "$root/stubs/configure.py" "$site/Web.config" --endpoint "$1"; }
mono "$root/stubs/QdasWebService/bin/Debug/QdasWebService.exe" "$(endpoint IQdas_Web_ServicePort)" "$site/Uploads/QDAS" >"$run/qdas.log" 2>&1 &
pids+=($!)
mono "$root/stubs/LicenseServer/bin/Debug/LicenseServer.exe" "$(endpoint LicenseServer)" >"$run/license.log" 2>&1 &
pids+=($!)
mono "$root/stubs/DataServer/bin/Debug/DataServer.exe" "$(endpoint basic)" "$run/dataserver" >"$run/dataserver.log" 2>&1 &
pids+=($!)
mono "$root/stubs/BriveFenBroker/bin/Debug/BriveFenBroker.exe" "$(endpoint BriveFenBroker)" "$run/broker" >"$run/broker.log" 2>&1 &
pids+=($!)

for try in $(seq 240); do
  curl -sf -o /dev/null "http://localhost:$port/api/Breeze/GetRENVATECInitialData" && break
  [ "$try" -lt 240 ] || { echo "the site did not answer; see $run/fastcgi.log" >&2; exit 1; }
  sleep 0.5
done
echo "RENVATEC back end: http://localhost:$port/"
wait
