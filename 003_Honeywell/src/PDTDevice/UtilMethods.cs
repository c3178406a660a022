/*
 * Static helpers for a handheld device: power and battery queries, factory and board data,
 * keyboard and input modes, LEDs, sound, serial-port power, suspend and reboot. Device data goes
 * through two GetDeviceInfo overloads, which pass a code to IOCTLDefs.KernelIoControl. One returns
 * a text buffer cut at its first '\0'; the other returns one int. The version getters join three
 * such reads into one string. Keyboard and input-mode state is exchanged through named events that
 * are opened with CreateEvent, tested or set, then closed.
 */
using System;
using System.Runtime.InteropServices;

namespace Honeywell.PDTDevice
{
    public class UtilMethods
    {
        #region structs

        /// <summary>
        /// Field order and sizes must match the native structure, because it is passed by reference
        /// to GetSystemPowerStatusEx2 together with its Marshal.SizeOf size. Reordering or resizing
        /// a field shifts every later one.
        /// </summary>
        private struct SYSTEM_POWER_STATUS_EX2
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public uint BatteryLifeTime;
            public uint BatteryFullLifeTime;
            public byte Reserved2;
            public byte BackupBatteryFlag;
            public byte BackupBatteryLifePercent;
            public byte Reserved3;
            public uint BackupBatteryLifeTime;
            public uint BackupBatteryFullLifeTime;
            public ushort BatteryVoltage;
            public uint BatteryCurrent;
            public uint BatteryAverageCurrent;
            public uint BatteryAverageInterval;
            public uint BatterymAHourConsumed;
            public uint BatteryTemperature;
            public uint BackupBatteryVoltage;
            public byte BatteryChemistry;
        }

        protected class NLED_COUNT_INFO
        {
            public uint cLeds;
            
        }

        protected class NLED_SETTINGS_INFO
        {
            public uint LedNum;
            public int MetaCycleoff;
            public int MetaCycleOn;
            public int OffTime;
            public LedFlags OnOffBlink;
            public int OnTime = 0;
            public int TotalCycleTime = 0;
        }
        #endregion

        #region enums

        /// <summary>
        /// GetKeyboardType casts a raw int to this type. KEYBOARD_TYPE_25KEY and
        /// KEYBOARD_TYPE_56CALCKEY both equal 4, so a read of 4 cannot tell them apart.
        /// </summary>
        public enum KeyboardType:int
        {
            KEYBOARD_TYPE_43KEY=1,
            KEYBOARD_TYPE_56KEY=2,
            KEYBOARD_TYPE_35KEY=3,
            KEYBOARD_TYPE_36KEY=5,
            KEYBOARD_TYPE_25KEY=4,
            KEYBOARD_TYPE_56CALCKEY=4,
            KEYBOARD_TYPE_29KEY=12
            
        };
        /// <summary>
        /// SwitchOff and SwitchOn are aliases that share the values 0 and 1 with the STATE_ names.
        /// </summary>
        public enum LedFlags
        {
            STATE_OFF,
            STATE_ON,
            SwitchOff = STATE_OFF,
            SwitchOn = STATE_ON,
        }

        /// <summary>
        /// SetLedStatus casts these to a byte LED id: red 0, blue 1, green 2. GoodRead and Aimer
        /// are aliases for green and red.
        /// </summary>
        public enum LedSelect
        {
            SCAN_RED_LED,
            SCAN_BLUE_LED,
            SCAN_GREEN_LED,
            GoodRead = SCAN_GREEN_LED,
            Aimer = SCAN_RED_LED,
        }

        /// <summary>
        /// GetScannerType casts the raw int to this enum, and a value with no matching member still
        /// casts without error.
        /// </summary>
        public enum ScannerType : int
        {          
            ST_NONE = 0,  
            ST_IT4200 = 1,  
            ST_SE1200 = 2,  
            ST_SE1223 = 3,  
            ST_RFID = 4,   
            ST_IT4000 = 5,  
            ST_IT4100 = 6,  
            ST_IT4300 = 7,  
            ST_IT5100 = 8,
            ST_IT5300=9,  
            ST_UNKNOWN = -1  
        };   

        /// <summary>
        /// These combine with bitwise OR. SND_SYNC is 0, so it adds nothing to a combination, and
        /// playback is synchronous whenever SND_ASYNC is absent.
        /// </summary>
        [Flags]
        public enum SoundFlags
        {
            SND_ALIAS = 0x10000,
            SND_ALIAS_ID = 0x110000,
            SND_ASYNC = 0x0001,
            SND_FILENAME = 0x20000,
            SND_LOOP = 0x0008,
            SND_MEMORY = 0x0004,
            SND_NODEFAULT = 0x0002,
            SND_NOSTOP = 0x0010,
            SND_NOWAIT = 0x00002000,
            SND_RESOURCE = 0x40004,
            SND_SYNC = 0x0000
        }

        #endregion

        #region consts

        private const uint FILE_SHARE_DELETE = 0x00000004; //delete
        private const uint FILE_SHARE_READ = 0x00000001; //read rights
        private const uint FILE_SHARE_WRITE = 0x00000002; //write rights
        private const uint GENERIC_ALL = 0x10000000; //all
        private const uint GENERIC_EXECUTE = 0x20000000; //execution rights
        private const uint GENERIC_READ = 0x80000000; //access to read
        private const uint GENERIC_WRITE = 0x40000000; //access to write
        private const int NLED_COUNT_INFO_ID = 0;
        private const int NLED_SETTINGS_INFO_ID = 2;
        private const int NLED_SUPPORTS_INFO_ID = 1;        

        #endregion
       
        #region variables

        /// <summary>
        /// Every GetDeviceInfo call writes its returned-byte count here, so concurrent calls share
        /// and overwrite this one field.
        /// </summary>
        private static int bytesReturned = 0; //total bytes returned from calls 

        #endregion

        #region externs

        [DllImport("coredll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("coredll", SetLastError = true)]
        public static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("coredll", SetLastError = true)]
        private extern static uint GetSystemPowerStatusEx2(ref SYSTEM_POWER_STATUS_EX2 pStatus, uint size, bool bState);

        [DllImport("coredll", SetLastError = true)]
        private static extern void GwesPowerOffSystem();

        [DllImport("coredll")]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, ref IntPtr fpCallBack);

        [DllImport("coredll")]
        public static extern bool PlaySound(string szSound, IntPtr hMod, SoundFlags flags);
        [DllImport("deviceapi")]
        private static extern bool devSetLEDState(byte nID, byte nstate);
        [DllImport("coredll")]
        private static extern void SetCleanRebootFlag();

        [DllImport("coredll", SetLastError = true)]
        private static extern int WaitForSingleObject(IntPtr handle, int timeout);
        #endregion

        #region methods

        /// <summary>
        /// Sets the clean-reboot flag first and then asks for the reboot through WarmReset, so the
        /// flag is in place when the reset is issued.
        /// </summary>
        public static void ColdReboot()
        {
            SetCleanRebootFlag();
            WarmReset();
            
        }

        /// <summary>
        /// Opens or creates the manual-reset named event and sets it when enable is true, or resets
        /// it otherwise. The return value is the result of that set or reset. The handle is closed
        /// at once, so the state is seen by any other holder of the same name.
        /// </summary>
        public static bool EnablePowerKey(bool enable)
        {
            bool bRetVal = false;
            IntPtr ev = IOCTLDefs.CreateEventW(IntPtr.Zero, true, false,
                "PowerKeyLockoutEvent");
            if (enable == true)
            {
                bRetVal = IOCTLDefs.SetEvent(ev);
            }
            else
            {
                bRetVal = IOCTLDefs.ResetEvent(ev);
            }
            IOCTLDefs.CloseHandle(ev);
            
            return bRetVal; 
        }

        /// <summary>
        /// Opens COM4 and sends the external 5 V enable or disable control code. Returns 0 on
        /// success, -2 when the port cannot be opened, and -3 when the control call fails. The
        /// handle is closed on both the 0 and -3 paths.
        /// </summary>
        public static int EnableSerialPower(bool enable)
        {
            int intRetVal;
            uint code;
            uint dummy;

            dummy = 0;
            IntPtr hCOM = IOCTLDefs.CreateFileW("COM4:", 0, 0, IntPtr.Zero,
                                   IOCTLDefs.OPEN_EXISTING, 0, IntPtr.Zero);
            // -1 is INVALID_HANDLE_VALUE, the result CreateFile gives on failure.
            if (-1 == (int)hCOM)
                return -2;

            if (enable)
                code = IOCTLDefs.SERIAL_IOCTL_EXT_5V_ENABLE;
            else
                code = IOCTLDefs.SERIAL_IOCTL_EXT_5V_DISABLE;

            if (IOCTLDefs.DeviceIoControl(hCOM, code, null, 0, null, 0, ref dummy, IntPtr.Zero) == true)
            {
                intRetVal = 0;
            } else
            {
                intRetVal = -3;
            }
            IOCTLDefs.CloseHandle(hCOM);
            return intRetVal;
        }

        /// <summary>
        /// A zero return from the status call means failure and gives false. Otherwise any nonzero
        /// AC line byte gives true. The true argument asks for current data rather than cached
        /// values.
        /// </summary>
        public static bool GetACLineStatus()
        {
            bool bRetVal = false;
            SYSTEM_POWER_STATUS_EX2 pStatus = new SYSTEM_POWER_STATUS_EX2();
            uint size = (uint)Marshal.SizeOf(pStatus);
            if (GetSystemPowerStatusEx2(ref pStatus, size, true) == 0)
            {
                // error
                bRetVal = false;
            }
            else if (pStatus.ACLineStatus != 0)
            {
                bRetVal = true;
            }
            return bRetVal;

        }
        
        /// <summary>
        /// Returns -1 when the status call fails, otherwise the battery percent byte widened to
        /// int, so the result lies in 0..255.
        /// </summary>
        public static int GetBatteryLife()
        {
            int intRetVal;
            SYSTEM_POWER_STATUS_EX2 pStatus = new SYSTEM_POWER_STATUS_EX2();
            uint size = (uint)Marshal.SizeOf(pStatus);
            if (GetSystemPowerStatusEx2(ref pStatus, size, true) == 0)
            {
                // error
                intRetVal = -1;
            }
            else
            {
                intRetVal = pStatus.BatteryLifePercent;
            }
            return intRetVal; 
        }

        public static int GetBatterySerialNumber()
        {
            int intRetVal;
            intRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BATTERY, 0);
            return intRetVal;

        }


        public static string GetBootLoaderDate()
        {
            string strRetVal;
            strRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BOOT_LOADER_DATE);
            return strRetVal;
        }

        public static string GetBootLoaderTime()
        {
            string strRetVal;
            strRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BOOT_LOADER_TIME);
            return strRetVal;
        }

        /// <summary>
        /// Builds major.minor followed by the engineering-group text, padding minor to two digits.
        /// For example, major 3, minor 5 and group "B" give "3.05B", and an empty group gives
        /// "3.05". GetKernelVersion and GetKeyboardVersion build their strings the same way.
        /// </summary>
        public static string GetBootLoaderVersion()
        {
            string strRetVal;
            int imajor;
            int iminor;
            string ienggrp;

            imajor = UtilMethods.GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BOOT_LOADER_MAJOR, 0);
            iminor = UtilMethods.GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BOOT_LOADER_MINOR, 0);
            ienggrp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_BOOT_LOADER_ENGRNGROUP);

            strRetVal = imajor + "." + string.Format("{0:D2}", iminor) + ienggrp;
            return strRetVal;
        }

        public static string GetCPLDVersion()
        {
            string strRetVal;
            string strTemp;

            strTemp=GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_CPLD_VERSION);
            // GetDeviceInfo already cuts the text at its first '\0', so IndexOf normally returns
            // -1 here and the text is returned whole.
            strRetVal=(strTemp.IndexOf('\0')==-1 ? strTemp : strTemp.Substring(0,strTemp.IndexOf('\0')));
            return strRetVal;
        }

        /// <summary>
        /// Fills a zeroed 128-char buffer through KernelIoControl and returns the text before the
        /// first '\0'. The call's result is ignored, so a failure leaves the buffer all zero and an
        /// empty string comes back. If all 128 chars are filled with no '\0', IndexOf returns -1
        /// and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetDeviceInfo(uint code)
        {
            char[] buffer = new char[128];
            char c='a';
            string strOutput = "";
            // The size is given in bytes: the marshalled size of one char times the 128 slots.
            int size = Marshal.SizeOf(c) * 128;
            IOCTLDefs.KernelIoControl(code, null, 0, buffer, size, ref bytesReturned);
            strOutput = new string(buffer);
            return strOutput.Substring(0, strOutput.IndexOf('\0'));
        }

        /// <summary>
        /// a is both the starting value and the output, since KernelIoControl writes the result
        /// into it by reference. If the call fails, the caller gets back the value it passed, which
        /// is 0 in every call in this class.
        /// </summary>
        public static int GetDeviceInfo(uint code, int a)
        {
            int size = Marshal.SizeOf(a);
            IOCTLDefs.KernelIoControl(code, null, 0, ref a, size, ref bytesReturned);
            return a;
        }

        public static int GetHardwareRev()
        {
            int intRetVal;

            intRetVal=UtilMethods.GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_HARDWARE_REVISION,0);
            return intRetVal;

        }

        /// <summary>
        /// Opening the event with initial state false matters only if no other holder has created
        /// it yet. A wait with timeout 0 returns 0 only when the event is already signalled, and
        /// only then is the result true.
        /// </summary>
        public static bool GetInputState()
        {
            bool bRetVal = false;
            IntPtr evt = CreateEvent(IntPtr.Zero, true, false, "CapsLockOnNotifyEvent");
            if (WaitForSingleObject(evt, 0) == 0)
            {
                bRetVal = true;
            }
            CloseHandle(evt);
            return bRetVal;
        }

        public static string GetKernelDate()
        {
            string strRetVal;
            strRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_KERNEL_DATE);
            return strRetVal;
        }

        public static string GetKernelTime()
        {
            string strRetVal;
            strRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_KERNEL_TIME);
            return strRetVal;
        }

        public static string GetKernelVersion()
        {
            string strRetVal;
            int imajor;
            int iminor;
            string ienggrp;
         
            imajor = UtilMethods.GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_KERNEL_MAJOR, 0);
            iminor = UtilMethods.GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_KERNEL_MINOR, 0);
            ienggrp=  GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_KERNEL_ENGRNGROUP);

            strRetVal = imajor + "." + string.Format("{0:D2}", iminor) + ienggrp;
            return strRetVal;
        }

        public static KeyboardType GetKeyboardType()
        {
            KeyboardType retVal;
            retVal=(KeyboardType)GetDeviceInfo((uint)D_BOARD_REGS.DEVINFO_BUFFER_KEYPAD_TYPE, 0);
            return retVal;
        }

        public  static string GetKeyboardVersion()
        {
            string strRetVal;
            int imajor;
            int iminor;
            string ienggrp;
         
            imajor = UtilMethods.GetDeviceInfo((uint)D_BOARD_REGS.DEVINFO_BUFFER_KEYBOARD_MAJOR, 0);
            iminor = UtilMethods.GetDeviceInfo((uint)D_BOARD_REGS.DEVINFO_BUFFER_KEYBOARD_MINOR, 0);
            ienggrp = GetDeviceInfo((uint)D_BOARD_REGS.DEVINFO_BUFFER_KEYBOARD_ENGRNGROUP);
            
            strRetVal = imajor + "." + string.Format("{0:D2}", iminor) + ienggrp;
            return strRetVal;
        }

        public static string GetManufacturingDate()
        {
            string strRetVal;
            string strTemp;

            strTemp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_MANUFACTURING_DATE);
            strRetVal = (strTemp.IndexOf('\0') == -1 ? strTemp : strTemp.Substring(0, strTemp.IndexOf('\0')));
            return strRetVal;
        }

        public static int GetModelNumber()
        {
            int intRetVal;

            intRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_MODEL_NUMBER, 0);
             return intRetVal;

        }

        /// <summary>
        /// Same test as GetInputState, on a different named event.
        /// </summary>
        public static bool GetNumlockKeyState()
        {
            bool bRetVal = false;
            IntPtr evt = CreateEvent(IntPtr.Zero, true, false, "NumLockOnNotifyEvent");
            if (WaitForSingleObject(evt, 0) == 0)
            {
                bRetVal = true;
            }
            CloseHandle(evt);
            return bRetVal; 
        }

        public static string GetPartNumber()
        {
            string strRetVal;
            string strTemp;

            strTemp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_PART_NUMBER);

            // An empty part number, which is also what a failed read gives, falls back to the
            // special part number.
            if (strTemp == null || strTemp == String.Empty)
                strTemp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_SPECIAL_PART_NUMBER);

            strRetVal = (strTemp.IndexOf('\0') == -1 ? strTemp : strTemp.Substring(0, strTemp.IndexOf('\0')));
            return strRetVal; 
        }

        public static ScannerType GetScannerType()
        {
            ScannerType retVal;
            retVal =(ScannerType)GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_SCANNER_TYPE, 0);
            return retVal;
        }

        public static string GetSerialNumber()
        {
            string strRetVal;
            string strTemp;
            strTemp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_SERIAL_NUMBER);

            // Uses the same empty-string fallback as GetPartNumber, here to the special serial
            // number.
            if(strTemp!=String.Empty && strTemp!=null)
                strRetVal = strTemp;
            else
                strRetVal = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_SPECIAL_SERIAL_NUMBER);
            return strRetVal;
        }

        public static string GetSpecialPartNumber()
        {
            string strRetVal;
            string strTemp;

            strTemp = GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_SPECIAL_PART_NUMBER);
            strRetVal = (strTemp.IndexOf('\0') == -1 ? strTemp : strTemp.Substring(0, strTemp.IndexOf('\0')));

            return strRetVal; 
        }

        public static int GetTouchPanelType()
        {
            int  intRetVal;
            intRetVal=GetDeviceInfo((uint)D_FACTORY_DATA.DEVINFO_BUFFER_TOUCHPANEL_TYPE, 0);
            return intRetVal;
        }

        
        /// <summary>
        /// Treats the string as a file name and plays it asynchronously, so the call returns once
        /// playback starts, not when it ends.
        /// </summary>
        public static bool PlaySound(string sound)
        {
            return PlaySound(sound, IntPtr.Zero, (SoundFlags.SND_ASYNC | SoundFlags.SND_FILENAME));
        }

        /// <summary>
        /// Signals the named event for lower-case mode. Returns false if the event cannot be opened
        /// or set. The upper-case and numeric variants differ only in the event name.
        /// </summary>
        public static bool SetInputMode_Lower()
        {
            bool bRetVal = false;
            IntPtr evt = CreateEvent(IntPtr.Zero, true, false, "SetInputModeEvent_Lower");
            if (evt != IntPtr.Zero)
            {
                bRetVal = IOCTLDefs.SetEvent(evt);
            }
            CloseHandle(evt);
            return bRetVal; 
        }

        public static bool SetInputMode_Numeric()
        {
            bool bRetVal = false;
            IntPtr evt = CreateEvent(IntPtr.Zero, true, false, "SetInputModeEvent_Numeric");
            if (evt != IntPtr.Zero)
            {
                bRetVal = IOCTLDefs.SetEvent(evt);
            }
            CloseHandle(evt);
            return bRetVal; 
        }

        public static bool SetInputMode_Upper()
        {
            bool bRetVal = false;
            IntPtr evt = CreateEvent(IntPtr.Zero, true, false, "SetInputModeEvent_Upper");
            if (evt != IntPtr.Zero)
            {
                bRetVal = IOCTLDefs.SetEvent(evt);
            }
            CloseHandle(evt);
            return bRetVal; 
        }

        /// <summary>
        /// Both enums are cast straight to bytes, so the LedSelect order defines the LED ids and
        /// LedFlags gives 0 for off and 1 for on.
        /// </summary>
        public static bool SetLedStatus(LedSelect nLed, LedFlags state)
        {
            bool bretVal;

            bretVal = devSetLEDState((byte)nLed, (byte)state);
            return bretVal; 
        }

        public static void SuspendSystem()
        {
            GwesPowerOffSystem();
        }

        /// <summary>
        /// Sends the HAL reboot code with no input and a zero-size output. dummy and outbytes only
        /// fill the by-reference parameters.
        /// </summary>
        public static void WarmReset()
        {
            int dummy=0,outbytes=0;
            IOCTLDefs.KernelIoControl((uint)IOCTL_HAL.HAL_REBOOT, null, 0, ref dummy,outbytes,ref outbytes);
        } 
        #endregion

			
    }
}
