/*
 * Stand-in for zp_sdk.dll, the portable label printer's SDK, as ZenbeNia.Device's ZKPrinter
 * imports it. A plain printer: a port opened, one page in memory that the draw calls fill, and a
 * print that needs the port, a page, paper and a closed cover. Inputs are state files: paper
 * (0: out of paper; 1 by default) and cover (1: opened). Every call is logged with its arguments.
 * Strings come as UTF-8, bool as a 4-byte int.
 */
#include "devstate.h"

static int port_open, page_open, page_items;

static int no_paper(void) { return dev_read_int("paper", 1) == 0; }
static int cover_opened(void) { return dev_read_int("cover", 0) == 1; }
static const char *s(const char *text) { return text ? text : "(null)"; }

int zp_open(int port, unsigned long long baudrate)
{
    port_open = 1;
    dev_log("zp_open %d %llu", port, baudrate);
    return 1;
}

void zp_close(void)
{
    port_open = page_open = page_items = 0;
    dev_log("zp_close");
}

int zp_check_no_paper(void) { return no_paper(); }
int zp_check_cover_opened(void) { return cover_opened(); }

/* Feeds to a mark: found when the port is open and there is paper. */
static int feed(const char *to, int max_feed_mm)
{
    int found = port_open && !no_paper() && !cover_opened();
    dev_log("zp_goto_mark_%s %d -> %d", to, max_feed_mm, found);
    return found;
}
int zp_goto_mark_left(int mm) { return feed("left", mm); }
int zp_goto_mark_right(int mm) { return feed("right", mm); }
int zp_goto_mark_label(int mm) { return feed("label", mm); }
int zp_goto_mark_any(int mm) { return feed("any", mm); }
int zp_goto_mark_lable_begin(int mm) { return feed("lable_begin", mm); }
int zp_goto_mark_lable_end(int mm) { return feed("lable_end", mm); }

int zp_page_create(double width_mm, double height_mm, int rotate)
{
    if (width_mm <= 0 || height_mm <= 0)
        return 0;
    page_open = 1;
    page_items = 0;
    dev_log("zp_page_create %g %g %d", width_mm, height_mm, rotate ? 1 : 0);
    return 1;
}

int zp_page_print(void)
{
    int ok = port_open && page_open && !no_paper() && !cover_opened();
    dev_log("zp_page_print %d items -> %d", page_items, ok);
    return ok;
}

void zp_page_free(void) { page_open = page_items = 0; dev_log("zp_page_free"); }
void zp_page_clear(void) { page_items = 0; dev_log("zp_page_clear"); }
void zp_page_set_pen(int width) { dev_log("zp_page_set_pen %d", width); }

void zp_page_set_font(const char *font, double height, int angle, int bold, int italic, int underline)
{
    dev_log("zp_page_set_font %s %g %d %d %d %d", s(font), height, angle, bold ? 1 : 0, italic ? 1 : 0, underline ? 1 : 0);
}

void zp_draw_text(double x, double y, const char *text)
{
    page_items++;
    dev_log("zp_draw_text %g %g %s", x, y, s(text));
}

void zp_draw_text_ex(float x, float y, const char *text, const char *font, float height, int angle,
                     int bold, int italic, int underline)
{
    page_items++;
    dev_log("zp_draw_text_ex %g %g %s %s %g %d %d %d %d", x, y, s(text), s(font), height, angle,
            bold ? 1 : 0, italic ? 1 : 0, underline ? 1 : 0);
}

void zp_draw_line(double x0, double y0, double x1, double y1, int width)
{
    page_items++;
    dev_log("zp_draw_line %g %g %g %g %d", x0, y0, x1, y1, width);
}

void zp_draw_rect(double left, double top, double right, double bottom, int width)
{
    page_items++;
    dev_log("zp_draw_rect %g %g %g %g %d", left, top, right, bottom, width);
}

/* The bitmap must exist. */
void zp_draw_bitmap(const char *file, double left, double top, double right, double bottom)
{
    int found = file && access(file, R_OK) == 0;
    page_items += found;
    dev_log("zp_draw_bitmap %s %g %g %g %g%s", s(file), left, top, right, bottom, found ? "" : " (not found)");
}

/* Types 0 (Code 128), 1 (Code 39), 2 (Code 93). */
int zp_draw_barcode(double x, double y, const char *data, int type, double height, int line_width, int rotate)
{
    if (!data || !*data || type < 0 || type > 2)
        return 0;
    page_items++;
    dev_log("zp_draw_barcode %g %g %s %d %g %d %d", x, y, data, type, height, line_width, rotate);
    return 1;
}
