#!/bin/bash
# Builds everything, starts the fax server stand-in and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build WelsaRix.sln
stubs/start-faxserver.sh
xvfb-run -a dotnet test tests/Tests.csproj --no-build
