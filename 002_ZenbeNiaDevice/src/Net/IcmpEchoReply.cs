/*
 * Carries one echo reply as public fields in the order of the Win32 ICMP echo reply record;
 * PingOptions reads its ttl and flags back into options.
 */
using System;

namespace ZenbeNia.Device.Net
{
    public class IcmpEchoReply
    {

        public uint address = 0;

        public uint status = 0;

        public uint roundTripTime = 0;

        public ushort dataSize = 0;

        public ushort reserved = 0;

        public IntPtr data = IntPtr.Zero;

        public byte ttl = 0;

        public byte tos = 0;

        public byte flags = 0;

        public byte optionsSize = 0;

        public IntPtr optionsData = IntPtr.Zero;
    }
}
