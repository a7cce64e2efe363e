#!/usr/bin/env bash
# Builds everything and runs the xunit tests under mono; ends with the line 'N passed, N failed'.
set -o pipefail
cd "$(dirname "$0")"
dotnet build tests/Welririx.Tests.csproj -nologo -v q && dotnet build example/Welririx.Example.csproj -nologo -v q || exit 1
out=$(mktemp)
mono tests/bin/Debug/xunit.console.exe tests/bin/Debug/Welririx.Tests.dll -noshadow -nologo 2>&1 | tee "$out"
rc=$?
summary=$(grep -E "Total: [0-9]+" "$out" | tail -1)
rm -f "$out"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
num() { echo "$summary" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
total=$(num Total); errors=$(num Errors); failed=$(num Failed); skipped=$(num Skipped)
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
