#!/usr/bin/env bash
# The build-and-test command: builds every project and runs every test project, failing on any failure.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
packages="${NUGET_PACKAGES:-$HOME/.nuget/packages}"

# 002_EvriniaUpdate: net48, tests run by the xunit console runner under Mono
dotnet build 002_EvriniaUpdate/tests/EvriniaUpdate.Tests.csproj
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    002_EvriniaUpdate/tests/bin/Debug/net48/EvriniaUpdate.Tests.dll

# 001_TorsaRenExcelImportExportByAspos: netstandard2.0 library on the Aspose.Cells stand-in, net10.0 tests
dotnet build 001_TorsaRenExcelImportExportByAspos/example/Example.csproj
dotnet test 001_TorsaRenExcelImportExportByAspos/tests/TorsaRenExcelImportExportByAspos.Tests.csproj
