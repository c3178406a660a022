/*
 * Builds the IP header options for an echo request from a PingOptions value, using fixed defaults
 * when none is given.
 */
using System;

namespace ZenbeNia.Device.Net
{
    internal struct IPOptions
    {

        /// <summary>
        /// The bit set in flags when fragmenting is forbidden; PingOptions tests the same 0x2 bit
        /// when reading a reply.
        /// </summary>
        internal const int DontFragmentFlag = 2;
        // IP Header Options
        internal const int IPOptionsSize = 8;
        internal byte ttl;               // Time to Live
        internal byte tos;               // Type of Service
        internal byte flags;             // IP header flags
        internal byte optionsSize;       // Size in bytes of options data
        internal IntPtr optionsData;     // Pointer to options data

        /// <summary>
        /// A null argument keeps TTL 128 and no flags; otherwise the TTL is cast to a byte without
        /// checking, so 300 becomes 44.
        /// </summary>
        internal IPOptions(PingOptions options)
        {
            ttl = 128;
            tos = 0;
            optionsSize = 0;
            flags = 0;
            optionsData = IntPtr.Zero;
            if (options != null)
            {
                ttl = (byte)options.Ttl;
                if (options.DontFragment)
                {
                    flags = DontFragmentFlag;
                }
            }
        }
    }

}
