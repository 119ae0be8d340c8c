#!/usr/bin/env bash
# Starts Pal Communicator from its build output: "./004_PalCom/start.sh [settings|transfer]".
# RAPI_DEVICE_ROOT is the folder that stands for the docked handheld (default /tmp/device).
cd "$(dirname "$0")/bin/Release"
export MONO_IOMAP=all RAPI_DEVICE_ROOT="${RAPI_DEVICE_ROOT:-/tmp/device}"
# The ActiveSync stand-in's install step: the marker file that Program checks for.
touch 'c:\Windows\System32\rapi.dll'
exec mono PalCom.exe "$@"
