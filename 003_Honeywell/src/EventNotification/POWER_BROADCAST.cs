using System;

namespace Honeywell.EventNotification
{
    #region Structs

    public class POWER_BROADCAST
    {
        public PowerBroadcastFlags Flags;
        public Int32 Length = 0;
        public PowerBroadcastTypes Message;
        public Char SystemPowerState;
    }
    
    #endregion
}
