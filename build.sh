#!/usr/bin/env bash
# Builds every project and runs all tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build DataUp.slnx -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/DataUp.Tests.dll -noappdomain "$@"
