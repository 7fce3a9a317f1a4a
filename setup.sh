#!/bin/sh
# Puts Emu64's default settings in place (what the Windows installer wrote into the registry):
# the data folder (default $HOME/Emu64, or $1) and Mono's registry file for
# HKEY_CURRENT_USER\Software\PELTEREL\Emu64. The C64 ROMs are not shipped: blank placeholders.
set -e
EMU64=$(mkdir -p "${1:-$HOME/Emu64}" && cd "${1:-$HOME/Emu64}" && pwd)
HERE=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$EMU64/Daten" "$EMU64/Freez" "$EMU64/Temp" "$EMU64/Screenshots" "$EMU64/CRT" "$EMU64/SID" "$EMU64/ROMSETS/Standard"
for rom in kernal:8 basic:8 char:4 1541:16; do
  f="$EMU64/ROMSETS/Standard/${rom%%:*}.rom"
  [ -f "$f" ] || head -c $(( ${rom##*:} * 1024 )) /dev/zero > "$f"
done
REG="$HOME/.mono/registry/CurrentUser/software/pelterel/emu64"
mkdir -p "$REG"
sed "s|@EMU64@|$EMU64|g" "$HERE/src/Settings/values.xml" > "$REG/values.xml"
echo "Emu64 settings in $REG, data in $EMU64"
