#!/bin/bash
# Builds, starts the fax server stand-in and runs the host example (the start).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build WelsaRix.sln
stubs/start-faxserver.sh
cd example/bin/Debug/net48 && xvfb-run -a mono HostExample.exe
