#!/usr/bin/env bash
# Builds both programs and the tests, then runs the tests under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build tests/MSSQL.Tests/MSSQL.Tests.csproj -c Release
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
MONO_IOMAP=all xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/MSSQL.Tests/bin/Release/net48/MSSQL.Tests.dll
