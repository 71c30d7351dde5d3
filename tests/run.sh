#!/usr/bin/env bash
# Builds both programs, the tests and the SQL Server stand-in, starts the stand-in on port 14333
# (the tests' default server "(local),14333"), runs the tests under Mono on a virtual display and
# stops the stand-in again.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build tests/MSSQL.Tests/MSSQL.Tests.csproj -c Release
dotnet build stubs/MssqlServer/MssqlServer.csproj -c Release

log=$(mktemp)
dotnet stubs/MssqlServer/bin/Release/net10.0/MssqlServer.dll --port 14333 > "$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 1 100); do
    grep -q listening "$log" && break
    kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }
    sleep 0.2
done

packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
MONO_IOMAP=all timeout 1200 xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/MSSQL.Tests/bin/Release/net48/MSSQL.Tests.dll
