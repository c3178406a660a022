/*
 * Stand-in for the window calls of Windows CE's coredll over the device's window list: the state
 * file "windows" holds one window a line, "<class>\t<title>"; a window's handle is its line number.
 * Strings come as UTF-8 (the imports' default CharSet).
 */
#include "devstate.h"

#define MAX_WINDOWS 64
static char win_class[MAX_WINDOWS][128];
static char win_title[MAX_WINDOWS][128];

/* Loads the window list; the number of windows. */
static int win_load(void)
{
    static char buf[MAX_WINDOWS * 260];
    int count = 0;
    if (dev_read("windows", buf, sizeof buf) < 0)
        return 0;
    for (char *line = strtok(buf, "\n"); line && count < MAX_WINDOWS; line = strtok(NULL, "\n")) {
        char *tab = strchr(line, '\t');
        if (tab)
            *tab = 0;
        snprintf(win_class[count], 128, "%s", line);
        snprintf(win_title[count], 128, "%s", tab ? tab + 1 : "");
        count++;
    }
    return count;
}

long FindWindow(const char *cls, const char *title)
{
    int count = win_load();
    for (int i = 0; i < count; i++)
        if ((!cls || !strcmp(cls, win_class[i])) && (!title || !strcmp(title, win_title[i])))
            return i + 1;
    return 0;
}

int ShowWindow(long hwnd, int cmd)
{
    int count = win_load();
    if (hwnd < 1 || hwnd > count)
        return 0;
    dev_log("ShowWindow %s %d", win_class[hwnd - 1], cmd);
    return 1;
}
