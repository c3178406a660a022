/*
 * Pairs the queue options with one received power broadcast record.
 */
namespace Honeywell.EventNotification
{
public struct MsgQueueData
{
    public MSGQUEUEOPTIONS options;
    public POWER_BROADCAST pbt;
    public MsgQueueData(MSGQUEUEOPTIONS opt, POWER_BROADCAST pb)
    {
        options = opt;
        pbt = pb;
    }
}
}
