/*
 * Stand-in for WifiModule.dll, the handheld's Wi-Fi card library, as ZenbeNia.Device's PosModule
 * imports it. Inputs are state files: rssi (dBm of the first card, e.g. -65), wifi_card (its
 * name), wifi_loaded (1 when the card is on). Clearing the access point is logged.
 */
#include "devstate.h"

int GetFirstWirelessRssi(void) { return dev_read_int("wifi_loaded", 0) ? dev_read_int("rssi", 0) : 0; }

/* The card's name into the caller's buffer (901 bytes in WifiUtility); 0 when there is no card. */
int GetFirstWirelessCard(char *card)
{
    char name[256];
    if (!dev_read_int("wifi_loaded", 0) || dev_read("wifi_card", name, sizeof name) <= 0)
        return 0;
    strcpy(card, name);
    return 1;
}

int ClearFirstAPInfo(void)
{
    char name[256];
    if (!dev_read_int("wifi_loaded", 0) || dev_read("wifi_card", name, sizeof name) <= 0)
        return 0;
    dev_log("ClearFirstAPInfo %s", name);
    return 1;
}
