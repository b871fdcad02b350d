#!/bin/sh
# Starts the desktop on this machine (Linux, Mono, an X display) with the Windows stand-ins of
# stubs/: builds it, makes the working folder run/desktop (files the program keeps) and the user
# profile run/home (a copy of stubs/windows/Users/user), then runs LinearDesktop.exe there.
set -e
root=$(cd "$(dirname "$0")" && pwd)
windows="$root/stubs/windows"
run="$root/run"
dotnet build "$root/src/LinearDesktop.csproj" -v q -nologo -o "$run/bin"
dotnet build "$root/stubs/mono-webkit/mono-webkit.csproj" -v q -nologo -o "$run/bin"
mkdir -p "$run/desktop"
[ -d "$run/home" ] || cp -r "$windows/Users/user" "$run/home"

export HOME="$run/home"
export XDG_DESKTOP_DIR="$HOME/Desktop" XDG_PICTURES_DIR="$HOME/Pictures"
export XDG_MUSIC_DIR="$HOME/Music" XDG_VIDEOS_DIR="$HOME/Videos"
export LINEARDESKTOP_SYSTEM="$windows/Windows/System32"
export LINEARDESKTOP_WINDOWS="$windows/Windows"
export LINEARDESKTOP_COMMONDESKTOPDIRECTORY="$windows/Users/Public/Desktop"
export LINEARDESKTOP_COMMONPROGRAMS="$windows/ProgramData/Start Menu/Programs"
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit

cd "$run/desktop"
if [ ! -f programs.txt ]; then
    for program in cmd.exe notepad.exe calc.exe charmap.exe mspaint.exe taskmgr.exe services.msc; do
        echo "$LINEARDESKTOP_SYSTEM/$program"
    done > programs.txt
    echo "$LINEARDESKTOP_WINDOWS/explorer.exe" >> programs.txt
fi
exec mono "$run/bin/LinearDesktop.exe"
