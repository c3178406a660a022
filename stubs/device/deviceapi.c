/*
 * Stand-in for the handheld's deviceapi: the scanner LEDs (0 red, 1 blue, 2 green), logged.
 */
#include "devstate.h"

int devSetLEDState(unsigned char id, unsigned char state)
{
    static const char *names[] = { "red", "blue", "green" };
    if (id > 2)
        return 0;
    dev_log("LED %s %s", names[id], state ? "on" : "off");
    return 1;
}
