#!/bin/sh
# Last step of a program-files-only removal, started by the uninstaller with "<parent folder>,<drive>":
# removes the uninstaller's own files and the list, and the Zafari folder if nothing else is left.
dir="${1%,*}/Zafari"
rm -f "$dir/UnInstall.exe" "$dir/UnInstall.exe.config" "$dir/Uninstall.bat" "$dir/puninst.bat" "$dir/Uninstall.lst"
rmdir "$dir" 2>/dev/null
exit 0
