/*
 * Stand-in for the Windows user32.dll, built into libzwin32.so and mapped by dllmap. Only the
 * functions the parts import are here. Under Mono the window handles are Mono's own, so the
 * mouse-capture and window-message calls of a title-bar drag have no native window to act on:
 * they report success and leave the window to Mono's WinForms.
 */
#include <stdint.h>

/* BOOL ReleaseCapture(void): the capture belongs to Mono's WinForms; nothing to release here. */
int ReleaseCapture(void)
{
	return 1;
}

/* LRESULT SendMessage(HWND, UINT, WPARAM, LPARAM): no native window receives the message;
   the result is 0, as for a message the window does not process. */
intptr_t SendMessage(intptr_t hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
	(void)hwnd; (void)msg; (void)wparam; (void)lparam;
	return 0;
}

/*
 * GetWindowDC: the install wizard's colour-depth check (SysReq) asks GetDeviceCaps (gdi32.c)
 * about the window's device context, which here is the X display the window is on; the window
 * handle serves as that context.
 */
void *GetWindowDC(void *hwnd)
{
	return hwnd != 0 ? hwnd : (void *)1;
}

/*
 * BOOL SetForegroundWindow(HWND): the message boxes and the single-instance check bring a window
 * to the front; under Mono the window manager orders Mono's own windows, so it reports success.
 */
int SetForegroundWindow(void *hwnd)
{
	return hwnd != 0;
}

/*
 * int ReleaseDC(HWND, HDC): the colour-depth check (SysReq) gives back the context that
 * GetWindowDC handed out, which holds nothing here; it reports the context released.
 */
int ReleaseDC(void *hwnd, void *hdc)
{
	(void)hwnd; (void)hdc;
	return 1;
}
