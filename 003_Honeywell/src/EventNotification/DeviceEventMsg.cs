/*
 * Bundles an event's type, its text and the message-queue data for one device event.
 */
namespace Honeywell.EventNotification
{
public struct DeviceEventMsg
{
    public PDTEventType type;
    public string message;
    public MsgQueueData queueData;
    public DeviceEventMsg(PDTEventType t, string s, MsgQueueData data)
    {
        this.type = t;
        this.message = s;
        this.queueData = data;
    }
}
}
