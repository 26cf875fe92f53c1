#!/usr/bin/env bash
# Builds the solution and runs all tests under Mono (Xvfb gives the WinForms code a display).
set -e
cd "$(dirname "$0")"
dotnet build OutlookAddIn2.sln -v q -nologo
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# XDG_DATA_HOME: the tests keep their settings apart from any earlier run
XDG_DATA_HOME="$(mktemp -d)" xvfb-run -a mono "$runner" tests/OutlookAddIn2.Tests/bin/Debug/net48/OutlookAddIn2.Tests.dll "$@"
