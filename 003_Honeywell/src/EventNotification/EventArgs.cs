/*
 * Wraps a DeviceEventMsg, a DeviceEventArgs or a PDTEventData as EventArgs so each can travel
 * through a standard sender-plus-args event handler.
 */
using System;

namespace Honeywell.EventNotification
{
public class DeviceEventArgs : EventArgs
{
    public DeviceEventMsg DeviceResults;
    public DeviceEventArgs(DeviceEventMsg args)
    {
        DeviceResults = args;
    }
}

public class MsgQueueEventArgs : EventArgs
{
    public DeviceEventArgs MsgQueueResults;
    public MsgQueueEventArgs(DeviceEventArgs args)
    {
        MsgQueueResults = args;
    }
}

public class PDTEventArgs : EventArgs
{
    public PDTEventData PDTEventResults;
    public PDTEventArgs(PDTEventData args)
    {
        PDTEventResults = args;
    }
}
}
