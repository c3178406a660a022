/*
 * Checks the network side of the device SDK against the device state folder: each test writes
 * named state files through DeviceState, calls NetworkUtility, WifiUtility or Ping, and compares
 * the results, the raised events and the exact device log. The GPRS and Wi-Fi tests subscribe two
 * handlers to the Instance() event and wait on TaskCompletionSources, because the level arrives
 * later rather than as the call's result. Tests that read the log call DeviceState.Reset first, so
 * earlier calls don't show up in it.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using ZenbeNia.Device.Net;

namespace AldeNix.Tests
{
    /// <summary>
    /// The device SDK's network side on the device stand-in: GPRS signal and link, Wi-Fi, ping.
    /// </summary>
    public class DeviceNetTests
    {
        /// <summary>
        /// Runs before the first test of this class, so IsOnline() with no argument pings only the
        /// loopback host named here.
        /// </summary>
        static DeviceNetTests()
        {
            // The online checks ping this machine only.
            Environment.SetEnvironmentVariable("DEVICE_PING_HOSTS", "127.0.0.1");
        }

        [Fact]
        public void NetworkUtility_ConnectsAndItsTimerReportsTheSignal()
        {
            DeviceState.Reset();
            DeviceState.Set("connection", "0");
            DeviceState.Set("signal", "25");
            var level = new TaskCompletionSource<SemaphoreType>();
            var other = new TaskCompletionSource<SemaphoreType>();
            // Two handlers show that the change reaches every subscriber, not just the first;
            // TrySetResult keeps later level reports from throwing once a source is already
            // completed.
            NetworkSemaphoreHandler handler = s => level.TrySetResult(s), second = s => other.TrySetResult(s);
            NetworkUtility.Instance().OnSemaphoreChanged += handler;
            NetworkUtility.Instance().OnSemaphoreChanged += second;
            try
            {
                int signal = 0;
                // The signal 25 comes back through ref and, by the boundaries test, falls in the
                // xHigh band.
                Assert.True(NetworkUtility.ConnectGprsNet(ref signal));
                Assert.Equal(25, signal);
                // The level is reported after the connect returns, so the test blocks up to five
                // seconds per handler instead of reading it at once.
                Assert.True(level.Task.Wait(5000) && other.Task.Wait(5000), "no OnSemaphoreChanged to each handler");
                Assert.Equal(SemaphoreType.xHigh, level.Task.Result);
                Assert.True(NetworkUtility.IsConnected);
                Assert.True(NetworkUtility.CheckCurrentConneting());
                NetworkUtility.DisConnectNet();
                Assert.False(NetworkUtility.IsConnected);

                // A failed connect leaves the link down.
                DeviceState.Set("signal", "99");
                // Signal 99 maps to NoConnect, so the connect returns false and, as the log shows,
                // sends SpGPRSConnect 0 instead of 1.
                Assert.False(NetworkUtility.ConnectGprsNet(ref signal));
                Assert.False(NetworkUtility.IsConnected);
                Assert.False(NetworkUtility.ConnectNet());
                Assert.False(NetworkUtility.IsConnected);
                NetworkUtility.DisConnectNet();
                // Both failed connects, ConnectGprsNet and then ConnectNet, log SpGPRSConnect 0,
                // and each DisConnectNet adds its own SpGPRSDisConnect.
                Assert.Equal("SpGPRSConnect 1\nSpGPRSDisConnect\nSpGPRSConnect 0\nSpGPRSConnect 0\nSpGPRSDisConnect\n", DeviceState.Log);
            }
            finally
            {
                // Removed in finally so that a failing assertion doesn't leave these handlers on
                // the instance for later tests.
                NetworkUtility.Instance().OnSemaphoreChanged -= handler;
                NetworkUtility.Instance().OnSemaphoreChanged -= second;
            }
        }

        /// <summary>
        /// 20 and 28 both give xHigh, so the top band includes 20; 0 and 99 both give NoConnect, so
        /// no signal is reported at both ends of the range.
        /// </summary>
        [Theory]
        [InlineData(99, SemaphoreType.NoConnect)]
        [InlineData(28, SemaphoreType.xHigh)]
        [InlineData(20, SemaphoreType.xHigh)]
        [InlineData(15, SemaphoreType.Normal)]
        [InlineData(8, SemaphoreType.Low)]
        [InlineData(1, SemaphoreType.xLow)]
        [InlineData(0, SemaphoreType.NoConnect)]
        public void NetworkUtility_GetSemaphore_Boundaries(int signal, SemaphoreType expected)
        {
            Assert.Equal(expected, NetworkUtility.GetSemaphore(signal));
        }

        [Fact]
        public void NetworkUtility_OfflinePaths()
        {
            // No host to ping reads as offline; the configured host (this machine) answers.
            Assert.False(NetworkUtility.IsOnline(null));
            // With no argument the host comes from DEVICE_PING_HOSTS, which the static constructor
            // sets.
            Assert.True(NetworkUtility.IsOnline());

            DeviceState.Reset();
            DeviceState.Set("connection", "2");
            int signal = 7;
            // With connection set to 2 the call succeeds, keeps signal at 7 and, as the final log
            // shows, sends no SpGPRSConnect line.
            Assert.True(NetworkUtility.ConnectGprsNet(ref signal));
            Assert.Equal(7, signal);

            DeviceState.Set("connection", "0");
            DeviceState.Set("signal", "99");
            // A failed connect also sets the ref signal to 0 instead of leaving the caller's
            // previous 7.
            Assert.False(NetworkUtility.ConnectGprsNet(ref signal));
            Assert.Equal(0, signal);
            NetworkUtility.DisConnectNet();
            Assert.Equal("SpGPRSConnect 0\nSpGPRSDisConnect\n", DeviceState.Log);
        }

        [Fact]
        public void WifiUtility_OpensReportsItsLevelAndCloses()
        {
            DeviceState.Reset();
            DeviceState.Set("wifi_loaded", "0");
            DeviceState.Set("wifi_card", "WLAN1");
            DeviceState.Set("rssi", "-65");
            var level = new TaskCompletionSource<int>();
            var other = new TaskCompletionSource<int>();
            WIFISemaphoreHandler handler = l => level.TrySetResult(l), second = l => other.TrySetResult(l);
            WifiUtility.Instance().OnWifiSemaphoreChanged += handler;
            WifiUtility.Instance().OnWifiSemaphoreChanged += second;
            try
            {
                WifiUtility.OpenWifiNet();
                Assert.Equal(1, WifiUtility.SpWifiLoad);
                Assert.Equal("WLAN1", WifiUtility.GetFirstWirelessCard());
                // Setting IsListen starts the level reports; it is cleared right after the wait so
                // that the reports stop before the close.
                WifiUtility.IsListen = true;
                Assert.True(level.Task.Wait(5000) && other.Task.Wait(5000), "no OnWifiSemaphoreChanged to each handler");
                WifiUtility.IsListen = false;
                // An rssi of -65 lies between the -70 (level 4) and -60 (level 5) cases of the
                // boundaries test and reads as 4; RealSemph keeps the raw dBm value.
                Assert.Equal(4, level.Task.Result);
                Assert.Equal(-65, WifiUtility.RealSemph);
                Assert.True(WifiUtility.ClearFirstAPInfo());
                WifiUtility.CloseWifiNet();
                Assert.Equal("", WifiUtility.GetFirstWirelessCard());
                Assert.Equal("SpWifiAutoLoader 1\nClearFirstAPInfo WLAN1\nSpWifiAutoLoader 0\n", DeviceState.Log);
            }
            finally
            {
                WifiUtility.Instance().OnWifiSemaphoreChanged -= handler;
                WifiUtility.Instance().OnWifiSemaphoreChanged -= second;
            }
        }

        [Theory]
        [InlineData(-90, 0)]
        [InlineData(-80, 1)]
        [InlineData(-79, 2)]
        [InlineData(-75, 3)]
        [InlineData(-70, 4)]
        [InlineData(-60, 5)]
        [InlineData(0, 0)]
        public void WifiUtility_Level_Boundaries(int rssi, int expected)
        {
            DeviceState.Set("wifi_loaded", "1");
            DeviceState.Set("rssi", rssi.ToString());
            // Calls the level callback directly with a null state, so CurrentSemph is set without
            // waiting for a report; -80 gives 1 while -79 gives 2, and 0 dBm gives level 0.
            WifiUtility.WifisemaphoreChanged(null);
            Assert.Equal(expected, WifiUtility.CurrentSemph);
        }

        [Fact]
        public void Ping_EchoesThisMachine()
        {
            IcmpEchoReply reply = new Ping().Send("127.0.0.1", 1000);
            Assert.Equal(0u, reply.status);
            Assert.Equal(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0), reply.address);
        }
    }
}
