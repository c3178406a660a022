/*
 * Stand-in for the window calls of Windows CE's coredll over the device's window list: the state
 * file "windows" holds one window a line, "<class>\t<title>", and for a child window a third
 * field, "\t<parent handle>"; a window's handle is its line number. Every window is visible until
 * hidden. FindWindow takes UTF-8 strings (the imports' default CharSet); GetWindowText and
 * GetClassName fill UTF-16 buffers (CharSet.Unicode). The foreground window is the state file
 * "foreground" (a handle) until the code sets one; what the code does to windows is logged.
 */
#include "devstate.h"

#define MAX_WINDOWS 128
static char win_class[MAX_WINDOWS][128];
static char win_title[MAX_WINDOWS][128];
static long win_parent[MAX_WINDOWS];
static char win_hidden[MAX_WINDOWS + 1];
static long foreground = -1;

/* Loads the window list; the number of windows. */
static int win_load(void)
{
    static char buf[MAX_WINDOWS * 260];
    int count = 0;
    if (dev_read("windows", buf, sizeof buf) < 0)
        return 0;
    for (char *line = strtok(buf, "\n"); line && count < MAX_WINDOWS; line = strtok(NULL, "\n")) {
        char *tab = strchr(line, '\t');
        char *tab2 = tab ? strchr(tab + 1, '\t') : NULL;
        if (tab)
            *tab = 0;
        if (tab2)
            *tab2 = 0;
        snprintf(win_class[count], 128, "%s", line);
        snprintf(win_title[count], 128, "%s", tab ? tab + 1 : "");
        win_parent[count] = tab2 ? atol(tab2 + 1) : 0;
        count++;
    }
    return count;
}

/* Top-level windows only. */
long FindWindow(const char *cls, const char *title)
{
    int count = win_load();
    for (int i = 0; i < count; i++)
        if (!win_parent[i] && (!cls || !strcmp(cls, win_class[i])) && (!title || !strcmp(title, win_title[i])))
            return i + 1;
    return 0;
}

/* Nonzero when the window was visible before (SW_HIDE is 0). */
int ShowWindow(long hwnd, int cmd)
{
    int count = win_load();
    if (hwnd < 1 || hwnd > count)
        return 0;
    dev_log("ShowWindow %s %d", win_class[hwnd - 1], cmd);
    int was_visible = !win_hidden[hwnd];
    win_hidden[hwnd] = cmd == 0;
    return was_visible;
}

/* The first window from handle h on, stepping by step, whose parent is parent; 0 when none. */
static long win_next(int count, long parent, long h, int step)
{
    for (; h >= 1 && h <= count; h += step)
        if (win_parent[h - 1] == parent)
            return h;
    return 0;
}

/* Siblings share a parent (0: top-level); GetWindow(NULL, GW_CHILD) is the first top-level window. */
long GetWindow(long hwnd, int cmd)
{
    int count = win_load();
    int valid = hwnd >= 1 && hwnd <= count;
    long parent = valid ? win_parent[hwnd - 1] : 0;
    switch (cmd) {
    case 0: return win_next(count, parent, 1, 1);                       /* GW_HWNDFIRST */
    case 1: return win_next(count, parent, count, -1);                  /* GW_HWNDLAST */
    case 2: return valid ? win_next(count, parent, hwnd + 1, 1) : 0;    /* GW_HWNDNEXT */
    case 3: return valid ? win_next(count, parent, hwnd - 1, -1) : 0;   /* GW_HWNDPREV */
    case 5: return valid || !hwnd ? win_next(count, hwnd, 1, 1) : 0;    /* GW_CHILD */
    }
    return 0;
}

static int win_text(const char *text, unsigned short *buf, int size)
{
    int n = 0;
    if (!buf || size <= 0)
        return 0;
    for (; text && text[n] && n < size - 1; n++)
        buf[n] = (unsigned char)text[n];
    buf[n] = 0;
    return n;
}

int GetWindowText(long hwnd, unsigned short *buf, int size)
{
    int count = win_load();
    return win_text(hwnd >= 1 && hwnd <= count ? win_title[hwnd - 1] : NULL, buf, size);
}

int GetClassName(long hwnd, unsigned short *buf, int size)
{
    int count = win_load();
    return win_text(hwnd >= 1 && hwnd <= count ? win_class[hwnd - 1] : NULL, buf, size);
}

int SetForegroundWindow(long hwnd)
{
    int count = win_load();
    if (hwnd < 1 || hwnd > count)
        return 0;
    foreground = hwnd;
    dev_log("SetForegroundWindow %s %s", win_class[hwnd - 1], win_title[hwnd - 1]);
    return 1;
}

long GetForegroundWindow(void)
{
    return foreground >= 0 ? foreground : dev_read_int("foreground", 0);
}

int SetWindowPos(long hwnd, long after, int x, int y, int cx, int cy, unsigned flags)
{
    dev_log("SetWindowPos %ld %ld %d %d %d %d 0x%x", hwnd, after, x, y, cx, cy, flags);
    return 1;
}
