/*
 * Stand-in for the Windows gdi32.dll functions the parts call, built into libzwin32.so.
 *
 * GetDeviceCaps answers from the X display the program runs on ($DISPLAY), read through libX11
 * loaded at run time: BITSPIXEL is the display's default depth, HORZRES and VERTRES its size in
 * pixels. Any device context counts as the display's (see GetWindowDC in user32.c). Without a
 * display, or for another index, it returns 0.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

#define HORZRES 8
#define VERTRES 10
#define BITSPIXEL 12

int GetDeviceCaps(void *hdc, int index)
{
	void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
	int value = 0;
	(void)hdc;
	if (x11 == NULL)
		return 0;
	void *(*open_display)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
	int (*close_display)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
	int (*default_screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
	int (*default_depth)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDefaultDepth");
	int (*display_width)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
	int (*display_height)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayHeight");
	void *display = open_display != NULL ? open_display(NULL) : NULL;
	if (display != NULL)
	{
		int screen = default_screen(display);
		if (index == BITSPIXEL)
			value = default_depth(display, screen);
		else if (index == HORZRES)
			value = display_width(display, screen);
		else if (index == VERTRES)
			value = display_height(display, screen);
		close_display(display);
	}
	dlclose(x11);
	return value;
}
