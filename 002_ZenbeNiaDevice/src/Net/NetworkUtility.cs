/*
 * Manages the terminal's mobile data link and decides whether the network is reachable by pinging
 * hosts through one shared Ping with a 3-second timeout. A native connection query returning 2
 * short-circuits connect, disconnect and every reachability check. While listening, a thread-pool
 * timer polls the native signal, maps it to a SemaphoreType and notifies its subscribers when the
 * level changes. Nearly all state is static, so every instance and the static methods share the
 * connection flag, cached signal, host name and timer.
 */
using System;
using System.Threading;

namespace ZenbeNia.Device.Net
{
    public class NetworkUtility : DeviceMessager
    {
        private NetworkMessageHandler _connecting;
        private NetworkMessageHandler _connected;
        private NetworkMessageHandler _disconnecting;
        private NetworkMessageHandler _disconnected;
        /// <summary>
        /// Static, unlike the four handlers above, so a subscription made through any instance
        /// reaches the timer callback.
        /// </summary>
        private static NetworkSemaphoreHandler _semaphorechanged;

        /// <summary>
        /// Created on the first Instance call and reused afterwards; the public constructor can
        /// make more instances, which share all static state.
        /// </summary>
        private static NetworkUtility _instance = null;
        private static Ping _ping = new Ping();
        private static string _ip = Host(2);
        private static bool _listen = true;
        private static int _Timeout = 3000;
        private static bool _canPing = true;
        private static int cursemap = 0;
        public static bool isConnect = false;
        /// <summary>
        /// Last reported level; because it starts at NoConnect, a first reading of NoConnect raises
        /// no event.
        /// </summary>
        private static SemaphoreType oldSemaph = SemaphoreType.NoConnect;
        /// <summary>
        /// Created once by StartListening and kept after StopListening, which only suspends it.
        /// </summary>
        private static Timer timer = null;

        /// <summary>
        /// The hosts that the online checks ping, in order: those of the setting DEVICE_PING_HOSTS
        /// (comma-separated; the last stands for any missing) when it is given, else the handheld's own.
        /// </summary>
        private static string Host(int index)
        {
            string setting = Environment.GetEnvironmentVariable("DEVICE_PING_HOSTS");
            string[] hosts = (string.IsNullOrEmpty(setting) ? "203.0.113.10,203.0.113.20,www.baidu.com" : setting).Split(',');
            return hosts[Math.Min(index, hosts.Length - 1)].Trim();
        }

        public static NetworkUtility Instance()
        {
            if (_instance == null)
            {
                _instance = new NetworkUtility();
            }
            return _instance;
        }

        public static bool CanPing
        {
            get { return _canPing; }
            set { _canPing = value; }
        }

        /// <summary>
        /// An instance property over a static field, so setting it on one instance changes it for
        /// all; ListeningIpName below behaves the same way.
        /// </summary>
        public bool CanListenSignal
        {
            get { return _listen; }
            set { _listen = value; }
        }

        public string ListeningIpName
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public NetworkUtility()
        {
        }

        public event NetworkSemaphoreHandler OnSemaphoreChanged
        {
            add { _semaphorechanged += value; }
            remove { _semaphorechanged -= value; }
        }

        public event NetworkMessageHandler OnConnecting
        {
            add { _connecting += value; }
            remove { _connecting -= value; }
        }

        public event NetworkMessageHandler OnConnected
        {
            add { _connected += value; }
            remove { _connected -= value; }
        }

        public event NetworkMessageHandler OnDisconnecting
        {
            add { _disconnecting += value; }
            remove { _disconnecting -= value; }
        }

        public event NetworkMessageHandler OnDisonnected
        {
            add { _disconnected += value; }
            remove { _disconnected -= value; }
        }

        /// <summary>
        /// Returns the value cached by the last Semaphore read or connect call without touching the
        /// hardware.
        /// </summary>
        public static int CurrentSemaphore
        {
            get { return cursemap; }
        }

        public static bool IsConnected
        {
            get { return isConnect; }
        }

        public static int Semaphore
        {
            get
            {
                try
                {
                    cursemap = PosModule.SpReadSignal();
                }
                catch
                {
                    // Any native failure caches 0, which GetSemaphore maps to NoConnect.
                    cursemap = 0;
                }
                return cursemap;
            }
        }

        private static void StartListening()
        {
            StartListening(30000);
        }

        private static void StartListening(int interval)
        {
            if (timer == null)
            {
                // Due time 0 runs the first poll at once, then every interval milliseconds; the
                // callback runs on a thread-pool thread, so form handlers must marshal back to the
                // UI thread.
                timer = new Timer(new TimerCallback(_OnsemaphoreChanged), null, 0, interval);
            }
            else
            {
                ChangeListeningTime(interval);
            }
        }

        public static void ChangeListeningTime(int interval)
        {
            // Needs a timer from an earlier StartListening, otherwise timer is null and this
            // throws; due time 0 also forces an immediate poll.
            timer.Change(0, interval);
        }

        private static void StopListening()
        {
            if (timer != null)
            {
                // Due time -1 (Timeout.Infinite) suspends the callback without disposing the
                // timer, so StartListening can resume it.
                timer.Change(-1, 0);
            }
        }

        private static void _OnsemaphoreChanged(object state)
        {
            // Compares mapped levels rather than raw readings, so a change from 17 to 18 stays
            // Normal and raises nothing.
            SemaphoreType current = GetSemaphore(Semaphore);
            if (oldSemaph != current)
            {
                oldSemaph = current;
                if (_semaphorechanged != null)
                {
                    _semaphorechanged(current);
                }
            }
        }

        public static SemaphoreType GetSemaphore(int signal)
        {
            // Worked mapping: 99 or anything above 32 gives NoConnect, 20 to 32 give xHigh, 15 to
            // 19 Normal, 8 to 14 Low, 1 to 7 xLow, and 0 or below NoConnect.
            if (signal == 99 || signal > 32)
            {
                return SemaphoreType.NoConnect;
            }
            if (signal >= 28)
            {
                return SemaphoreType.xHigh;
            }
            if (signal >= 20)
            {
                return SemaphoreType.xHigh;
            }
            if (signal >= 15)
            {
                return SemaphoreType.Normal;
            }
            if (signal >= 8)
            {
                return SemaphoreType.Low;
            }
            if (signal >= 1)
            {
                return SemaphoreType.xLow;
            }
            return SemaphoreType.NoConnect;
        }

        public static bool IsOnline()
        {
            return IsOnline(_ip);
        }

        public static bool IsOnline(string iporname)
        {
            try
            {
                // Any exception, such as an unresolvable name, reads as offline instead of
                // propagating.
                return _ping.Send(iporname, _Timeout).status == 0u;
            }
            catch
            {
                return false;
            }
        }

        public static bool CheckCurrentConneting()
        {
            bool connected = false;
            // Tries three hosts (Host) in order and stops at the first that answers; each probe
            // already catches ping errors, so this catch only sees failures from the native
            // connection query and retries with the first two hosts swapped.
            try
            {
                connected = CheckCurrentConneting(Host(0));
                if (!connected)
                {
                    connected = CheckCurrentConneting(Host(1));
                }
                if (!connected)
                {
                    connected = CheckCurrentConneting(Host(2));
                }
            }
            catch
            {
                connected = CheckCurrentConneting(Host(1));
                if (!connected)
                {
                    connected = CheckCurrentConneting(Host(0));
                }
                if (!connected)
                {
                    connected = CheckCurrentConneting(Host(2));
                }
            }
            return connected;
        }

        public static bool CheckCurrentConneting(string iporname)
        {
            if (PosModule.SpQueryConnections() == 2)
            {
                return true;
            }
            if (string.IsNullOrEmpty(iporname))
            {
                iporname = Host(2);
            }
            int status;
            try
            {
                status = (int)_ping.Send(iporname, _Timeout).status;
            }
            catch
            {
                // A failed send is forced to a non-zero status so it reports unreachable.
                status = 1;
            }
            return status == 0;
        }

        private static int CurrentConnection()
        {
            return PosModule.SpQueryConnections();
        }

        public static bool ConnectGprsNet(ref int pSignal)
        {
            // Returns at once with pSignal unchanged when the link already exists.
            if (PosModule.SpQueryConnections() == 2)
            {
                return true;
            }
            int result = 0;
            try
            {
                // The timer starts before the native connect, so its first immediate poll can run
                // while the link is still coming up.
                StartListening();
                // The native call writes the signal to the caller, and the cached field keeps a
                // copy of it.
                result = PosModule.SpGPRSConnect(ref pSignal);
                cursemap = pSignal;
                // isConnect follows the native result only when listening is enabled and a
                // semaphore handler is subscribed; otherwise it keeps its previous value even
                // after a successful connect.
                if (_listen && _semaphorechanged != null)
                {
                    isConnect = result == 1;
                    StartListening();
                }
            }
            catch
            {
                isConnect = false;
                return false;
            }
            // Only a native result of 1 counts as success.
            return result == 1;
        }

        public static bool ConnectNet()
        {
            if (PosModule.SpQueryConnections() == 2)
            {
                return true;
            }
            int result = 0;
            try
            {
                StartListening();
                result = PosModule.SpGPRSConnect(ref cursemap);
                if (_listen && _semaphorechanged != null)
                {
                    isConnect = result == 1;
                    StartListening();
                }
            }
            catch
            {
                isConnect = false;
                return false;
            }
            return result == 1;
        }

        public static void DisConnectNet()
        {
            if (PosModule.SpQueryConnections() == 2)
            {
                return;
            }
            // When listening is disabled the timer started by a connect keeps running.
            if (_listen)
            {
                StopListening();
            }
            PosModule.SpGPRSDisConnect();
            // Reached only if the native disconnect does not throw; the flag and cached signal
            // reset whatever the native call achieved.
            isConnect = false;
            cursemap = 0;
        }

        public static bool ReConnectNet()
        {
            // Probes the hosts first and connects only when none answers, so a reachable network
            // is left untouched.
            if (CheckCurrentConneting())
            {
                return true;
            }
            return ConnectNet();
        }
    }
}
