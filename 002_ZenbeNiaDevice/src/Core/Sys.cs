/*
 * Static wrapper over the handheld's native hardware layer. Most methods pass straight through to
 * PosModule calls for power, sleep, LCD, time, serial numbers, vibration, beeper, input method and
 * control panel. Initilize refuses unsupported platforms before starting the hardware, and
 * Deinitilize is its counterpart. A few methods work outside PosModule: the taskbar is shown or
 * hidden through coredll window calls, values are read from the SalesPIOCtr driver registry key,
 * and SetShortcut appends an entry to a shortcut list file in ResidentFlash.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace ZenbeNia.Device.Core
{
    public class Sys
    {
        /// <summary>
        /// Win32 FindWindow from coredll; the window handle comes back as an int, and 0 means no
        /// match was found.
        /// </summary>
        [DllImport("coredll.dll")]
        internal static extern int FindWindow(string lpWindowName, string lpClassName);

        [DllImport("coredll.dll")]
        internal static extern int ShowWindow(Int32 hwnd, Int32 nCmdShow);

        /// <summary>
        /// Private constructor, so the class is used only through its static members.
        /// </summary>
        private Sys() { }
        /// <summary>
        /// Standard ShowWindow command values: 5 shows the window and 0 hides it.
        /// </summary>
        const int SW_SHOW = 5;
        const int SW_HIDE = 0;

        /// <summary>
        /// 系统初始化
        /// </summary>
        public static int Initilize()
        {
            // The platform check runs first. On unsupported hardware SpHardWareInit is never
            // called, and the caller gets an exception instead of a result code.
            if(!PosModule.IsSolviraNK()) throw new Exception("Hardware platform is not supported");
            // The native init result is returned as is; this layer does not interpret it.
            return PosModule.SpHardWareInit();
        }

        /// <summary>
        /// 系统注销
        /// </summary>
        public static void Deinitilize()
        {
            PosModule.SpHardWareDeInit();
        }
        
        /// <summary>
        /// 隐藏任务栏
        /// </summary>
        /// <param name="show"></param>
        public static void TastBarVisible(bool show)
        {
            int taskBarHwnd = FindWindow("HHTaskBar", null); //HHTaskBar是以WinCE为操作系统的手机的任务栏窗口所在的进程name
            // A zero handle means the taskbar window wasn't found, and then the call does nothing.
            if (taskBarHwnd != 0)
            {
                ShowWindow(taskBarHwnd, show ? SW_SHOW : SW_HIDE);
            }
        }

        /// <summary>
        /// 设置系统时间
        /// </summary>
        /// <param name="dt">要设置的时间</param>
        /// <returns>是否设置成功</returns>
        public static bool SetSystemTime(DateTime dt)
        {
            // Each DateTime component is copied into the native time structure.
            SystemTime st = new SystemTime();
            st.wYear = (ushort)dt.Year;
            st.wMonth = (ushort)dt.Month;
            st.wDay = (ushort)dt.Day;
            st.wHour = (ushort)dt.Hour;
            st.wMinute = (ushort)dt.Minute;
            st.wSecond = (ushort)dt.Second;
            st.wMilliseconds = (ushort)dt.Millisecond;
            // DayOfWeek converts to 0 for Sunday through 6 for Saturday, so a Wednesday stores 3.
            st.wDayOfWeek = (ushort)dt.DayOfWeek;
            // Returns whatever SpSetTime reports; no validation is done here.
            return PosModule.SpSetTime(ref st);
        }

        /// <summary>
        /// 从支付机硬件获取设备序列号
        /// </summary>
        /// <returns></returns>
        public static string SerialNumber()
        {
            // The buffer size is passed by reference to the native call as len.
            int len = 50;
            byte[] serial = new byte[50];
            // On failure an empty string is returned rather than an exception.
            if (!PosModule.SpGetSerialNumber(serial, ref len)) return string.Empty;
            // The whole 50-byte buffer is decoded as ASCII and trailing NUL padding is stripped,
            // so a 12-character serial followed by 38 zero bytes comes back as those 12
            // characters.
            return System.Text.Encoding.ASCII.GetString(serial, 0, 50).TrimEnd('\0');
        }
        /// <summary>
        /// Reads the SPNewVersion value from the SalesPIOCtr driver key. The result is an empty
        /// string when the key is missing, and "0" when the key exists without the value.
        /// </summary>
        public static string FullSerialNumber()
        {
            string retextend;
            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey pioKey = localMachine.OpenSubKey("Drivers\\BuiltIn\\SalesPIOCtr", true);  
            if (pioKey == null)
                retextend = string.Empty;
            else
                retextend = Convert.ToString(pioKey.GetValue("SPNewVersion", "0"));
            // Both keys are closed before returning. The subkey is opened with write access, but
            // here it is only read.
            if (pioKey != null)
                pioKey.Close();
            localMachine.Close();
            return retextend;
        }
        /// <summary>
        /// 从支付机硬件获取设备序列号（删除）
        /// </summary>
        /// <returns></returns>
        [Obsolete("暂停使用!请使用SerialNumber方法.")]
        public static string DeviceID()
        {
            // Forwards to SerialNumber, so both return the same value.
            return SerialNumber();
        }

        /// <summary>
        /// Returns an empty string if the native read throws. Otherwise the buffer is decoded like
        /// SerialNumber: 50 ASCII bytes with trailing NULs removed, and the native call's return
        /// value is not checked.
        /// </summary>
        public static string GetSimCardImsi()
        {
            try
            {
                byte[] buf = new byte[50];
                PosModule.SpReadSIMCARDIMSI(buf);
                return System.Text.Encoding.ASCII.GetString(buf, 0, 50).TrimEnd('\0');
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 检查是否是seine系列的
        /// </summary>
        /// <returns>1:是 0:否</returns>
        public static bool IsSolviraNK()
        {
            return PosModule.IsSolviraNK();
        }

        /// <summary>
        /// 开或关睡眠功能
        /// 
        /// </summary>
        public static int AutoSleep(bool Enabled)
        {
            // true maps to SpAutoSleepEN and false to SpAutoSleepDI; the native return code is
            // passed back.
            if(Enabled)
                return PosModule.SpAutoSleepEN();
            else
                return PosModule.SpAutoSleepDI();
        }

        /// <summary>
        /// 进入睡眠
        /// </summary>
        /// <returns></returns>
        public static int EnterSleep()
        {
            return PosModule.SpSleep();
        }

        /// <summary>
        /// 打开LCD
        /// </summary>
        /// <returns></returns>
        public static int LCDOpen()
        {
            return PosModule.SpOpenLCD();
        }

        /// <summary>
        /// 关闭LCD
        /// </summary>
        /// <returns></returns>
        public static int LCDClose()
        {
            return PosModule.SpCloseLCD();
        }

        /// <summary>
        /// 关机
        /// </summary>
        public static void ShutDownPower()
        {
            PosModule.SpPowerOffSystem();
        }

        /// <summary>
        /// 设置LCD屏背光亮度
        /// </summary>
        /// <param name="brightness">亮度等级（1：高；2：中；3：低）</param>
        public static void SpSetLCDBackLight(int brightness)
        {
            PosModule.SpSetLCDBackLight(brightness);
        }

        /// <summary>
        /// 获取字体库版本
        /// </summary>
        /// <returns>返回字体库版本(0：后面没有标示0d的库；1：后面带有标示0d的库),返回-1则读取失败，异常状态</returns>
        public static int GetCoreVersion()
        {
            return PosModule.SpReadVersion();
        }

        /// <summary>
        /// 获取以往张机型的Core状态
        /// </summary>
        /// <returns></returns>
        public static int GetSpGetSysVersion()
        {
            // -1 is the starting value, so if the native call does not write to it the method
            // returns -1. The native call's own return value is not used.
            int iRtn=-1;
                PosModule.SpGetSysVersion(ref iRtn);
            return iRtn;
        }

        /// <summary>
        /// 快捷方式设置
        /// </summary>
        /// <returns></returns>
        public static bool SetShortcut()
        {
            return SetShortcut(string.Empty);
        }
        public static bool SetShortcut(string shortcutName)
        {
            string TxtPath = @"\ResidentFlash\SHOTCUT.txt";//快捷方式文件存放的路径必须为此路径+文件名
            // Built from the directory of the executing assembly's first module plus the app
            // domain's friendly name. For example, \Program Files\Shop with Shop.exe gives
            // \Program Files\Shop\Shop.exe.
            string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\" + AppDomain.CurrentDomain.FriendlyName;//获取应用程序路径 

            // The default name drops the last four characters of the friendly name, so Shop.exe
            // becomes Shop. A friendly name shorter than four characters makes Substring throw.
            if (String.IsNullOrEmpty(shortcutName))
                shortcutName = AppDomain.CurrentDomain.FriendlyName.Substring(0, AppDomain.CurrentDomain.FriendlyName.Length - 4);

            //判断记事本中是否已经存在此应用程序 若不存在 则添加 否则 不做任何操作
            if (!File.Exists(TxtPath))
                File.Create(TxtPath).Close();

            bool isExists = false;
            using (StreamReader sr = new StreamReader(TxtPath, Encoding.Default))
            {
                string Text = sr.ReadToEnd();
                if (appPath != null)
                {
                    // Any occurrence of appPath anywhere in the file counts as already registered,
                    // even under a different shortcut name, so the same path is never added twice.
                    if (Text.IndexOf(appPath) >= 0)
                    {
                        isExists = true;
                    }
                }
            }
            if (isExists)
                isExists = true;
            else
            {
                using (StreamWriter sw = new StreamWriter(TxtPath, true, Encoding.Default))
                {
                    // Writing a blank line first keeps the new entry on its own line when the file
                    // does not end with a newline.
                    sw.WriteLine();
                    // The entry is the desktop .lnk path, a tab, then the quoted application path,
                    // e.g. \windows\桌面\Shop.lnk, a tab, and "\Program Files\Shop\Shop.exe".
                    sw.WriteLine(@"\windows\桌面\" + shortcutName + ".lnk\t" + "\"" + appPath + "\"");
                }
                isExists = true;
            }
            // Both branches leave isExists true, so the method returns true whenever no exception
            // is thrown.
            return isExists;
        }

        /// <summary>
        /// 控制面板调节
        /// </summary>
        /// <param name="property">控制类型</param>
        public static void ShowControlPanel(ControlPanelProperties property)
        {
            // The enum member is passed to the native control panel call as its integer value.
            PosModule.SpCallControlPanel((int)property);
        }

        /// <summary>
        /// 马达震动
        /// </summary>
        /// <param name="num">次数</param>
        public static void SetVibrate(int num)
        {
            // A num of zero or less produces no vibration. Otherwise the calling thread blocks
            // about 20 ms after each pulse; for example, num = 3 adds roughly 60 ms of sleeps.
            for (int i = 0; i < num; i++)
            {
                PosModule.SpSingleVibrate();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static void SetVibrate()
        {
            // Single-pulse shortcut for SetVibrate(1).
            SetVibrate(1);
        }

        /// <summary>
        /// 电子哨声
        /// </summary>
        public static void SetBeeper(int type)
        {
            PosModule.SpBeeper(type);
        }

        /// <summary>
        /// 读取键盘输入法(切换输入法)
        /// </summary>
        /// <param name="dwCurrentIM">当前键盘输入法(1：英文输入法；2：数字输入法；3：中文输入法)</param>
        /// <returns>1：成功；0：失败 </returns>
        public static int GetCurrentIM(ref int dwCurrentIM)
        {
            return PosModule.SpGetCurrentIM(ref dwCurrentIM);
        }

        /// <summary>
        /// 设置键盘输入法
        /// </summary>
        /// <param name="dwCode">设置的键盘输入法(1：英文输入法；2：数字输入法；3：中文输入法)</param>
        /// <returns>1：成功；0：失败 </returns>
        public static int SetCurrentIM(int dwCode)
        {
            return PosModule.SpSetCurrentIM(dwCode);
        }

    }
}
