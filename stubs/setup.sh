#!/bin/sh
# Copies the InstallUtil.exe and Ngen.exe stand-ins (built into stubs/bin/ by `dotnet build`) into
# Mono's runtime directory, where ServiceInstaller.exe and NativeImageGenerator.exe look for them.
set -e
cd "$(dirname "$0")"
cp bin/InstallUtil.exe bin/Ngen.exe /usr/lib/mono/4.5/
