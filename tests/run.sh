#!/bin/sh
# Builds the program and its tests, then runs the tests under Xvfb. stubs/services.py must be running.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:quiet src/IKC_Activator.csproj
dotnet build tests --nologo -v q -c Release
MONO_IOMAP=all xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" \
  tests/bin/Release/net48/IKC_Activator.Tests.dll --noresult "$@"
