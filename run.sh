#!/usr/bin/env bash
# ./run.sh start: serves the site at http://127.0.0.1:8080/home.aspx until stopped (Ctrl-C).
# ./run.sh test: runs the tests against it, then stops it.
# Installs what is missing, then starts the SQL Server stand-in of stubs/ with the schema and
# the sample data of src/App_Data, fastcgi-mono-server4 and nginx, all on 127.0.0.1.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-fastcgi-server4 mono-mcs libmono-sqlite4.0-cil libsqlite3-0 nginx-light curl"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $packages
fi
mkdir -p build
mcs -r:Mono.Data.Sqlite -r:System.Data -out:build/SqlServerStandIn.exe stubs/SqlServerStandIn.cs
trap 'kill $(jobs -p) 2>/dev/null || true; wait' EXIT
mono build/SqlServerStandIn.exe 14330 src/App_Data/schema.sql src/App_Data/sample.sql &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -e stderr -c "$PWD/conf/nginx.conf" &
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/home.aspx && break
    sleep 1
done
if [ "${1:-start}" = test ]; then
    dotnet restore tests --source /opt/nuget/packages
    dotnet test tests --no-restore --disable-build-servers
else
    echo "http://127.0.0.1:8080/home.aspx"
    wait
fi
