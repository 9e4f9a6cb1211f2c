#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; ends with the line "N passed, N failed".
set -uo pipefail
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/RENVATEC.slnx" -v q -nologo || exit 1
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mono "$runner" "$root/tests/bin/RENVATEC.Tests.dll" -noshadow "$@" | tee "$root/tests/bin/results.txt"
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" "$root/tests/bin/results.txt" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit "$status"
