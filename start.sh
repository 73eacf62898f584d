#!/usr/bin/env bash
# Builds Zdjecia and serves it at http://127.0.0.1:8080/ until Ctrl-C: the SQL Server stand-in
# (stubs/SqlServer), fastcgi-mono-server4 and nginx. The database and the uploaded originals live in
# the folder $ZDJECIA_RUN (default run/). With a command, runs it once the site answers, then stops.
set -e
cd "$(dirname "$0")"
run="${ZDJECIA_RUN:-run}"
dotnet build src/Zdjecia.csproj -nologo -v q
dotnet build stubs/SqlServer -nologo -v q -o stubs/SqlServer/bin/out
mkdir -p "$run"
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit 130' INT TERM
dotnet stubs/SqlServer/bin/out/SqlServer.dll "$run/Zdjecia.db" src/Zdjecia.sql &
(cd "$run" && exec fastcgi-mono-server4 /applications=/:"$OLDPWD/src/" /socket=tcp:127.0.0.1:9000) &
nginx -p "$PWD/" -c nginx.conf -g "daemon off; pid $run/nginx.pid;" &
until curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx; do sleep 1; done
echo "Zdjecia: http://127.0.0.1:8080/"
if [ $# -gt 0 ]; then "$@"; else wait; fi
