#!/usr/bin/env bash
# One command on a clean checkout: installs what is missing, brings up the database, builds
# everything and runs all tests under Xvfb. Ends with the line "Tests: N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
need=()
for p in mono-complete xvfb xauth fonts-nanum postgresql unixodbc unixodbc-dev odbc-postgresql; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi
bash db/setup.sh || exit 1
dotnet build ClinicSuite.sln -nologo -v q || exit 1
log=$(mktemp)
# a modal message box left open under Xvfb would wait for ever: the run is cut off after 30 minutes
timeout 1800 xvfb-run -a dotnet test ClinicSuite.sln --no-build -nologo -maxcpucount:1 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END{print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END{print s+0}')
echo "Tests: $passed passed, $failed failed"
[ "$rc" = 0 ] && [ "$failed" = 0 ] && [ "$passed" -gt 0 ]
