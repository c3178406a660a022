/*
 * Stand-in for the power calls of Windows CE's coredll: the power manager's requests are logged.
 */
#include "devstate.h"

int PowerPolicyNotify(int message, int data)
{
    dev_log("PowerPolicyNotify %d %d", message, data);
    return 1;
}

/* Default CharSet: Mono hands the state name over as UTF-8. */
int SetSystemPowerState(const char *state, int flags, int options)
{
    dev_log("SetSystemPowerState %s 0x%x 0x%x", state ? state : "(null)", flags, options);
    return 0;
}
