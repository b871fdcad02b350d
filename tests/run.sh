#!/bin/sh
# Builds the program, the engine stand-in and the tests, then runs the tests under Xvfb with a new,
# empty HOME as the tests' user profile (Mono reads My Documents and the profile from HOME).
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q
export HOME="$(mktemp -d)" MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
exec xvfb-run -a -s "-screen 0 1280x800x24" dotnet test --no-build -nologo "$@"
