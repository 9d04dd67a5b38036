#!/usr/bin/env bash
# Starts Sender XC on this machine with what it needs: builds it, starts Azure Storage's emulator and
# the web API stand-in, then the program under Xvfb (or on $DISPLAY when one is set).
# Data lands in ./run: ALLUSERSPROFILE (settings, logs, working folders), the IoT hub folder, and the
# program's C:\DALTEDORData\... folders (one folder each, in the working directory).
set -euo pipefail
cd "$(dirname "$0")"
root="$PWD"
dotnet build Sender.slnx -v quiet -nologo >/dev/null
source .ci/azurite

mkdir -p run
export ALLUSERSPROFILE="$root/run/data"
export SENDERXC_IOTHUB="${SENDERXC_IOTHUB:-$root/run/iothub}"
export PATH="$root/stubs/explorer:$PATH"

if ! (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; then
    mono stubs/WebApi/bin/Debug/net48/SenderWebApiStandIn.exe > run/webapi.log 2>&1 &
    webapi=$!
    trap 'kill $webapi 2>/dev/null || true' EXIT
    for _ in $(seq 1 50); do
        (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null && break
        sleep 0.2
    done
fi

# Windows names the process after its exe, and the program counts running copies by that name; on
# Mono other processes show under the runtime's name, so run it through a copy of the runtime named
# SenderXC (a symlink keeps the runtime's name).
mkdir -p run/bin
cp -u "$(readlink -f "$(command -v mono)")" run/bin/SenderXC

cd run
if [ -n "${DISPLAY:-}" ]; then
    bin/SenderXC "$root/002_DALTEDORSender/bin/Debug/net48/SenderXC.exe" Manual "$@"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" bin/SenderXC "$root/002_DALTEDORSender/bin/Debug/net48/SenderXC.exe" Manual "$@"
fi
