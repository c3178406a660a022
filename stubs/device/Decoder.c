/*
 * Stand-in for the handheld's Decoder.dll: a plain imager and decoder. It keeps its settings in
 * memory (decode options, lights, exposure, OCR, centring window, symbology configurations with
 * their length ranges and defaults) and logs what the code turns on or off.
 * Device facts come from state files: "engine_id" (an EngineID, default 8, IT5100),
 * "api_revision", "decoder_revision", "scandriver_revision", and "image" (raw 8-bit grey pixels of
 * the frame, else a blank grey frame). The next barcode in front of the imager is the state file
 * "barcode": its first line is the data, an optional second line three characters: code id,
 * AIM letter and modifier (default "jC0", Code 128). A decode takes it (once); with no barcode
 * there is no decode (RESULT_ERR_NODECODE after the timeout). An asynchronous decode is armed by
 * decAsyncDecode and runs, within what is left of its timeout, when its result is fetched: the
 * stand-in cannot post the completion message to the window it was handed.
 * Text buffers the code reads back are UTF-16 (CharSet.Unicode); strings it hands in are UTF-8.
 */
#include "devstate.h"
#include <time.h>

enum { OK = 0, BADREGION = 1, NODECODE = 5, NOIMAGE = 6, NOTCONNECTED = 8, PARAMETER = 9,
       UNSUPPORTED = 10, NOTRIGGER = 11, SMARTIMAGETOOLARGE = 13, WRONGRESULTSTRUCT = 15, CANCEL = 17 };
#define NUM_SYMS 50
#define SYM_ALL 100
#define MAX_MSG 4000

typedef struct { int size, mask, flags, min_len, max_len; } SymConfig;
typedef struct { int weight, mode, range, reverse, decode_limit, search_limit; } DecodeOptions;
typedef struct { int left, top, right, bottom; } Rect;
typedef struct { int aspect, x, y, width, height, resolution, format, reserved; } IntellImgDesc;

/* Length range of each symbology (0, 0: flags only) and its default flags and lengths. */
static const struct { int lo, hi, flags, min, max; } sym_def[NUM_SYMS] = {
    {1, 3750, 1, 1, 3750}, {2, 60, 1, 4, 60}, {1, 80, 0, 4, 80}, {0, 80, 1, 0, 80},       /* aztec codabar code11 code128 */
    {0, 48, 1, 0, 48}, {1, 81, 0, 1, 81}, {0, 80, 0, 0, 80}, {1, 2435, 0, 1, 2435},       /* code39 code49 code93 composite */
    {1, 3116, 1, 1, 3116}, {0, 0, 1}, {0, 0, 1}, {2, 80, 1, 4, 80}, {1, 150, 0, 1, 150},  /* datamatrix ean8 ean13 int25 maxicode */
    {1, 366, 0, 1, 366}, {0, 0, 0}, {1, 2750, 1, 1, 2750}, {0, 0, 0}, {1, 7089, 1, 1, 7089}, /* micropdf ocr pdf417 postnet qr */
    {4, 74, 0, 4, 74}, {0, 0, 1}, {0, 0, 1}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0},    /* rss upca upce0 upce1 isbt bpo canpost */
    {0, 0, 0}, {4, 48, 0, 4, 48}, {1, 2048, 0, 1, 2048}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0},  /* auspost iata25 codablock japost planet dutchpost */
    {4, 48, 0, 4, 48}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0}, {4, 48, 0, 4, 48}, {4, 80, 0, 4, 80}, /* msi tlcode39 trioptic code32 strt25 matrix25 */
    {4, 48, 0, 4, 48}, {4, 80, 0, 4, 80}, {4, 80, 0, 4, 80}, {1, 60, 0, 1, 60}, {1, 160, 0, 1, 160}, /* plessey chinapost koreapost telepen code16k */
    {2, 80, 0, 2, 80}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0}, {0, 0, 0}, {1, 80, 1, 1, 80},       /* posicode coupon usps4cb idtag label gs1_128 */
    {1, 7833, 0, 1, 7833}, {1, 2751, 0, 1, 2751},                                          /* hanxin gridmatrix */
};
static SymConfig sym_cur[NUM_SYMS];
static int sym_ready;
static DecodeOptions options = { 4, 0, 3, 0, 800, 400 };
static int lights_mode = 3, exposure_mode = 2, centering, ocr_mode, connected, last_time, scanning, cancelled;
static int exposure[17] = { 2, 125, 50, 15, 7874, 2048, 0, 0, 30, 0, 2, 3, 200, 5, 7874, 256, 30 };
static Rect centre_window = { 0, 0, 0, 0 };
static char ocr_text[4][129];
static unsigned char *last_image;

static void syms_init(void)
{
    if (sym_ready++)
        return;
    for (int i = 0; i < NUM_SYMS; i++)
        sym_cur[i] = (SymConfig){ 0, 7, sym_def[i].flags, sym_def[i].min, sym_def[i].max };
}

static int engine_id(void) { return dev_read_int("engine_id", 8); }
static int cols(void) { int id = engine_id(); return id >= 8 && id <= 11 ? 752 : 640; }
static int rows(void) { return 480; }

static int put_wide(unsigned short *out, const char *s)
{
    int n = 0;
    if (!out)
        return PARAMETER;
    for (; s[n] && n < 127; n++)
        out[n] = (unsigned char)s[n];
    out[n] = 0;
    return OK;
}

static int revision(unsigned short *out, const char *name)
{
    char buf[128] = "";
    dev_read(name, buf, sizeof buf);
    return put_wide(out, buf);
}

int decConnect(void) { connected = 1; dev_log("Decoder connect"); return OK; }
int decDisconnect(void) { connected = 0; dev_log("Decoder disconnect"); return OK; }
int decAimerOn(int on) { dev_log("Decoder aimer %s", on ? "on" : "off"); return OK; }
int decLightsOn(int on) { dev_log("Decoder lights %s", on ? "on" : "off"); return OK; }
int decEnable2DPQA(int on) { dev_log("Decoder 2D PQA %s", on ? "on" : "off"); return OK; }
int decGetAPIRevision(unsigned short *out) { return revision(out, "api_revision"); }
int decGetDecoderRevision(unsigned short *out) { return revision(out, "decoder_revision"); }
int decGetScanDriverRevision(unsigned short *out) { return revision(out, "scandriver_revision"); }
int decGetMaxMessageChars(short *n) { *n = MAX_MSG; return OK; }
int decGetLastDecodeTime(int *ms) { *ms = last_time; return OK; }
int decScanInProgress(void) { return scanning; }
int decCancelAsyncDecode(void) { cancelled = 1; dev_log("Decoder cancel"); return OK; }

int decGetEngineID(int *id) { *id = engine_id(); return OK; }

/* EngineType: 1 imager, 2 laser, 0 none. */
int decGetEngineType(int *type)
{
    int id = engine_id();
    *type = id == 0 ? 0 : (id == 2 || id == 3 || id == 14) ? 2 : 1;
    return OK;
}

typedef struct { int size, engineid, rows, cols, bitsperpixel, rotation, xoffset, yoffset, ydepth; } ImagerProperties;

int decGetImagerProperties(ImagerProperties *p)
{
    *p = (ImagerProperties){ sizeof *p, engine_id(), rows(), cols(), 8, 0, 0, 0, 8 };
    return OK;
}

int decGetErrorMessage(unsigned short *out, int result)
{
    static const char *text[] = { "Success", "Bad region", "Driver error", "Engine busy", "Out of memory",
        "No decode", "No image", "No response from engine", "Not connected", "Invalid parameter",
        "Unsupported", "No trigger", "Bad smart image", "Smart image too large",
        "Too much interpolation", "Wrong result structure", "Thread error", "Cancelled" };
    return put_wide(out, result == -1 ? "Initialize" : result >= 0 && result <= 17 ? text[result] : "Unknown error");
}

int decGetSetDecodeOptions(int set, short setup, DecodeOptions *o)
{
    static const DecodeOptions defaults = { 4, 0, 3, 0, 800, 400 };
    if (!set) {
        *o = setup == 0 ? defaults : options;
        return OK;
    }
    if (o->weight < 1 || o->weight > 7 || o->mode < 0 || o->mode > 2 || o->range < 1 || o->range > 6)
        return PARAMETER;
    options = *o;
    dev_log("Decoder options weight %d mode %d range %d reverse %d limits %d %d", o->weight, o->mode,
            o->range, o->reverse, o->decode_limit, o->search_limit);
    return OK;
}

int decGetSetLightsMode(int set, short setup, int *mode)
{
    if (!set) {
        *mode = setup == 0 ? 3 : lights_mode;
        return OK;
    }
    if (*mode < 0 || *mode > 3)
        return PARAMETER;
    lights_mode = *mode;
    dev_log("Decoder lights mode %d", lights_mode);
    return OK;
}

int decGetSetExposureMode(int set, int *mode)
{
    if (!set) {
        *mode = exposure_mode;
        return OK;
    }
    if (*mode < 0 || *mode > 2)
        return PARAMETER;
    exposure_mode = *mode;
    dev_log("Decoder exposure mode %d", exposure_mode);
    return OK;
}

/* pairs of (ExposureSettings, value); bytes is the array's size in bytes. */
int decGetSetExposureSettings(int set, int *pairs, int bytes)
{
    int n = bytes / 8;
    if (!pairs || n <= 0)
        return PARAMETER;
    for (int i = 0; i < n; i++)
        if (pairs[2 * i] < 0 || pairs[2 * i] > 16 || pairs[2 * i] == 6 || pairs[2 * i] == 7)
            return PARAMETER;
    for (int i = 0; i < n; i++) {
        if (set) {
            exposure[pairs[2 * i]] = pairs[2 * i + 1];
            dev_log("Decoder exposure setting %d = %d", pairs[2 * i], pairs[2 * i + 1]);
        } else {
            pairs[2 * i + 1] = exposure[pairs[2 * i]];
        }
    }
    return OK;
}

int decGetSetDecodeCenteringWindow(int set, short setup, int *enable, Rect *r)
{
    if (!r)
        return PARAMETER;
    if (!set) {
        *enable = setup == 0 ? 0 : centering;
        *r = setup == 0 || !centre_window.right ? (Rect){ 0, 0, cols() - 1, rows() - 1 } : centre_window;
        return OK;
    }
    if (r->left < 0 || r->top < 0 || r->left > r->right || r->top > r->bottom || r->right >= cols() || r->bottom >= rows())
        return PARAMETER;
    centering = *enable != 0;
    centre_window = *r;
    dev_log("Decoder centring window %s %d %d %d %d", centering ? "on" : "off", r->left, r->top, r->right, r->bottom);
    return OK;
}

int decSetupOCR(int mode, const char *tmpl, const char *g, const char *h, const char *check)
{
    const char *parts[4] = { tmpl, g, h, check };
    if (mode < 0 || mode > 4)
        return PARAMETER;
    if (mode == 4)
        return UNSUPPORTED;
    ocr_mode = mode;
    for (int i = 0; i < 4; i++)
        snprintf(ocr_text[i], sizeof ocr_text[i], "%s", parts[i] ? parts[i] : "");
    dev_log("Decoder OCR %d %s", mode, ocr_text[0]);
    return OK;
}

int decGetSetupOCR(short setup, int *mode, unsigned short *tmpl, unsigned short *g, unsigned short *h, unsigned short *check)
{
    unsigned short *out[4] = { tmpl, g, h, check };
    *mode = setup == 0 ? 0 : ocr_mode;
    for (int i = 0; i < 4; i++)
        put_wide(out[i], setup == 0 ? "" : ocr_text[i]);
    return OK;
}

static int sym_valid(int sym) { return (sym >= 0 && sym < NUM_SYMS) || sym == SYM_ALL; }

int decEnableDisableSymbology(int sym, int enable)
{
    syms_init();
    if (!sym_valid(sym))
        return PARAMETER;
    for (int i = 0; i < NUM_SYMS; i++)
        if (sym == SYM_ALL || sym == i)
            sym_cur[i].flags = enable ? (sym_cur[i].flags | 1) : (sym_cur[i].flags & ~1);
    dev_log("Decoder symbology %d %s", sym, enable ? "enabled" : "disabled");
    return OK;
}

int decSetSymbologyDefaults(int sym)
{
    syms_init();
    if (!sym_valid(sym))
        return PARAMETER;
    for (int i = 0; i < NUM_SYMS; i++)
        if (sym == SYM_ALL || sym == i)
            sym_cur[i] = (SymConfig){ 0, 7, sym_def[i].flags, sym_def[i].min, sym_def[i].max };
    dev_log("Decoder symbology %d defaults", sym);
    return OK;
}

int decReadSymbologyMinMaxRange(int sym, int *min, int *max)
{
    if (sym < 0 || sym >= NUM_SYMS)
        return PARAMETER;
    if (!sym_def[sym].hi)
        return UNSUPPORTED;
    *min = sym_def[sym].lo;
    *max = sym_def[sym].hi;
    return OK;
}

/* The struct's size tells flags only (12 bytes) from flags and lengths (20 bytes). */
int decReadSymbologyConfig(short setup, int sym, SymConfig *c)
{
    syms_init();
    if (sym < 0 || sym >= NUM_SYMS)
        return PARAMETER;
    if (c->size != (sym_def[sym].hi ? 20 : 12))
        return WRONGRESULTSTRUCT;
    SymConfig v = setup == 0 ? (SymConfig){ 0, 7, sym_def[sym].flags, sym_def[sym].min, sym_def[sym].max } : sym_cur[sym];
    c->mask = 7;
    c->flags = v.flags;
    if (c->size == 20) {
        c->min_len = v.min_len;
        c->max_len = v.max_len;
    }
    return OK;
}

int decWriteSymbologyConfig(int sym, SymConfig *c)
{
    syms_init();
    if (sym < 0 || sym >= NUM_SYMS)
        return PARAMETER;
    if (c->size != (sym_def[sym].hi ? 20 : 12))
        return WRONGRESULTSTRUCT;
    SymConfig v = sym_cur[sym];
    if (c->mask & 1) v.flags = c->flags;
    if (c->size == 20 && (c->mask & 2)) v.min_len = c->min_len;
    if (c->size == 20 && (c->mask & 4)) v.max_len = c->max_len;
    if (c->size == 20 && (v.min_len < sym_def[sym].lo || v.max_len > sym_def[sym].hi || v.min_len > v.max_len))
        return PARAMETER;
    sym_cur[sym] = v;
    dev_log("Decoder symbology %d flags 0x%x lengths %d %d", sym, v.flags, v.min_len, v.max_len);
    return OK;
}

static long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

/* A frame: the bytes of the state file "image", else blank grey. */
static void capture(void)
{
    char path[1024];
    int size = cols() * rows();
    free(last_image);
    last_image = malloc(size);
    memset(last_image, 0x80, size);
    dev_path("image", path, sizeof path);
    FILE *f = fopen(path, "rb");
    if (f) {
        fread(last_image, 1, size, f);
        fclose(f);
    }
}

/* Decodes while the trigger key is held (any time when key is 0), up to ms milliseconds. */
int decDecodeOnKey(int ms, unsigned char *msg, char *code_id, char *aim, char *modifier, int *length, int key)
{
    char buf[MAX_MSG + 8];
    long start = now_ms();
    scanning = 1;
    cancelled = 0;
    dev_log("Decoder scan");
    for (;;) {
        /* An empty file may be one being written: left for the next look. */
        int n = dev_read("barcode", buf, sizeof buf) > 0 ? dev_take("barcode", buf, sizeof buf) : -1;
        if (n > 0) {
            char *ids = strchr(buf, '\n');
            if (ids)
                *ids++ = 0;
            if (ids && ids[0] == '\r')
                ids++;
            n = strlen(buf);
            memcpy(msg, buf, n);
            *code_id = ids && ids[0] ? ids[0] : 'j';
            *aim = ids && ids[0] && ids[1] ? ids[1] : 'C';
            *modifier = ids && ids[0] && ids[1] && ids[2] ? ids[2] : '0';
            *length = n;
            capture();
            last_time = now_ms() - start;
            scanning = 0;
            dev_log("Decoder decoded %c%c%c %s", *code_id, *aim, *modifier, buf);
            return OK;
        }
        int result = cancelled ? CANCEL : key && !dev_key_down(key) ? NOTRIGGER : now_ms() - start >= ms ? NODECODE : -1;
        if (result >= 0) {
            capture();
            scanning = 0;
            *length = 0;
            return result;
        }
        usleep(20000);
    }
}

static int async_ms = -1;
static long async_start;

int decInitAsyncDecode(void *event) { dev_log("Decoder async init"); return OK; }

int decAsyncDecode(int ms, void *hwnd)
{
    async_ms = ms;
    async_start = now_ms();
    dev_log("Decoder async scan %d ms", ms);
    return OK;
}

/* The armed decode, within what is left of its timeout; with none armed, one look. */
int decGetAsyncDecodeResult(unsigned char *msg, char *code_id, char *aim, char *modifier, int *length)
{
    long left = async_ms < 0 ? 0 : async_ms - (now_ms() - async_start);
    async_ms = -1;
    return decDecodeOnKey(left > 0 ? (int)left : 0, msg, code_id, aim, modifier, length, 0);
}

int decGetLastImageSize(short *c, short *r, int *size)
{
    *c = cols();
    *r = rows();
    *size = cols() * rows();
    return OK;
}

int decGetLastImage(unsigned char *buf, int *size, void *attributes)
{
    if (!last_image)
        return NOIMAGE;
    memcpy(buf, last_image, cols() * rows());
    *size = cols() * rows();
    return OK;
}

/* The region of the last frame, sampled every resolution pixels; binary images are thresholded. */
int decGetIntellImage(IntellImgDesc *d, unsigned char *buf, int *bytes)
{
    if (!last_image)
        return NOIMAGE;
    if (!d || d->resolution <= 0 || d->width <= 0 || d->height <= 0)
        return BADREGION;
    int w = d->width * d->resolution / 4 * 4, h = d->height * d->resolution;
    if ((long)w * h > (long)cols() * rows())
        return SMARTIMAGETOOLARGE;
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            int sx = d->x + x, sy = d->y + y;
            unsigned char p = sx >= 0 && sy >= 0 && sx < cols() && sy < rows() ? last_image[sy * cols() + sx] : 0xFF;
            buf[y * w + x] = d->format == 0 ? (p < 0x80 ? 0 : 0xFF) : p;
        }
    *bytes = w * h;
    return OK;
}
