#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build LoanCalculator.slnx
cd tests/LoanCalculator.Tests/bin/Debug/net48
xvfb-run -a mono xunit.console.exe LoanCalculator.Tests.dll
