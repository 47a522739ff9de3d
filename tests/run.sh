#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in on a fresh data folder, runs the tests under
# Mono (the restore tests each in a process of their own, as a restore ends the program's use of
# the database), stops the stand-in and prints "N passed, N failed". Exits non-zero on a failure.
cd "$(dirname "$0")/.." || exit 1
dotnet build MIDANIX.slnx -nologo -v q -clp:ErrorsOnly || exit 1
data=$(mktemp -d)
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe "$data" > "$data.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -rf "$data" "$data.log"' EXIT
for _ in $(seq 100); do (: > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.1; done
kill -0 $server 2>/dev/null || { cat "$data.log"; exit 1; }
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
passed=0 failed=0 rc=0
for filter in "-notrait Category=Restore -notrait Category=RestoreError" "-trait Category=Restore" "-trait Category=RestoreError"; do
  out=$(mono "$runner" tests/bin/Debug/net48/MIDANIX.Tests.dll $filter -noshadow 2>&1) || rc=1
  echo "$out"
  total=$(grep -oP 'Total: \K\d+' <<< "$out" | tail -1); bad=$(grep -oP 'Failed: \K\d+' <<< "$out" | tail -1)
  errors=$(grep -oP 'Errors: \K\d+' <<< "$out" | tail -1)
  [ -n "$total" ] || { rc=1; continue; }
  passed=$((passed + total - ${bad:-0})); failed=$((failed + ${bad:-0} + ${errors:-0}))
done
[ "$rc" = 0 ] || cat "$data.log"
echo "$passed passed, $failed failed"
exit $rc
