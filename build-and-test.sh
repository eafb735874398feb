#!/bin/bash
# Builds everything and runs all tests (the README's one command).
set -e
cd "$(dirname "$0")"
stubs/Geraet/monoconfig.sh /tmp/fennetro-mono.config
export MONO_CONFIG=/tmp/fennetro-mono.config MONO_IOMAP=all
dotnet build Fennetro.sln
xvfb-run -a dotnet test Fennetro.sln --no-build
