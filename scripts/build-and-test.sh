#!/usr/bin/env bash
# Builds the whole solution and runs the test project under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CalvoVio.sln -nologo -v:q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$RUNNER" tests/CalvoVio.Tests/bin/Debug/net48/CalvoVio.Tests.dll -noshadow
