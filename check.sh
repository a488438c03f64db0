#!/usr/bin/env bash
# Builds the solution and runs every test under Mono (xvfb for WinForms).
# The last line is "N passed, N failed"; the exit code is non-zero when the build or a test fails.
set -eu
cd "$(dirname "$0")"
dotnet build -c Release -nologo -v q SeamlessIE.sln
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
results=tests/bin/Release/net48/results.xml
rm -f "$results"
MONO_IOMAP=all xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Release/net48/SeamlessIE.Tests.dll -noshadow -xml "$results" || true
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    assemblies = ET.parse(sys.argv[1]).getroot().findall("assembly")
except (OSError, ET.ParseError):
    assemblies = []
failed = sum(int(a.get("failed")) + int(a.get("errors")) for a in assemblies)
passed = sum(int(a.get("passed")) for a in assemblies)
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not assemblies or not passed else 0)
PY
