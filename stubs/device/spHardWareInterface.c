/*
 * Stand-in for spHardWareInterface.dll, the handheld's hardware library (system, scanner, GPRS
 * link, Wi-Fi loader), as ZenbeNia.Device's PosModule imports it. Inputs are state files:
 * platform (1: a supported handheld, the default), serial, imsi, barcode (the next scan, used
 * once), signal (GPRS signal 0-32, 99 unknown), connection (2: a link already up), wifi_loaded,
 * im (input method), bth_com (Bluetooth printer port). What the code tells it is logged.
 * Mono marshals bool as a 4-byte int and byte[] as a pinned pointer.
 */
#include "devstate.h"

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

/* Copies the state file <name> into buf (at most size - 1 bytes, zero-ended); its length or -1. */
static int copy_state(const char *name, unsigned char *buf, int size, int take)
{
    char value[4096];
    int n = take ? dev_take(name, value, sizeof value) : dev_read(name, value, sizeof value);
    if (n < 0 || size <= 0)
        return -1;
    if (n > size - 1)
        n = size - 1;
    memcpy(buf, value, n);
    buf[n] = 0;
    return n;
}

/* System */
int IsSolviraNK(void) { return dev_read_int("platform", 1) == 1; }
int SpHardWareInit(void) { dev_log("SpHardWareInit"); return 1; }
void SpHardWareDeInit(void) { dev_log("SpHardWareDeInit"); }

int SpSetTime(const SYSTEMTIME *st)
{
    char value[64];
    snprintf(value, sizeof value, "%04u-%02u-%02u %02u:%02u:%02u.%03u", st->wYear, st->wMonth, st->wDay,
             st->wHour, st->wMinute, st->wSecond, st->wMilliseconds);
    dev_write("time", value);
    dev_log("SpSetTime %s", value);
    return 1;
}

int SpGetSerialNumber(unsigned char *sernum, int *len)
{
    int n = copy_state("serial", sernum, *len, 0);
    if (n < 0)
        return 0;
    *len = n;
    return 1;
}

/* The caller's buffer has no stated size: an IMSI is at most 15 digits. */
int SpReadSIMCARDIMSI(unsigned char *id) { return copy_state("imsi", id, 16, 0) > 0; }

int SpAutoSleepEN(void) { dev_log("SpAutoSleepEN"); return 1; }
int SpAutoSleepDI(void) { dev_log("SpAutoSleepDI"); return 1; }
int SpSleep(void) { dev_log("SpSleep"); return 1; }
int SpOpenLCD(void) { dev_write("lcd", "1"); dev_log("SpOpenLCD"); return 1; }
int SpCloseLCD(void) { dev_write("lcd", "0"); dev_log("SpCloseLCD"); return 1; }
int SpPowerOffSystem(void) { dev_log("SpPowerOffSystem"); return 1; }

int SpSetLCDBackLight(int brightness)
{
    if (brightness < 1 || brightness > 3)
        return 0;
    dev_log("SpSetLCDBackLight %d", brightness);
    return 1;
}

int SpReadVersion(void) { return dev_read_int("core_version", 1); }
void SpGetSysVersion(int *version) { *version = dev_read_int("sys_version", 0); }
void SpCallControlPanel(int num) { dev_log("SpCallControlPanel %d", num); }

int SpGetCurrentIM(int *im)
{
    *im = dev_read_int("im", 1);
    return 1;
}

int SpSetCurrentIM(int code)
{
    char value[16];
    if (code < 1 || code > 3)
        return 0;
    snprintf(value, sizeof value, "%d", code);
    dev_write("im", value);
    dev_log("SpSetCurrentIM %d", code);
    return 1;
}

void SpSingleVibrate(void) { dev_log("SpSingleVibrate"); }
void SpBeeper(int mode) { dev_log("SpBeeper %d", mode); }

/* Scanner */
int SpScanPwrOn(void) { dev_log("SpScanPwrOn"); return 1; }
int SpScanPwrOff(void) { dev_log("SpScanPwrOff"); return 1; }
void SpScanReminder(int mode) { dev_log("SpScanReminder %d", mode); }
int SpReSetScan(void) { dev_log("SpReSetScan"); return 1; }
int SpScanToPC(void) { dev_log("SpScanToPC"); return 1; }
void SpSetTrigger(int mode) { dev_log("SpSetTrigger %d", mode); }

/* Codes 1-25 are the scanner's symbologies. */
int SpSetScanCode(int code, int state, int exten)
{
    if (code < 1 || code > 25)
        return 0;
    dev_log("SpSetScanCode %d %d %d", code, state ? 1 : 0, exten);
    return 1;
}

/* The next barcode into the caller's buffer; its length, 0 when nothing was there to scan. */
int SpStartScan(unsigned char *bar, unsigned int len)
{
    int n = copy_state("barcode", bar, (int)len, 1);
    dev_log("SpStartScan %s", n > 0 ? (char *)bar : "(nothing)");
    return n > 0 ? n : 0;
}

/* GPRS link */
int SpReadSignal(void) { return dev_read_int("signal", 99); }
int SpQueryConnections(void) { return dev_read_int("connection", 0); }

/* Connects when there is a signal (1-32): 1, with the signal written to *signal; else 0. */
int SpGPRSConnect(int *signal)
{
    int s = dev_read_int("signal", 99);
    int ok = s >= 1 && s <= 32;
    *signal = ok ? s : 0;
    dev_write("gprs", ok ? "1" : "0");
    dev_log("SpGPRSConnect %d", ok);
    return ok;
}

void SpGPRSDisConnect(void) { dev_write("gprs", "0"); dev_log("SpGPRSDisConnect"); }

/* Wi-Fi: the loader switches the card on when it is off and off when it is on. */
int spIsWIFILoaded(void) { return dev_read_int("wifi_loaded", 0); }

int SpWifiAutoLoader(void)
{
    int loaded = !dev_read_int("wifi_loaded", 0);
    dev_write("wifi_loaded", loaded ? "1" : "0");
    dev_log("SpWifiAutoLoader %d", loaded);
    return 1;
}

/* Printer */
int SpGetBthCom(void) { return dev_read_int("bth_com", 0); }
