#!/usr/bin/env bash
# Builds the library, its example and its tests, then runs the tests under Mono; the last line is "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/TORBELOR.Example.csproj -c Release -nologo -v q
dotnet build tests/TORBELOR.Tests.csproj -c Release -nologo -v q
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp); trap 'rm -f "$out"' EXIT
set +e
mono "$runner" tests/bin/Release/net48/TORBELOR.Tests.dll -noshadow -parallel none | tee "$out"
rc=${PIPESTATUS[0]}
set -e
summary=$(grep -E "^=== TEST EXECUTION SUMMARY ===" -A 3 "$out" | grep -E "Total: " | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(( $(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary") + $(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary") ))
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $failed failed"
exit "$rc"
