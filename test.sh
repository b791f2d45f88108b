#!/usr/bin/env bash
# Builds everything, starts the program (./run.sh), runs the HTTP tests against it and stops it again.
set -uo pipefail
cd "$(dirname "$0")"
./run.sh || { ./run.sh stop; exit 1; }
trap './run.sh stop' EXIT
dotnet test tests/WebAppDp.Tests 2>&1 | tee /tmp/webappdp-tests.log
status=${PIPESTATUS[0]}
summary=$(grep -E "(Passed|Failed)! +- Failed: +[0-9]+, Passed: +[0-9]+" /tmp/webappdp-tests.log | tail -1)
failed=$(sed -E 's/.*Failed: +([0-9]+),.*/\1/' <<<"$summary")
passed=$(sed -E 's/.*Passed: +([0-9]+),.*/\1/' <<<"$summary")
echo "tests: ${passed:-0} passed, ${failed:-0} failed"
exit "$status"
