#!/usr/bin/env bash
# Builds the whole solution, starts the service as the README's start command does (database included),
# runs the test project under Mono against it, and stops the service again.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CalvoVio.sln -nologo -v:q
bash scripts/start-service.sh
trap 'bash scripts/stop-service.sh >/dev/null 2>&1 || true' EXIT
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$RUNNER" tests/CalvoVio.Tests/bin/Debug/net48/CalvoVio.Tests.dll -noshadow
