/*
 * Stands in for the three functions the program calls in coredll.dll, the Windows CE system library
 * (see the DllImports in GPSmeter/src/GPSmeter_WM.Designer.cs). There is no key lock to press and
 * no Windows CE window to find or minimise here: each does nothing and returns 0 / false.
 * Built by GPSmeter/GPSmeter.csproj into libcoredll.so, which the program's App.config maps
 * coredll.dll and CoreDll.dll to for Mono.
 */
#include <stdint.h>

/* keybd_event(byte bVk, byte bScan, Int32 dwFlags, Int32 dwExtraInfo): injects a key press. */
void keybd_event(uint8_t bVk, uint8_t bScan, int32_t dwFlags, int32_t dwExtraInfo)
{
	(void)bVk;
	(void)bScan;
	(void)dwFlags;
	(void)dwExtraInfo;
}

/* IntPtr FindWindow(string className, string WindowsName): the window with that class and title; none. */
void *FindWindow(const char *className, const char *WindowsName)
{
	(void)className;
	(void)WindowsName;
	return 0;
}

/* bool ShowWindow(IntPtr hwnd, int nCmdShow): shows, hides or minimises a window; false, none was found. */
int ShowWindow(void *hwnd, int nCmdShow)
{
	(void)hwnd;
	(void)nCmdShow;
	return 0;
}
