#!/usr/bin/env bash
# Starts Sender XC on this machine with what it needs: builds it, starts Azure Storage's emulator and
# the web API stand-in, then the program under Xvfb (or on $DISPLAY when one is set).
# Data lands in ./run: ALLUSERSPROFILE (settings, logs, working folders), the IoT hub folder, and the
# program's C:\DALTEDORData\... folders (one folder each, in the working directory).
set -euo pipefail
cd "$(dirname "$0")"
root="$PWD"
dotnet build Sender.slnx -v quiet -nologo
source .ci/azurite
# Stops what this script started (the web API stand-in, the storage emulator) when it ends.
trap 'kill ${webapi:-} ${azurite_pid:-} 2>/dev/null || true' EXIT

mkdir -p run
export ALLUSERSPROFILE="$root/run/data"
export SENDERXC_IOTHUB="${SENDERXC_IOTHUB:-$root/run/iothub}"
export PATH="$root/stubs/explorer:$PATH"

# The shipped settings files, put into Config where absent, as the installer does.
config="$ALLUSERSPROFILE/DALTEDOR\\SenderXC/Config"
mkdir -p "$config"
for file in 002_DALTEDORSender/Config/*.xml; do
    [ -e "$config/$(basename "$file")" ] || cp "$file" "$config/"
done

if ! (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; then
    mono stubs/WebApi/bin/Debug/net48/SenderWebApiStandIn.exe stubs/WebApi/data > run/webapi.log 2>&1 &
    webapi=$!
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
