/*
 * Declares platform-invoke bindings to the terminal's native libraries for power, scanning,
 * battery, sleep, signal and data-link control, display settings, printing, Wi-Fi, vibration and
 * beeping. Each method forwards straight to the named export, so arguments and results keep their
 * native meaning and nothing is checked or wrapped here. Most members are internal and are reached
 * through classes such as NetworkUtility and ScreenRotate; a few are public and callable directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenbeNia.Device
{
    public class PosModule
    {
        /// <summary>
        /// Each DLL loads on the first call into it; a missing library or export surfaces only
        /// then, as DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRPwrOn")]
        internal static extern int SpRPwrOn();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRPwrOff")]
        internal static extern int SpRPwrOff();

        /// <summary>
        /// A bool return is marshalled as a 4-byte Win32 BOOL, so any non-zero native value reads
        /// as true.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRStartScan")]
        internal static extern bool SpRStartScan();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRStopScan")]
        internal static extern bool SpRStopScan();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRConfig")]
        internal static extern bool SpRConfig(int range, int mode);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRClearList")]
        internal static extern int SpRClearList();

        /// <summary>
        /// The caller allocates datas and states its capacity in datasLen; plen is passed by
        /// address so the native side can read and write it.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpRGetResult")]
        internal static extern int SpRGetResult(byte[] datas, int datasLen, ref int plen);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpScanToPC")]
        internal static extern int SpScanToPC();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpScanPwrOn")]
        internal static extern int SpScanPwrOn();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpScanPwrOff")]
        internal static extern int SpScanPwrOff();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpScanReminder")]
        internal static extern void SpScanReminder(int mode);

        /// <summary>
        /// ref byte hands the native side a byte pointer, so passing the first element of an array
        /// together with its length lets it fill that array.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpStartScan")]
        internal static extern int SpStartScan(ref byte barCode, uint barLen);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetTrigger")]
        public static extern void SpSetTrigger(int mode);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetScanCode")]
        internal static extern int SpSetScanCode(int dwcode, bool state, int dwexten);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpReSetScan")]
        internal static extern int SpReSetScan();

        /// <summary>
        /// Binds the same export as the overload above; only the length type and visibility differ,
        /// and an int argument selects this overload.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpStartScan")]
        public static extern int SpStartScan(ref byte cBar, int barLen);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetBatStatePercent")]
        internal static extern int SpGetBatStatePercent(ref int pBatPerc);

        /// <summary>
        /// sernum is a caller-allocated buffer and len is passed by address in both directions.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetSerialNumber")]
        internal static extern bool SpGetSerialNumber(byte[] sernum, ref int len);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpHardWareInit")]
        internal static extern int SpHardWareInit();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpHardWareDeInit")]
        internal static extern void SpHardWareDeInit();

        /// <summary>
        /// NetworkUtility.Semaphore reads this, and GetSemaphore maps the value to signal levels.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpReadSignal")]
        internal static extern int SpReadSignal();

        /// <summary>
        /// No length is passed, so the array must already be as large as whatever the native side
        /// writes.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpReadSIMCARDIMSI")]
        internal static extern int SpReadSIMCARDIMSI(byte[] ID);

        /// <summary>
        /// pSignal is passed by address; NetworkUtility passes its cached signal field and treats a
        /// return of 1 as connected.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGPRSConnect")]
        internal static extern int SpGPRSConnect(ref int pSignal);

        /// <summary>
        /// NetworkUtility clears its connection flag and cached signal after this returns.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGPRSDisConnect")]
        internal static extern void SpGPRSDisConnect();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpAutoSleepEN")]
        internal static extern int SpAutoSleepEN();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpAutoSleepDI")]
        internal static extern int SpAutoSleepDI();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetSleepTime")]
        internal static extern int SpSetSleepTime(uint time);

        /// <summary>
        /// SystemTime is passed by address, so its field layout must match what the export expects.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetTime")]
        internal static extern bool SpSetTime(ref SystemTime st);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSleep")]
        internal static extern int SpSleep();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetBatState")]
        internal static extern int SpGetBatState(ref uint pBatVol);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpCloseLCD")]
        internal static extern int SpCloseLCD();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpOpenLCD")]
        internal static extern int SpOpenLCD();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpPowerOffSystem")]
        internal static extern bool SpPowerOffSystem();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetCurrentIM")]
        internal static extern int SpGetCurrentIM(ref int dwCurrentIM);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetCurrentIM")]
        internal static extern int SpSetCurrentIM(int dwCode);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetSysVersion")]
        internal static extern void SpGetSysVersion(ref int dwVersion);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetLCDBackLight")]
        public static extern int SpSetLCDBackLight(int brightness);

        /// <summary>
        /// ip is a raw byte array, so any text must be encoded by the caller before the call.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpIsOnConnect")]
        internal static extern int SpIsOnConnect(byte[] ip);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpCallControlPanel")]
        internal static extern void SpCallControlPanel(int num);

        /// <summary>
        /// NetworkUtility treats a result of 2 as already connected and then skips pinging,
        /// connecting and disconnecting.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpQueryConnections")]
        internal static extern int SpQueryConnections();

        [DllImport("spHardWareInterface.dll", EntryPoint = "IsSolviraNK")]
        internal static extern bool IsSolviraNK();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpReadVersion")]
        internal static extern int SpReadVersion();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpPrintInit")]
        internal static extern int SpPrintInit();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpBTPrintInit")]
        internal static extern int SpBTPrintInit();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpStartPrint")]
        internal static extern int SpStartPrint();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpPrinter")]
        internal static extern void SpPrinter(byte[] data);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpEndPrint")]
        internal static extern void SpEndPrint();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpPrintDeInit")]
        internal static extern void SpPrintDeInit();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpGetBthCom")]
        internal static extern int SpGetBthCom();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSetPrinter")]
        internal static extern int SpSetPrinter(int printer);

        /// <summary>
        /// The length travels alongside the buffer here, while SpPrinter receives the array with no
        /// length.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "SpPrintData")]
        internal static extern int SpPrintData(byte[] sPrintData, int len);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpOpenMoney")]
        internal static extern void SpOpenMoney();

        [DllImport("spHardWareInterface.dll", EntryPoint = "spIsWIFILoaded")]
        public static extern int spIsWIFILoaded();

        /// <summary>
        /// Shares the native export with spIsWIFILoaded; the two differ only in name case and
        /// visibility.
        /// </summary>
        [DllImport("spHardWareInterface.dll", EntryPoint = "spIsWIFILoaded")]
        internal static extern int SpIsWIFILoaded();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpWifiAutoLoader")]
        public static extern int SpWifiAutoLoader();

        /// <summary>
        /// These three come from a separate Wi-Fi library, which must be present independently of
        /// the hardware library.
        /// </summary>
        [DllImport("WifiModule.dll", EntryPoint = "GetFirstWirelessRssi")]
        internal static extern int GetFirstWirelessRssi();

        [DllImport("WifiModule.dll", EntryPoint = "GetFirstWirelessCard")]
        public static extern bool GetFirstWirelessCard(ref byte pCard);

        [DllImport("WifiModule.dll", EntryPoint = "ClearFirstAPInfo")]
        public static extern bool ClearFirstAPInfo();

        /// <summary>
        /// ScreenRotate passes a null device name, meaning the primary display, and relies on the
        /// flags argument passing through unchanged for both its test and apply calls.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "ChangeDisplaySettingsEx")]
        internal static extern int ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, int dwflags, IntPtr lParam);

        /// <summary>
        /// With no CharSet given, string arguments to these printer exports marshal as ANSI under
        /// .NET Framework defaults.
        /// </summary>
        [DllImport("CEprinter.dll", EntryPoint = "YkPrintBarcode")]
        internal static extern int YkPrintBarcode(int type, string lpszbarcode, int high, int wide, int style);

        /// <summary>
        /// The managed name OpenPort binds the YkOpen export.
        /// </summary>
        [DllImport("CEprinter.dll", EntryPoint = "YkOpen")]
        internal static extern int OpenPort(int port);

        [DllImport("CEprinter.dll", EntryPoint = "YkClose")]
        internal static extern int YkClose();

        [DllImport("CEprinter.dll", EntryPoint = "YkInit")]
        internal static extern int YkInit();

        [DllImport("CEprinter.dll", EntryPoint = "YkPrintStr")]
        internal static extern int YkPrintStr(string data);

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpSingleVibrate")]
        internal static extern void SpSingleVibrate();

        [DllImport("spHardWareInterface.dll", EntryPoint = "SpBeeper")]
        internal static extern void SpBeeper(int mode);

        /// <summary>
        /// Holds only static bindings; an instance adds nothing.
        /// </summary>
        public PosModule()
        {
        }
    }
}
