/*
 * Holds the TTL and don't-fragment choice for an echo request, and can rebuild both from the ttl
 * and flags of a reply.
 */
using System;

namespace ZenbeNia.Device.Net
{
    public class PingOptions
    {
        private bool dontFragment;
        private int ttl = 128;
        public int Ttl
        {
            get
            {
                return ttl;
            }
            set
            {
                ttl = value;
            }
        }
        public bool DontFragment
        {
            get
            {
                return dontFragment;
            }
            set
            {
                dontFragment = value;
            }
        }
        public PingOptions()
        {
        }

        internal PingOptions(IcmpEchoReply reply)
        {
            ttl = reply.ttl;
            // Any reply whose flags include the 0x2 bit counts, so flags 3 also gives true.
            dontFragment = (reply.flags & IPOptions.DontFragmentFlag) > 0;
        }

        /// <summary>
        /// Only this constructor rejects a zero or negative TTL; the Ttl setter and the
        /// parameterless constructor accept anything.
        /// </summary>
        public PingOptions(int ttl, bool dontFragment)
        {
            if (ttl <= 0)
            {
                throw new ArgumentOutOfRangeException("ttl");
            }
            this.ttl = ttl;
            this.dontFragment = dontFragment;

        }
    }
}
