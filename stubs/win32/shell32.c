/*
 * Stand-in for the Windows shell32.dll functions the parts call, built into libzwin32.so.
 *
 * SHGetFolderPath gives this machine's folders for the shell folders asked for: the desktop is
 * $XDG_DESKTOP_DIR or ~/Desktop, the Start menu's Programs folder the freedesktop applications
 * menu folder, $XDG_DATA_HOME/applications or ~/.local/share/applications. The path (at most
 * MAX_PATH characters) is written to the caller's buffer; another folder gives E_INVALIDARG.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_DESKTOP 0x0000
#define CSIDL_PROGRAMS 0x0002
#define CSIDL_DESKTOPDIRECTORY 0x0010
#define MAX_PATH 260
#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)

int32_t SHGetFolderPath(void *hwnd, int folder, void *token, uint32_t flags, char *path)
{
	const char *home = getenv("HOME");
	const char *env;
	(void)hwnd; (void)token; (void)flags;
	if (home == NULL)
		home = "";
	switch (folder & 0xFF)
	{
	case CSIDL_DESKTOP:
	case CSIDL_DESKTOPDIRECTORY:
		if ((env = getenv("XDG_DESKTOP_DIR")) != NULL && *env)
			snprintf(path, MAX_PATH, "%s", env);
		else
			snprintf(path, MAX_PATH, "%s/Desktop", home);
		return S_OK;
	case CSIDL_PROGRAMS:
		if ((env = getenv("XDG_DATA_HOME")) != NULL && *env)
			snprintf(path, MAX_PATH, "%s/applications", env);
		else
			snprintf(path, MAX_PATH, "%s/.local/share/applications", home);
		return S_OK;
	}
	path[0] = 0;
	return E_INVALIDARG;
}
