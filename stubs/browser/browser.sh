#!/bin/sh
# Stand-in for the host's web browser Iexplore.exe, which Zafari starts with an address (Buy Now,
# online support, FAQ, the portal's links), and for the desktop's opener xdg-open, which opens a
# file such as the help file (Help Topics). The build lays it out as bin/browser/Iexplore.exe,
# IExplore.exe and xdg-open; with bin/browser on the PATH Zafari's Process.Start finds it. It opens
# nothing: it appends its name and what it was given, one line a call, to the file named by
# ZAFARI_BROWSER_LOG (default /tmp/zafari-browser.log).
echo "${0##*/} $*" >> "${ZAFARI_BROWSER_LOG:-/tmp/zafari-browser.log}"
