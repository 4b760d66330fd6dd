#!/usr/bin/env bash
# Builds the solution, then runs the xunit tests under Mono and Xvfb.
# Ends with "N passed, N failed"; exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build Belrivel.slnx -nologo -v q

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
# MONO_IOMAP=all lets the code's backslash paths work under Mono.
MONO_IOMAP=all timeout 900 xvfb-run -a mono "$runner" tests/Belrivel.Tests/bin/Belrivel.Tests.dll 2>&1 | tee "$log" || status=$?

summary=$(grep -E 'Total: [0-9]+' "$log" | tail -n 1 || true)
if [ -z "$summary" ]; then
	echo "0 passed, 0 failed (the runner gave no summary)"
	exit 1
fi
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
