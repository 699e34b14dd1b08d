#!/usr/bin/env bash
# STAND-IN: the Windows shell's registry values that the client reads and Mono's registry has
# not. Writes, for the user running it (Mono keeps HKCU in ~/.mono/registry, HKCR in
# $MONO_REGISTRY_PATH or /etc/mono/registry):
#   HKCU Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders  Favorites = the folder
#   HKCU Software\Microsoft\Windows\CurrentVersion\Run                     (the key)
#   HKCR HTTP\shell\open\command  (default) = the default-browser stand-in, browser.exe
# Usage: prepare-shell.sh [favorites-folder]   (default ~/Favorites)
set -euo pipefail
fav="${1:-$HOME/Favorites}"
mkdir -p "$fav"
fav="$(cd "$fav" && pwd)"
# Win32ClientUtil lower-cases the browser's path, so the stand-in goes where the path is lower case.
browser="/tmp/obvotor-shell-$(id -u)/browser.exe"
mkdir -p "$(dirname "$browser")"
cp "$(dirname "$0")/browser.exe" "$browser"
chmod +x "$browser"

esc() { sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' <<<"$1"; }
value() { # folder name data
  mkdir -p "$1"
  printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$2" "$(esc "$3")" > "$1/values.xml"
}
user="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion"
value "$user/explorer/shell folders" Favorites "$fav"
mkdir -p "$user/run"
value "${MONO_REGISTRY_PATH:-/etc/mono/registry}/ClassesRoot/http/shell/open/command" "" "\"$browser\" \"%1\""
echo "Favorites: $fav"
echo "Browser:   $browser (records each address in ~/browser.log)"
