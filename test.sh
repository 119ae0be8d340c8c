#!/usr/bin/env bash
# Builds every part and runs the tests under Mono inside Xvfb; ends with "N passed, N failed".
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Pal.sln -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=tests/Pal.Tests/bin/Release
rm -f "$out/results.xml"
status=0
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24 -noreset" mono "$runner" "$out/Pal.Tests.dll" -noshadow -parallel none -xml "$out/results.xml" "$@" || status=$?
count() { grep -o '<assembly [^>]*' "$out/results.xml" | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*'; }
echo "$(($(count total) - $(count failed) - $(count skipped))) passed, $(($(count failed) + $(count errors))) failed"
exit $status
