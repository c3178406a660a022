/*
 * Stand-in for Windows CE's system calls (coredll) that the Honeywell helpers make:
 * SystemParametersInfo(W) (platform type, OEM info, work area), KernelIoControl (the HAL's device
 * information codes, reboot), GetSystemPowerStatusEx2, GwesPowerOffSystem, SetCleanRebootFlag,
 * CreateFileW/DeviceIoControl on the COM ports (5 V on/off), CreateProcess.
 * Device facts come from state files: "platform", "oeminfo", "workarea" ("left top right bottom"),
 * "acline" (0/1), "battery" (percent), and one file a HAL code named below (KernelIoControl).
 * What the code tells the device (work area, reboot, suspend, serial power, programs) is logged.
 */
#include "devstate.h"
#include <spawn.h>

extern __thread int ce_last_error;
extern char **environ;

typedef struct { int left, top, right, bottom; } RECT;

/* The text s into pv: UTF-16 when wide, else UTF-8; at most size characters with the NUL. */
static void put_text(void *pv, int size, const char *s, int wide)
{
    int n = 0;
    for (; s[n] && n < size - 1; n++)
        if (wide) ((unsigned short *)pv)[n] = (unsigned char)s[n];
        else ((char *)pv)[n] = s[n];
    if (size <= 0) return;
    if (wide) ((unsigned short *)pv)[n] = 0;
    else ((char *)pv)[n] = 0;
}

static int spi(int action, int param, void *pv, int ini, int wide)
{
    static RECT work;
    static int work_read;
    char buf[256] = "";
    switch (action) {
    case 0x101: /* SPI_GETPLATFORMTYPE */
    case 0x102: /* SPI_GETOEMINFO */
        dev_read(action == 0x101 ? "platform" : "oeminfo", buf, sizeof buf);
        put_text(pv, param, buf, wide);
        return 1;
    case 0x30: /* SPI_GETWORKAREA */
    case 0x2F: /* SPI_SETWORKAREA */
        if (!work_read) {
            work = (RECT){ 0, 0, 240, 320 };
            if (dev_read("workarea", buf, sizeof buf) > 0)
                sscanf(buf, "%d %d %d %d", &work.left, &work.top, &work.right, &work.bottom);
            work_read = 1;
        }
        if (!pv) break;
        if (action == 0x30) {
            *(RECT *)pv = work;
        } else {
            work = *(RECT *)pv;
            dev_log("SetWorkArea %d %d %d %d", work.left, work.top, work.right, work.bottom);
        }
        return 1;
    }
    ce_last_error = 87; /* ERROR_INVALID_PARAMETER */
    return 0;
}

int SystemParametersInfoW(int action, int param, void *pv, int ini) { return spi(action, param, pv, ini, 1); }
int SystemParametersInfo(int action, int param, void *pv, int ini) { return spi(action, param, pv, ini, 0); }

static const struct { unsigned code; const char *name; int text; } hal[] = {
    { 2695376, "battery_serial_num", 0 }, { 16851564, "bootloader_ver_date", 1 },
    { 16851552, "bootloader_ver_major", 0 }, { 16851556, "bootloader_ver_minor", 0 },
    { 16851560, "bootloader_ver_suffix", 1 }, { 16851568, "bootloader_ver_time", 1 },
    { 16851156, "hardware_rev", 0 }, { 16852364, "kernel_ver_date", 1 },
    { 16852352, "kernel_ver_major", 0 }, { 16852356, "kernel_ver_minor", 0 },
    { 16852360, "kernel_ver_suffix", 1 }, { 16852368, "kernel_ver_time", 1 },
    { 729296, "keyboard_type", 0 }, { 729300, "keyboard_ver_major", 0 },
    { 729304, "keyboard_ver_minor", 0 }, { 729308, "keyboard_ver_suffix", 1 },
    { 16851976, "mfg_cpld_ver", 1 }, { 16851952, "mfg_date", 1 }, { 16851972, "mfg_model_num", 0 },
    { 16851960, "mfg_part_num", 1 }, { 16851996, "mfg_part_num_ex", 1 },
    { 16851956, "mfg_serial_num", 1 }, { 16851992, "mfg_serial_num_ex", 1 },
    { 16851160, "scanner_type", 0 }, { 16851968, "spec_partno", 1 }, { 16851964, "touchpanel_type", 0 },
};
static int clean_reboot;

/* The HAL's answers: text as UTF-16 into out (size in bytes), numbers as a 4-byte int. */
int KernelIoControl(unsigned code, void *in, int in_size, void *out, int out_size, int *returned)
{
    char buf[128] = "";
    if (code == 16842812) { /* HAL_REBOOT */
        dev_log("Reboot %s", clean_reboot ? "clean (cold)" : "warm");
        clean_reboot = 0;
        return 1;
    }
    for (unsigned i = 0; i < sizeof hal / sizeof *hal; i++) {
        if (hal[i].code != code)
            continue;
        dev_read(hal[i].name, buf, sizeof buf);
        if (hal[i].text) {
            if (!out || out_size < 2) break;
            put_text(out, out_size / 2, buf, 1);
            if (returned) *returned = (strlen(buf) + 1) * 2;
        } else {
            if (!out || out_size < 4) break;
            int v = atoi(buf);
            memcpy(out, &v, 4);
            if (returned) *returned = 4;
        }
        return 1;
    }
    ce_last_error = 87;
    return 0;
}

void SetCleanRebootFlag(void)
{
    clean_reboot = 1;
    dev_log("SetCleanRebootFlag");
}

void GwesPowerOffSystem(void)
{
    dev_log("GwesPowerOffSystem (suspend)");
}

typedef struct {
    unsigned char ACLineStatus, BatteryFlag, BatteryLifePercent, Reserved1;
    unsigned BatteryLifeTime, BatteryFullLifeTime;
    unsigned char Reserved2, BackupBatteryFlag, BackupBatteryLifePercent, Reserved3;
    unsigned BackupBatteryLifeTime, BackupBatteryFullLifeTime;
    unsigned short BatteryVoltage;
    unsigned BatteryCurrent, BatteryAverageCurrent, BatteryAverageInterval, BatterymAHourConsumed,
        BatteryTemperature, BackupBatteryVoltage;
    unsigned char BatteryChemistry;
} SYSTEM_POWER_STATUS_EX2;

unsigned GetSystemPowerStatusEx2(SYSTEM_POWER_STATUS_EX2 *st, unsigned size, int update)
{
    SYSTEM_POWER_STATUS_EX2 s;
    if (!st || size < 4) {
        ce_last_error = 87;
        return 0;
    }
    memset(&s, 0xFF, sizeof s); /* unknown */
    int ac = dev_read_int("acline", -1), pct = dev_read_int("battery", -1);
    s.ACLineStatus = ac < 0 ? 0xFF : ac != 0;
    s.BatteryLifePercent = pct < 0 ? 0xFF : pct;
    s.BatteryFlag = pct < 0 ? 0xFF : (pct > 66 ? 1 : pct < 5 ? 4 : pct < 33 ? 2 : 0) | (ac > 0 ? 8 : 0);
    if (size > sizeof s)
        size = sizeof s;
    memcpy(st, &s, size);
    return size;
}

/* Only the serial ports: "COM<n>:". Names come as UTF-8 (default CharSet). */
long CreateFileW(const char *name, unsigned access, unsigned share, void *sec, unsigned disp, unsigned flags, long tmpl)
{
    int port;
    if (name && sscanf(name, "COM%d:", &port) == 1) {
        dev_log("CreateFile %s", name);
        return 0x4000 + port;
    }
    ce_last_error = 2; /* ERROR_FILE_NOT_FOUND */
    return -1;
}

/* SERIAL_IOCTL_EXT_5V_ENABLE (17) and _DISABLE (18) on a COM port. */
int DeviceIoControl(long h, unsigned code, void *in, unsigned in_size, void *out, unsigned out_size, unsigned *returned, void *ovl)
{
    if (h > 0x4000 && h < 0x4100 && (code == 17 || code == 18)) {
        dev_log("COM%ld: 5V %s", h - 0x4000, code == 17 ? "on" : "off");
        if (returned) *returned = 0;
        return 1;
    }
    ce_last_error = 87;
    return 0;
}

typedef struct { long hProcess, hThread; int dwProcessId, dwThreadId; } PROCESS_INFORMATION;

/* Starts the program image (a path on this machine) with the command line as one argument. */
int CreateProcess(const char *image, const char *cmd, void *pa, void *ta, int inherit, int flags,
                  void *env, void *dir, void *si, PROCESS_INFORMATION *pi)
{
    pid_t pid;
    char *argv[] = { (char *)image, (char *)cmd, NULL };
    if (!cmd || !*cmd)
        argv[1] = NULL;
    if (!image || access(image, X_OK) != 0 || posix_spawn(&pid, image, NULL, NULL, argv, environ) != 0) {
        dev_log("CreateProcess %s failed", image ? image : "(null)");
        ce_last_error = 2;
        return 0;
    }
    dev_log("CreateProcess %s %s", image, cmd ? cmd : "");
    if (pi) {
        pi->hProcess = 0x5000;
        pi->hThread = 0x5001;
        pi->dwProcessId = pid;
        pi->dwThreadId = pid;
    }
    return 1;
}
