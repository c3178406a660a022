/*
 * Stand-in for Windows CE's keyboard calls (coredll): GetAsyncKeyState, GetKeyState, keybd_event.
 * Keys held down come from the state file "keys", one a line: "<vk> [<ms>]" (decimal or 0x hex);
 * with ms the key is held that long from the file's last change, else until the line goes.
 * Caps and num lock are toggled by the device's events CapsLockOnNotifyEvent and
 * NumLockOnNotifyEvent. Keys the code sends (keybd_event) are logged.
 */
#include "devstate.h"
#include <time.h>

int ev_is_set(const char *name);

short GetAsyncKeyState(int vk)
{
    return dev_key_down(vk) ? (short)0x8000 : 0;
}

short GetKeyState(int vk)
{
    int toggled = (vk == 0x14 && ev_is_set("CapsLockOnNotifyEvent")) || (vk == 0x90 && ev_is_set("NumLockOnNotifyEvent"));
    return (short)((dev_key_down(vk) ? 0x8000 : 0) | toggled);
}

void keybd_event(unsigned char vk, unsigned char scan, int flags, void *extra)
{
    dev_log("keybd_event 0x%02X %s", vk, (flags & 2) ? "up" : "down"); /* KEYEVENTF_KEYUP */
}
