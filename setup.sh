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
# the default key layout DEFAULT_KEYMAP.KEY: for each of the 256 PC scan codes (DirectInput codes) the
# C64 key as matrix row and column (255 255 = no key); "scancode:row:column", positional on the PC keyboard
keys="2:7:0 3:7:3 4:1:0 5:1:3 6:2:0 7:2:3 8:3:0 9:3:3 10:4:0 11:4:3 12:5:0 13:5:3 14:0:0 15:7:2
16:7:6 17:1:1 18:1:6 19:2:1 20:2:6 21:3:1 22:3:6 23:4:1 24:4:6 25:5:1 26:5:6 27:6:1 28:0:1 29:7:5
30:1:2 31:1:5 32:2:2 33:2:5 34:3:2 35:3:5 36:4:2 37:4:5 38:5:2 39:5:5 40:6:2 41:7:1 42:1:7 43:6:5
44:1:4 45:2:7 46:2:4 47:3:7 48:3:4 49:4:7 50:4:4 51:5:7 52:5:4 53:6:7 54:6:4 57:7:4
59:0:4 61:0:5 63:0:6 65:0:3 199:6:3 201:6:6 205:0:2 207:7:7 208:0:7 210:6:0 211:0:0"
f="$EMU64/Daten/DEFAULT_KEYMAP.KEY"
if [ ! -f "$f" ]; then
  s=0
  while [ $s -lt 256 ]; do
    rc='\377\377'
    for k in $keys; do
      [ "${k%%:*}" = $s ] && { r=${k#*:}; rc="\\00${r%:*}\\00${r#*:}"; }
    done
    printf "$rc"
    s=$((s + 1))
  done > "$f"
fi
REG="$HOME/.mono/registry/CurrentUser/software/pelterel/emu64"
mkdir -p "$REG"
sed "s|@EMU64@|$EMU64|g" "$HERE/src/Settings/values.xml" > "$REG/values.xml"
echo "Emu64 settings in $REG, data in $EMU64"
