#!/usr/bin/env bash
# Starts Pal Communicator from its build output: "./PalCom/start.sh [settings|transfer]".
# RAPI_DEVICE_ROOT is the folder that stands for the docked handheld (default /tmp/device).
cd "$(dirname "$0")/bin/Release"
export MONO_IOMAP=all RAPI_DEVICE_ROOT="${RAPI_DEVICE_ROOT:-/tmp/device}"
# The ActiveSync stand-in's install step: the marker file that Program checks for.
touch 'c:\Windows\System32\rapi.dll'
# The Windows programs that the views start (stubs/windows-programs): excel.exe from the PATH,
# notepad.exe where the code names it (\Windows\system32, the root of this file system).
stubs="$(cd ../../../stubs/windows-programs && pwd)"
export PATH="$stubs:$PATH"
mkdir -p /Windows/system32 2>/dev/null && cp "$stubs/notepad.exe" /Windows/system32/ 2>/dev/null ||
  echo "notepad.exe stand-in not installed: /Windows/system32 is not writable" >&2
# A printer for View Log's print preview: cups with a default PDF queue (printer-driver-cups-pdf).
pgrep -x cupsd >/dev/null || cupsd 2>/dev/null
lpstat -d 2>/dev/null | grep -q PDF ||
  { lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd && lpadmin -d PDF; } 2>/dev/null
exec mono PalCom.exe "$@"
