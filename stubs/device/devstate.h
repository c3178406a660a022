/*
 * Shared by the stand-ins for the handheld's native libraries: the device's state folder, named by
 * the environment setting DEVICE_STATE_DIR (default: device-state in the current folder). Inputs
 * are small text files there (one value a file); what the code tells the device is appended, one
 * line a call, to device.log there.
 */
#ifndef DEVSTATE_H
#define DEVSTATE_H
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/stat.h>
#include <time.h>

static const char *dev_dir(void)
{
    const char *d = getenv("DEVICE_STATE_DIR");
    return (d && *d) ? d : "device-state";
}

static void dev_path(const char *name, char *path, size_t size)
{
    snprintf(path, size, "%s/%s", dev_dir(), name);
}

/* Reads the state file <name> into buf, trailing newlines cut; the length, or -1 when absent. */
static int dev_read(const char *name, char *buf, int size)
{
    char path[1024];
    dev_path(name, path, sizeof path);
    FILE *f = fopen(path, "rb");
    if (!f)
        return -1;
    int n = (int)fread(buf, 1, size - 1, f);
    fclose(f);
    while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r'))
        n--;
    buf[n] = 0;
    return n;
}

static int dev_read_int(const char *name, int def)
{
    char buf[64];
    return dev_read(name, buf, sizeof buf) > 0 ? atoi(buf) : def;
}

/* Like dev_read, then removes the file: an input used once (the next barcode to scan). */
static int dev_take(const char *name, char *buf, int size)
{
    char path[1024];
    int n = dev_read(name, buf, size);
    dev_path(name, path, sizeof path);
    if (n >= 0)
        unlink(path);
    return n;
}

static void dev_write(const char *name, const char *value)
{
    char path[1024];
    mkdir(dev_dir(), 0777);
    dev_path(name, path, sizeof path);
    FILE *f = fopen(path, "wb");
    if (f) {
        fputs(value, f);
        fclose(f);
    }
}

/* Appends one line to device.log. */
static void dev_log(const char *fmt, ...)
{
    char path[1024];
    va_list ap;
    mkdir(dev_dir(), 0777);
    dev_path("device.log", path, sizeof path);
    FILE *f = fopen(path, "a");
    if (!f)
        return;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

/* Whether the key is held: the state file "keys", one a line, "<vk> [<ms>]" (held that long
   from the file's last change, else until the line goes). */
static int dev_key_down(int vk)
{
    char buf[1024], path[1024];
    struct stat st;
    struct timespec now;
    dev_path("keys", path, sizeof path);
    if (dev_read("keys", buf, sizeof buf) <= 0 || stat(path, &st) != 0)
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

/* A UTF-16 string from Mono (CharSet.Unicode) as UTF-8, into buf. */
static const char *dev_w2a(const unsigned short *w, char *buf, int size)
{
    int n = 0;
    if (!w)
        return NULL;
    for (; *w && n < size - 4; w++) {
        unsigned c = *w;
        if (c < 0x80) buf[n++] = (char)c;
        else if (c < 0x800) { buf[n++] = 0xC0 | (c >> 6); buf[n++] = 0x80 | (c & 0x3F); }
        else { buf[n++] = 0xE0 | (c >> 12); buf[n++] = 0x80 | ((c >> 6) & 0x3F); buf[n++] = 0x80 | (c & 0x3F); }
    }
    buf[n] = 0;
    return buf;
}
#endif
