#!/usr/bin/env bash
# Installs Mono and Xvfb when missing, builds the solution and runs the tests under Mono with Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! dpkg -s mono-devel xvfb >/dev/null 2>&1; then
    [ "$(id -u)" = 0 ] || sudo=sudo
    ${sudo:-} apt-get update
    DEBIAN_FRONTEND=noninteractive ${sudo:-} apt-get install -y mono-devel xvfb
fi
dotnet build MercatorFileRoamingClient.slnx
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
# WinForms tests share one UI and one .ini: no parallel runs, no shadow copies.
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/MercatorFileRoamingClient.Tests.dll -parallel none -noshadow
