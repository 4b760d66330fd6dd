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
if ! [[ $summary =~ Total:\ ([0-9]+),\ Errors:\ ([0-9]+),\ Failed:\ ([0-9]+),\ Skipped:\ ([0-9]+) ]]; then
	echo "0 passed, 0 failed (the runner gave no summary)"
	exit 1
fi
total=${BASH_REMATCH[1]} errors=${BASH_REMATCH[2]} failed=${BASH_REMATCH[3]} skipped=${BASH_REMATCH[4]}
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
