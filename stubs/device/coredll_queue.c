/*
 * Stand-in for Windows CE's point-to-point message queues and power notifications (coredll):
 * CreateMsgQueue, ReadMsgQueue (with its timeout; ERROR_TIMEOUT through GetLastError),
 * RequestPowerNotifications, StopPowerNotifications, CloseMsgQueue, LocalAlloc, LocalFree.
 * The power manager's broadcasts come from the state file "power", one a line, taken while a
 * queue is read: "TRANSITION <state>" (on, off, suspend, idle, boot, critical, reset), "RESUME",
 * "POWERSTATUSCHANGE", "POWERINFOCHANGE"; each is posted as a POWER_BROADCAST (Message, Flags,
 * Length, SystemPowerState) to the queues that asked for its type. A line holding only a number N
 * posts a broken message of N zero bytes.
 */
#include "devstate.h"
#include <pthread.h>

#define MAX_QUEUES 16
#define MAX_MSGS 16
#define Q_BASE 0x2000
#define N_BASE 0x3000

extern __thread int ce_last_error;

typedef struct { int dwSize, dwFlags, dwMaxMessages, cbMaxMessage, bReadAccess; } MSGQUEUEOPTIONS;

static struct msgq {
    int used, max_msgs, max_size, count, notify;
    unsigned power_flags;
    unsigned char *msgs[MAX_MSGS];
    int lens[MAX_MSGS];
} queues[MAX_QUEUES];
static pthread_mutex_t q_lock = PTHREAD_MUTEX_INITIALIZER;

static struct msgq *q_get(long h, long base)
{
    long i = h - base;
    return (i >= 0 && i < MAX_QUEUES && queues[i].used) ? &queues[i] : NULL;
}

static void q_post(struct msgq *q, const unsigned char *data, int len)
{
    if (q->count >= q->max_msgs || len > q->max_size)
        return;
    q->msgs[q->count] = malloc(len ? len : 1);
    memcpy(q->msgs[q->count], data, len);
    q->lens[q->count++] = len;
}

/* Posts the state file's power broadcasts to the queues that asked for them. Lock held. */
static void power_device(void)
{
    static const struct { const char *name; unsigned flag; } states[] = {
        { "on", 0x10000 }, { "off", 0x20000 }, { "critical", 0x40000 }, { "boot", 0x80000 },
        { "idle", 0x100000 }, { "suspend", 0x200000 }, { "reset", 0x800000 } };
    char buf[2048];
    /* An empty file may be one being written: left for the next look. */
    if (dev_read("power", buf, sizeof buf) <= 0 || dev_take("power", buf, sizeof buf) <= 0)
        return;
    for (char *line = strtok(buf, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        unsigned char msg[256] = { 0 };
        unsigned message = 0, flags = 0, length = 0;
        int len = 16; /* sizeof(POWER_BROADCAST) */
        char state[64] = "";
        sscanf(line, "%*s %63s", state);
        if (!strncmp(line, "TRANSITION", 10)) {
            message = 1;
            for (unsigned i = 0; i < sizeof states / sizeof *states; i++)
                if (!strcmp(state, states[i].name))
                    flags = states[i].flag;
            length = (strlen(state) + 1) * 2;
            for (int i = 0; state[i]; i++)
                msg[12 + 2 * i] = state[i];
            if (12 + (int)length > len)
                len = 12 + length;
        } else if (!strcmp(line, "RESUME")) message = 2;
        else if (!strcmp(line, "POWERSTATUSCHANGE")) message = 4;
        else if (!strcmp(line, "POWERINFOCHANGE")) message = 8;
        else if (atoi(line) > 0) len = atoi(line) < 256 ? atoi(line) : 255;
        else continue;
        memcpy(msg, &message, 4);
        memcpy(msg + 4, &flags, 4);
        memcpy(msg + 8, &length, 4);
        for (int i = 0; i < MAX_QUEUES; i++)
            if (queues[i].used && queues[i].notify && (!message || (queues[i].power_flags & message)))
                q_post(&queues[i], msg, len);
    }
}

long CreateMsgQueue(const char *name, MSGQUEUEOPTIONS *opt)
{
    if (!opt || opt->dwSize < (int)sizeof *opt || opt->cbMaxMessage <= 0) {
        ce_last_error = 87; /* ERROR_INVALID_PARAMETER */
        return 0;
    }
    pthread_mutex_lock(&q_lock);
    int i = 0;
    while (i < MAX_QUEUES && queues[i].used)
        i++;
    if (i < MAX_QUEUES) {
        memset(&queues[i], 0, sizeof queues[i]);
        queues[i].used = 1;
        queues[i].max_msgs = opt->dwMaxMessages > 0 && opt->dwMaxMessages < MAX_MSGS ? opt->dwMaxMessages : MAX_MSGS;
        queues[i].max_size = opt->cbMaxMessage;
    }
    pthread_mutex_unlock(&q_lock);
    ce_last_error = i < MAX_QUEUES ? 0 : 8;
    return i < MAX_QUEUES ? Q_BASE + i : 0;
}

int ReadMsgQueue(long h, unsigned char *buf, unsigned size, unsigned *read, unsigned timeout, unsigned *flags)
{
    for (unsigned waited = 0;; waited += 10) {
        pthread_mutex_lock(&q_lock);
        struct msgq *q = q_get(h, Q_BASE);
        if (!q) {
            pthread_mutex_unlock(&q_lock);
            ce_last_error = 6; /* ERROR_INVALID_HANDLE */
            return 0;
        }
        power_device();
        if (q->count > 0) {
            int len = q->lens[0];
            if ((unsigned)len > size) {
                pthread_mutex_unlock(&q_lock);
                ce_last_error = 122; /* ERROR_INSUFFICIENT_BUFFER */
                return 0;
            }
            memcpy(buf, q->msgs[0], len);
            free(q->msgs[0]);
            memmove(q->msgs, q->msgs + 1, (q->count - 1) * sizeof *q->msgs);
            memmove(q->lens, q->lens + 1, (q->count - 1) * sizeof *q->lens);
            q->count--;
            pthread_mutex_unlock(&q_lock);
            *read = len;
            if (flags)
                *flags = 0;
            ce_last_error = 0;
            return 1;
        }
        pthread_mutex_unlock(&q_lock);
        if (timeout != 0xFFFFFFFF && waited >= timeout) {
            ce_last_error = 1460; /* ERROR_TIMEOUT */
            return 0;
        }
        usleep(10000);
    }
}

long RequestPowerNotifications(long h, unsigned flags)
{
    pthread_mutex_lock(&q_lock);
    struct msgq *q = q_get(h, Q_BASE);
    if (q) {
        q->notify = 1;
        q->power_flags = flags;
    }
    pthread_mutex_unlock(&q_lock);
    ce_last_error = q ? 0 : 87;
    return q ? N_BASE + (h - Q_BASE) : 0;
}

int StopPowerNotifications(long h)
{
    pthread_mutex_lock(&q_lock);
    struct msgq *q = q_get(h, N_BASE);
    if (q)
        q->notify = 0;
    pthread_mutex_unlock(&q_lock);
    ce_last_error = q ? 0 : 6;
    return q != NULL;
}

/* Closes a queue handle; 0 when h is no queue (CloseHandle then tries its other kinds). */
int msgq_close(long h)
{
    pthread_mutex_lock(&q_lock);
    struct msgq *q = q_get(h, Q_BASE);
    if (q) {
        for (int i = 0; i < q->count; i++)
            free(q->msgs[i]);
        q->used = 0;
    }
    pthread_mutex_unlock(&q_lock);
    return q != NULL;
}

int CloseMsgQueue(long h)
{
    int ok = msgq_close(h);
    ce_last_error = ok ? 0 : 6;
    return ok;
}

void *LocalAlloc(unsigned flags, int size)
{
    return (flags & 0x40) ? calloc(1, size) : malloc(size); /* LMEM_ZEROINIT */
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}
