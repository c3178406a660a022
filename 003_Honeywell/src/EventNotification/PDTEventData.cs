/*
 * Carries one event's type and text, as raised by EventThread.
 */
namespace Honeywell.EventNotification
{
public struct PDTEventData
{
    public PDTEventType type;
    public string message;
    public PDTEventData(PDTEventType t, string msg)
    {
        type = t;
        message = msg;
    }
}
}
