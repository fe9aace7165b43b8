#!/usr/bin/env bash
# The build-and-test command: builds every project and runs every test project, failing on any failure.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
packages="${NUGET_PACKAGES:-$HOME/.nuget/packages}"

# Evrinia.Update: net48, tests run by the xunit console runner under Mono
dotnet build Evrinia.Update/tests/EvriniaUpdate.Tests.csproj
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    Evrinia.Update/tests/bin/Debug/net48/EvriniaUpdate.Tests.dll

# TorsaRen.ExcelImportExport.ByAspose: netstandard2.0 library on the Aspose.Cells stand-in, net10.0 tests
dotnet build TorsaRen.ExcelImportExport.ByAspose/example/Example.csproj
dotnet test TorsaRen.ExcelImportExport.ByAspose/tests/TorsaRen.ExcelImportExport.ByAspose.Tests.csproj
