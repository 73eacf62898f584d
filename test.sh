#!/usr/bin/env bash
# Starts the site as start.sh does, with an empty database in run-test/, runs the tests against it,
# stops it and removes what the tests made.
cd "$(dirname "$0")"
rm -rf run-test
ZDJECIA_RUN=run-test ./start.sh dotnet test tests
status=$?
rm -rf run-test src/zdjęcie_* src/Zdjecia_Miniatury/*/miniatura_*zdjecia-test-*
rmdir src/Zdjecia_Miniatury/* src/Zdjecia_Miniatury 2>/dev/null
exit $status
