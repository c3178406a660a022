/*
 * Stand-in for Windows CE's named events (coredll): CreateEvent(W), EventModify (pulse, reset,
 * set), WaitForSingleObject, WaitForMultipleObjects with timeouts, CloseHandle, GetLastError.
 * Events live in this process; a named event is shared by all who create it and ends with its
 * last handle. The device raises events through the state file "events", one a line, taken
 * while someone waits: "<name>" pulses it (wakes the next wait on it), "set <name>" and
 * "reset <name>" change its state (such an event is then held by the device and kept).
 * Setting or resetting a named event is logged. Names come as UTF-8 (default CharSet).
 */
#include "devstate.h"
#include <pthread.h>

#define MAX_EVENTS 128
#define EV_BASE 0x1000
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFF

__thread int ce_last_error;
int msgq_close(long h);

static struct event {
    int used, manual, state, pulse, refs, held;
    char name[128];
} events[MAX_EVENTS];
static pthread_mutex_t ev_lock = PTHREAD_MUTEX_INITIALIZER;

int GetLastError(void)
{
    return ce_last_error;
}

static struct event *ev_get(long h)
{
    long i = h - EV_BASE;
    return (i >= 0 && i < MAX_EVENTS && events[i].used) ? &events[i] : NULL;
}

/* Index of the named event, or a new one; -1 when the table is full. Lock held. */
static int ev_open(const char *name, int manual, int state, int *existed)
{
    int free_slot = -1;
    for (int i = 0; i < MAX_EVENTS; i++) {
        if (events[i].used && name && !strcmp(events[i].name, name)) {
            *existed = 1;
            return i;
        }
        if (!events[i].used && free_slot < 0)
            free_slot = i;
    }
    *existed = 0;
    if (free_slot >= 0) {
        struct event *e = &events[free_slot];
        memset(e, 0, sizeof *e);
        e->used = 1;
        e->manual = manual;
        e->state = state;
        snprintf(e->name, sizeof e->name, "%s", name ? name : "");
    }
    return free_slot;
}

/* Applies the device's lines from the state file "events". Lock held. */
static void ev_device(void)
{
    char buf[4096];
    /* An empty file may be one being written: left for the next look. */
    if (dev_read("events", buf, sizeof buf) <= 0 || dev_take("events", buf, sizeof buf) <= 0)
        return;
    for (char *line = strtok(buf, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        int op = 1, existed;
        if (!strncmp(line, "set ", 4)) { op = 3; line += 4; }
        else if (!strncmp(line, "reset ", 6)) { op = 2; line += 6; }
        int i = ev_open(line, 1, 0, &existed);
        if (i < 0)
            continue;
        events[i].held = 1;
        if (op == 1) events[i].pulse = 1;
        else events[i].state = op == 3;
    }
}

/* The state of a named event (the device's caps and num lock); 0 when it does not exist. */
int ev_is_set(const char *name)
{
    int set = 0;
    pthread_mutex_lock(&ev_lock);
    ev_device();
    for (int i = 0; i < MAX_EVENTS; i++)
        if (events[i].used && !strcmp(events[i].name, name))
            set = events[i].state;
    pthread_mutex_unlock(&ev_lock);
    return set;
}

long CreateEventW(void *attr, int manual, int initial, const char *name)
{
    int existed;
    pthread_mutex_lock(&ev_lock);
    int i = ev_open(name && *name ? name : NULL, manual, initial, &existed);
    if (i >= 0)
        events[i].refs++;
    pthread_mutex_unlock(&ev_lock);
    ce_last_error = i < 0 ? 8 /* ERROR_NOT_ENOUGH_MEMORY */ : existed ? 183 /* ERROR_ALREADY_EXISTS */ : 0;
    return i < 0 ? 0 : EV_BASE + i;
}

long CreateEvent(void *attr, int manual, int initial, const char *name)
{
    return CreateEventW(attr, manual, initial, name);
}

/* 1 pulse, 2 reset, 3 set (EVENT_PULSE, EVENT_RESET, EVENT_SET). */
int EventModify(long h, int op)
{
    pthread_mutex_lock(&ev_lock);
    struct event *e = ev_get(h);
    if (e) {
        if (op == 1) e->pulse = 1;
        else e->state = op == 3;
        if (*e->name)
            dev_log("%s %s", op == 1 ? "PulseEvent" : op == 2 ? "ResetEvent" : "SetEvent", e->name);
    }
    pthread_mutex_unlock(&ev_lock);
    ce_last_error = e ? 0 : 6; /* ERROR_INVALID_HANDLE */
    return e != NULL;
}

unsigned WaitForMultipleObjects(int count, const long *handles, int wait_all, unsigned timeout)
{
    struct timespec start, now;
    clock_gettime(CLOCK_MONOTONIC, &start);
    for (;;) {
        pthread_mutex_lock(&ev_lock);
        ev_device();
        int ready = 0, first = -1;
        for (int i = 0; i < count; i++) {
            struct event *e = ev_get(handles[i]);
            if (!e) {
                pthread_mutex_unlock(&ev_lock);
                ce_last_error = 6;
                return WAIT_FAILED;
            }
            if (e->state || e->pulse) {
                ready++;
                if (first < 0)
                    first = i;
            }
        }
        if (wait_all ? ready == count : ready > 0) {
            for (int i = 0; i < count; i++) {
                struct event *e = ev_get(handles[i]);
                if (wait_all || i == first) {
                    e->pulse = 0;
                    if (!e->manual)
                        e->state = 0;
                }
            }
            pthread_mutex_unlock(&ev_lock);
            return wait_all ? 0 : (unsigned)first;
        }
        pthread_mutex_unlock(&ev_lock);
        clock_gettime(CLOCK_MONOTONIC, &now);
        long elapsed = (now.tv_sec - start.tv_sec) * 1000 + (now.tv_nsec - start.tv_nsec) / 1000000;
        if (timeout != 0xFFFFFFFF && elapsed >= (long)timeout)
            return WAIT_TIMEOUT;
        usleep(10000);
    }
}

unsigned WaitForSingleObject(long h, int timeout)
{
    return WaitForMultipleObjects(1, &h, 0, (unsigned)timeout);
}

int CloseHandle(long h)
{
    if (msgq_close(h))
        return 1;
    pthread_mutex_lock(&ev_lock);
    struct event *e = ev_get(h);
    if (e && --e->refs <= 0 && !e->held)
        e->used = 0;
    pthread_mutex_unlock(&ev_lock);
    /* Files and processes of this stand-in hold nothing to free. */
    return 1;
}
