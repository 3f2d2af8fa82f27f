#!/bin/sh
# Builds the program and its tests, then runs the tests under Mono in a virtual display, with a
# HOME of their own so this machine's trial, settings and registry stay as they were.
set -e
cd "$(dirname "$0")/.."
root="$(pwd)"
gcc -shared -fPIC -O2 -o stubs/ptyserial/libptyserial.so stubs/ptyserial/ptyserial.c -ldl
dotnet build tests/Visual_components.Tests -c Release
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd tests/Visual_components.Tests/bin/Release/net48
HOME="$(mktemp -d)" DESKTOP_SESSION=KDE LD_PRELOAD="$root/stubs/ptyserial/libptyserial.so" \
    xvfb-run -a mono "$runner" Visual_components.Tests.dll -parallel none -noshadow "$@"
