#!/bin/sh
# Last step of a complete removal, started by the uninstaller with "<parent folder>,<drive>": removes
# what Uninstall.lst does not list (the uninstaller's own files and the list), then the emptied
# Zafari folder.
dir="${1%,*}/Zafari"
rm -f "$dir/UnInstall.exe" "$dir/UnInstall.exe.config" "$dir/Uninstall.bat" "$dir/puninst.bat" "$dir/Uninstall.lst"
rmdir "$dir" 2>/dev/null
exit 0
