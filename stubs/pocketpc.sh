#!/usr/bin/env bash
# Stand-in for the Pocket PC: a 240x320 X screen (Xvfb) with the matchbox window manager, which
# makes every window fill the screen as the Pocket PC shell does; MyPocketCalc is built and run
# on it under Mono. The display is $POCKETPC_DISPLAY (default :1), so another program can look.
# The device's root folder, where the CoreDll.DLL stand-in finds \Windows\peghelp.exe, is
# $POCKETPC_ROOT (default: stubs/pocketpc-root).
set -e
here=$(cd "$(dirname "$0")" && pwd)
display=${POCKETPC_DISPLAY:-:1}
dotnet build "$here/../src/MyPocketCalc.csproj" -nologo -v q
Xvfb "$display" -screen 0 240x320x24 -nolisten tcp & xvfb=$!
trap 'kill $wm $xvfb 2>/dev/null' EXIT
sleep 1
DISPLAY=$display matchbox-window-manager -use_titlebar no & wm=$!
export POCKETPC_ROOT=${POCKETPC_ROOT:-$here/pocketpc-root}
cd "$here/../src/bin/Debug/net48"
DISPLAY=$display MONO_IOMAP=all mono MyPocketCalc.exe
