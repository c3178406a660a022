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

static int key_down(int vk)
{
    char buf[1024], path[1024];
    struct stat st;
    struct timespec now;
    if (dev_read("keys", buf, sizeof buf) <= 0)
        return 0;
    dev_path("keys", path, sizeof path);
    if (stat(path, &st) != 0)
        return 0;
    clock_gettime(CLOCK_REALTIME, &now);
    long age = (now.tv_sec - st.st_mtim.tv_sec) * 1000 + (now.tv_nsec - st.st_mtim.tv_nsec) / 1000000;
    for (char *line = strtok(buf, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        char *end;
        long key = strtol(line, &end, 0), ms = strtol(end, NULL, 10);
        if (key == vk && (ms <= 0 || age < ms))
            return 1;
    }
    return 0;
}

short GetAsyncKeyState(int vk)
{
    return key_down(vk) ? (short)0x8000 : 0;
}

short GetKeyState(int vk)
{
    int toggled = (vk == 0x14 && ev_is_set("CapsLockOnNotifyEvent")) || (vk == 0x90 && ev_is_set("NumLockOnNotifyEvent"));
    return (short)((key_down(vk) ? 0x8000 : 0) | toggled);
}

void keybd_event(unsigned char vk, unsigned char scan, int flags, void *extra)
{
    dev_log("keybd_event 0x%02X %s", vk, (flags & 2) ? "up" : "down"); /* KEYEVENTF_KEYUP */
}
