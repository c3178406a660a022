/*
 * Stand-in for PlaySound of Windows CE's coredll (ZenbeNia.Device's SoundPlay, Honeywell's
 * UtilMethods): a plain device with no speaker checks that it was handed a wave (RIFF/WAVE), from
 * a file (SND_FILENAME, a UTF-8 path, backslashes read as slashes) or from memory (SND_MEMORY),
 * and logs what it plays. A null sound stops playing.
 */
#include "devstate.h"

#define SND_MEMORY 0x0004

static int is_wave(const unsigned char *h)
{
    return !memcmp(h, "RIFF", 4) && !memcmp(h + 8, "WAVE", 4);
}

int PlaySound(const void *sound, void *module, int flags)
{
    unsigned char head[12];
    if (!sound) {
        dev_log("PlaySound stop");
        return 1;
    }
    if (flags & SND_MEMORY) {
        const unsigned char *h = sound;
        if (!is_wave(h))
            return 0;
        dev_log("PlaySound memory %u bytes 0x%x", 8 + (h[4] | h[5] << 8 | h[6] << 16 | (unsigned)h[7] << 24), flags);
        return 1;
    }
    char path[1024];
    snprintf(path, sizeof path, "%s", (const char *)sound);
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    FILE *f = fopen(path, "rb");
    int ok = f && fread(head, 1, 12, f) == 12 && is_wave(head);
    if (f)
        fclose(f);
    dev_log("PlaySound %s 0x%x%s", path, flags, ok ? "" : " (not a wave file)");
    return ok;
}
