/*
 * Stand-in for ChangeDisplaySettingsEx of Windows CE's coredll, as ZenbeNia.Device's PosModule
 * imports it (DEVMODE marshalled with CharSet.Unicode). The display's orientation is kept in the
 * state file "orientation" (CE's DMDO_0 0, DMDO_90 1, DMDO_180 2, DMDO_270 4); a test call
 * (CDS_TEST) reads it back with the screen's size from the X display (Xvfb under test), and a
 * change is logged.
 */
#include <dlfcn.h>
#include "devstate.h"

#define CDS_TEST 2
#define DM_DISPLAYORIENTATION 0x800000
#define DISP_CHANGE_BADMODE (-2)

typedef struct {
    unsigned short dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields;
    short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies, dmDefaultSource,
        dmPrintQuality, dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    unsigned short dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency, dmDisplayOrientation;
} DEVMODEW;

/* The X display's size through libX11 (loaded on demand); 0 x 0 without a display. */
static void screen_size(int *width, int *height)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    *width = *height = 0;
    if (!x11)
        return;
    void *(*open)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    int (*screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
    int (*w)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
    int (*h)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayHeight");
    int (*close)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    void *display = open && screen && w && h && close ? open(NULL) : NULL;
    if (display) {
        *width = w(display, screen(display));
        *height = h(display, screen(display));
        close(display);
    }
}

int ChangeDisplaySettingsEx(const char *device, DEVMODEW *mode, void *hwnd, int flags, void *param)
{
    int o;
    if (!mode)
        return DISP_CHANGE_BADMODE;
    if (flags & CDS_TEST) {
        mode->dmDisplayOrientation = dev_read_int("orientation", 0);
        screen_size(&mode->dmPelsWidth, &mode->dmPelsHeight);
        return 0;
    }
    if (!(mode->dmFields & DM_DISPLAYORIENTATION))
        return 0;
    o = mode->dmDisplayOrientation;
    if (o != 0 && o != 1 && o != 2 && o != 4)
        return DISP_CHANGE_BADMODE;
    char value[16];
    snprintf(value, sizeof value, "%d", o);
    dev_write("orientation", value);
    dev_log("ChangeDisplaySettingsEx orientation %d", o);
    return 0;
}
