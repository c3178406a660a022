/*
 * Stand-in for the handheld's KernelLib: the keyboard hook that sends a window a hot-key message
 * for a key. Registrations are logged.
 */
#include "devstate.h"

int RegisterKeyboardHook(long hwnd, int id, unsigned vk)
{
    dev_log("RegisterKeyboardHook 0x%lx 0x%x 0x%x", hwnd, id, vk);
    return hwnd != 0 && id != 0;
}

int UnregisterKeyboardHook(long hwnd, int id)
{
    dev_log("UnregisterKeyboardHook 0x%lx 0x%x", hwnd, id);
    return 1;
}
