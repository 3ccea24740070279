#!/usr/bin/env bash
# Builds everything (the program, the stand-ins in stubs/, the tests) and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/QUARONIX.Tests.csproj -nologo -v quiet
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
# A home of their own: the tests start from no saved options (Mono keeps the registry under ~/.mono) and no logs.
home=$(mktemp -d)
# Mono's file dialogs fall back to ~/Desktop when their last folder is gone, and show an error box where it is missing.
mkdir "$home/Desktop"
status=0
HOME="$home" timeout 1800 xvfb-run -a mono "$runner" tests/bin/Debug/net48/QUARONIX.Tests.dll -parallel none -noshadow "$@" | tee "$log" || status=$?
# The plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" \
  | awk '{ print "tests: " ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
rm -rf "$log" "$home"
exit $status
