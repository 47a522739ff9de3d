#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in on example/data (kept between runs), runs the
# example under Mono and stops the stand-in.
cd "$(dirname "$0")/.." || exit 1
dotnet build MIDANIX.slnx -nologo -v q -clp:ErrorsOnly > /dev/null || exit 1
mkdir -p example/data
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe example/data > example/data/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do (: > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.1; done
kill -0 $server 2>/dev/null || { cat example/data/server.log; exit 1; }
mono example/bin/Debug/net48/Example.exe example/data
