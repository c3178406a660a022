/*
 * Sends one ICMP echo to a host within a timeout and returns the reply as an IcmpEchoReply
 * (status 0 on success), handing on to the framework's Ping.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace ZenbeNia.Device.Net
{
    public class Ping
    {
        public Ping()
        {
        }

        public IcmpEchoReply Send(string hostOrIp, int timeout)
        {
            return Send(hostOrIp, timeout, null);
        }

        public IcmpEchoReply Send(string hostOrIp, int timeout, PingOptions options)
        {
            // IPOptions turns the caller's PingOptions into the ttl and flags used below, where
            // the DontFragmentFlag bit selects don't-fragment.
            IPOptions ipOptions = new IPOptions(options);
            using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
            {
                // Sends a 32-byte zero payload with the timeout in milliseconds. A timeout or
                // unreachable host comes back as a non-success Status, but a host name that can't
                // be resolved throws.
                PingReply reply = ping.Send(hostOrIp, timeout, new byte[32],
                    new System.Net.NetworkInformation.PingOptions(ipOptions.ttl, (ipOptions.flags & IPOptions.DontFragmentFlag) != 0));
                IcmpEchoReply echo = new IcmpEchoReply();
                // IPStatus.Success is 0, so status 0 means a reply came, and every other IPStatus
                // passes through as its number.
                echo.status = (uint)reply.Status;
                if (reply.Address != null)
                    echo.address = System.BitConverter.ToUInt32(reply.Address.GetAddressBytes(), 0);
                echo.roundTripTime = (uint)reply.RoundtripTime;
                if (reply.Buffer != null)
                    echo.dataSize = (ushort)reply.Buffer.Length;
                if (reply.Options != null)
                {
                    echo.ttl = (byte)reply.Options.Ttl;
                    // Only the don't-fragment bit is carried back into flags.
                    echo.flags = (byte)(reply.Options.DontFragment ? IPOptions.DontFragmentFlag : 0);
                }
                return echo;
            }
        }
    }
}
