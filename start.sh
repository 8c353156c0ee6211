#!/usr/bin/env bash
# Starts the program under Mono and Xvfb against the device stand-in of stubs/: a socat
# pseudo-terminal pair for each loader, stubs/Device on one end of each, the ptyline preload
# under both. Type the other end into the main window's port box: /tmp/firmware-update/mcu/port
# for the MCU dialog, /tmp/firmware-update/kvm/port for the KVM dialog.
set -e
cd "$(dirname "$0")"
dotnet build FirmwareUpdate.slnx
gcc -shared -fPIC -o stubs/ptyline.so stubs/ptyline.c -ldl
export LD_PRELOAD=$PWD/stubs/ptyline.so
run=/tmp/firmware-update
trap 'kill $(jobs -p) 2>/dev/null' EXIT
for loader in mcu kvm; do
    mkdir -p $run/$loader
    socat pty,raw,echo=0,link=$run/$loader/port pty,raw,echo=0,link=$run/$loader/dev &
done
sleep 1
for loader in mcu kvm; do
    mono stubs/Device/bin/Debug/net48/Device.exe $loader $run/$loader/dev $run/$loader > $run/$loader/frames.log &
done
xvfb-run -a mono 003_FirmwareUpdateDemo/bin/Debug/net48/FirmwareUpdateDemo.exe
