namespace Honeywell.EventNotification
{
/// <summary>
/// PDTEventList is a simple map of boolean values for each system event except the
/// PowerBroadcast event. This sturcture should remain needing no privates or
/// get/set methods so that we can tell C++ what is checked in the computer but
/// more importantly be able to start/stop event monitors based on user interaction.
/// </summary>
public class PDTEventList
{
    public bool systemEventNUMLOCK;
    public bool systemEventACPOWER;
    public bool systemEventBACKLIGHT;
    public bool systemEventBATTERY;
    public bool systemEventCAPSLOCK;
    public bool systemEventPowerKey;	
    public bool systemEventPowerBroadcast;
    public PDTEventList(bool state)
    {
        systemEventNUMLOCK = state;
        systemEventACPOWER = state;
        systemEventBACKLIGHT = state;
        systemEventBATTERY = state;
        systemEventCAPSLOCK = state;
        systemEventPowerKey = state;
        systemEventPowerBroadcast = state;
    }
}
}
