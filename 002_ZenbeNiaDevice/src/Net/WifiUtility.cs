/*
 * Static helpers for the device WiFi radio and a polling signal monitor. Open, close and reset
 * check SpIsWIFILoaded and then call SpWifiAutoLoader, which the code relies on to switch the
 * radio on from off and off from on. Setting IsListen starts or stops a thread-pool timer. On each
 * tick the timer reads the RSSI, maps it to a 0–5 level in a shared volatile field and invokes the
 * static handler behind OnWifiSemaphoreChanged.
 */
using System;
using System.Threading;

namespace ZenbeNia.Device.Net
{
    public class WifiUtility
    {
        private static WifiUtility _instance = null;

        private static Timer timer = null;
        //判断开关状态
        public static bool _listen = false;
        //当前信号值
        private static volatile int _semp = 0;
        private static volatile int realsemph = 0;

        /// <summary>
        /// Creates the object on first call and returns the same one afterwards. It carries no
        /// state; its only instance member is the event.
        /// </summary>
        public static WifiUtility Instance()
        {
            if (_instance == null)
            {
                _instance = new WifiUtility();
            }
            return _instance;
        }

        #region Methods
        public static void OpenWifiNet()
        {
            //poc启动wifi;
            if (PosModule.SpIsWIFILoaded() == 0)
                PosModule.SpWifiAutoLoader();
        }

        public static void CloseWifiNet()
        {
            //poc关闭wifi
            if (PosModule.SpIsWIFILoaded() == 1)
                PosModule.SpWifiAutoLoader();
        }

        public static void ResetWifiNet()
        {
            // When WiFi is loaded, the loader is called twice: once to unload and once to load
            // again. When it is not loaded, one call loads it.
            if (PosModule.SpIsWIFILoaded() == 1)
            {
                //poc关闭wifi
                PosModule.SpWifiAutoLoader();
                //从新开wifi
                PosModule.SpWifiAutoLoader();
            }
            else
            {
                PosModule.SpWifiAutoLoader();
            }
        }
        #endregion

        #region WiFi属性
        /// <summary>
        /// 是否监听Wifi信号强度改变事件
        /// </summary>
        public static bool IsListen
        {
            get { return _listen; }
            // Setting true starts the timer, or restarts an existing one at 6000 ms; false pauses
            // it. The getter reports only the flag, not whether a timer is running.
            set 
            {
                _listen = value;
                if (_listen)
                {
                    StartListening();
                }
                else
                {
                    StopListening();
                }
            }
        }

        /// <summary>
        /// 当前WIFI开关状态
        /// </summary>
        /// <returns>1:打开 0:关闭</returns>
        public static int SpWifiLoad
        {
            get
            {
                return PosModule.SpIsWIFILoaded();
            }
        }

        /// <summary>
        /// 转换后的WIFI信号强度
        /// </summary>
        public static int CurrentSemph
        {
            get
            {
                return _semp;
            }
        }

        /// <summary>
        /// 真实的WIFI信号强度
        /// </summary>
        public static int RealSemph
        {
            get { return PosModule.GetFirstWirelessRssi(); }
        }
        #endregion

        #region wifi信号事件处理
        /// <summary>
        /// wifi信号强度改变后的通知事件
        /// </summary>
        public event WIFISemaphoreHandler OnWifiSemaphoreChanged
        {
            // Handlers are stored in a static field, so adding or removing through any instance
            // affects the one shared handler list.
            add { _wifisemaphorechanged+=value; }
            remove { _wifisemaphorechanged-=value; }
        }
        private static WIFISemaphoreHandler _wifisemaphorechanged;

        public static void StartListening()
        { 
            StartListening(6000);
        }

        public static void StartListening(int interval)
        {
            if (null == timer)
            {
                // A due time of 0 makes the first poll run right away. After that it runs every
                // interval ms on a thread-pool thread, and the handlers are invoked on that thread
                // too.
                timer = new Timer(new TimerCallback(WifisemaphoreChanged), null, 0, interval);
            }
            else
            {
                // An existing timer is reused and restarted immediately with the new period.
                ChangeListeningTime(interval);
            }
        }

        private static void ChangeListeningTime(int interval)
        {
            timer.Change(0, interval);
        }

        public static void StopListening()
        {
            if (!(null == timer))
            {
                // A due time of -1 disables the timer without disposing it, so a later
                // StartListening reuses it through Change.
                timer.Change(-1,0);
            }
        }

        public static void WifisemaphoreChanged(object state)
        {

            // Reset first, so a reading of 0, which matches no branch below, reports level 0.
            _semp = 0;
            realsemph = PosModule.GetFirstWirelessRssi();

            // Levels from the absolute RSSI: 90 or more gives 0, 80–89 gives 1, 76–79 gives 2,
            // 71–75 gives 3, 61–70 gives 4 and 1–60 gives 5. For example, -72 has absolute value
            // 72 and yields 3.
            if (Math.Abs(realsemph) >= 90)
                _semp = 0;
            else if (Math.Abs(realsemph) < 90 && Math.Abs(realsemph) >= 80)
                _semp = 1;
            else if (Math.Abs(realsemph) < 80 && Math.Abs(realsemph) > 75)
                _semp = 2;
            else if (Math.Abs(realsemph) <= 75 && Math.Abs(realsemph) > 70)
                _semp = 3;
            else if (Math.Abs(realsemph) <= 70 && Math.Abs(realsemph) > 60 )
                _semp = 4;
            else if (Math.Abs(realsemph) <= 60 && Math.Abs(realsemph) > 0)
                _semp = 5;

            // The level is pushed on every tick, whether or not it changed.
            if (null != _wifisemaphorechanged)
            {
                _wifisemaphorechanged(_semp);
            }
        }

        #endregion

        /// <summary>
        /// 查找第一个wifi卡
        /// </summary>
        /// <returns></returns>
        public static string GetFirstWirelessCard()
        {
            // The native call writes into this 901-byte buffer through a reference to its first
            // element. Only the first 50 bytes are decoded, with trailing NULs removed.
            byte[] solviraWiFiDevice = new byte[901];

            try 
            {
                if (PosModule.SpIsWIFILoaded() == 1)
                {
                    if (PosModule.GetFirstWirelessCard(ref solviraWiFiDevice[0]))
                    {
                        return System.Text.Encoding.ASCII.GetString(solviraWiFiDevice, 0, 50).TrimEnd('\0');
                    }
                }
                // The result is an empty string when WiFi is not loaded, the native lookup reports
                // false, or an exception is thrown.
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 清除第一个网卡的AP信息
        /// </summary>
        /// <returns></returns>
        public static bool ClearFirstAPInfo()
        {
            try
            {
                if (PosModule.SpIsWIFILoaded() == 1)
                {
                    return PosModule.ClearFirstAPInfo();
                }
            }
            catch (Exception)
            { 
                //对异常不做处理
                //仅仅捕获，防止程序发生异常，因为清除AP失败不代表出错，原因有些wifi没有认证过
                //所以获取失败后，不触发清除ap方法
            }
            // false also covers WiFi not being loaded and any exception from the native call.
            return false;
        }
    }
}
