/*
 * Sequential-layout class holding a power broadcast's message type, flags, length and a
 * power-state character.
 */
using System;
using System.Runtime.InteropServices;

namespace Honeywell.EventNotification
{
    #region Structs

    [StructLayout(LayoutKind.Sequential)]
    public class POWER_BROADCAST
    {
        public PowerBroadcastTypes Message;
        public PowerBroadcastFlags Flags;
        public Int32 Length = 0;
        public Char SystemPowerState;
    }
    
    #endregion
}
