#!/usr/bin/env bash
# Builds everything (the program, the stand-ins in stubs/, the tests) and runs the tests under Mono.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/QUARONIX.Tests.csproj -nologo -v quiet
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" tests/bin/Debug/net48/QUARONIX.Tests.dll -parallel none -noshadow "$@"
