/*
 * Collects Windows CE platform calls and control-code constants for talking to the device:
 * creating and signaling events, opening a device with CreateFileW, and sending control requests
 * through DeviceIoControl or KernelIoControl. The class holds no state; a caller picks a code from
 * the constants and passes it with a buffer sized for the expected reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Honeywell.PDTDevice
{
    public class IOCTLDefs
    {
        /// <summary>
        /// Releases handles returned by CreateEventW and CreateFileW.
        /// </summary>
        [DllImport("coredll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool CloseHandle([In] IntPtr hObject);

        [DllImport("coredll", EntryPoint = "CreateEventW", SetLastError = true)]
        public static extern IntPtr CreateEventW(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

        [DllImport("coredll", EntryPoint = "CreateFileW", SetLastError = true)]
        public static extern IntPtr CreateFileW(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// lpBytesReturned receives how many bytes were written to lpOutBuf.
        /// </summary>
        [DllImport("coredll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, char[] lpInBuf, uint nInBufSize, char[] lpOutBuf, uint nOutBufSize, ref uint lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("coredll", EntryPoint = "EventModify", SetLastError = true)]
        public static extern bool EventModify(IntPtr hEvent, int state);

        /// <summary>
        /// This overload takes a char array for replies returned as text.
        /// </summary>
        [DllImport("coredll", EntryPoint = "KernelIoControl", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern void KernelIoControl(uint dwIoControlCode, string lpInBuf, int nInBufSize, char[] lpOutBuf, int nOutBufSize, ref int bytesReturned);

        /// <summary>
        /// This overload receives one int for replies that are a single number. Both overloads
        /// return void, so success can only be judged from bytesReturned and the output, or from
        /// the last error since SetLastError is set.
        /// </summary>
        [DllImport("coredll", EntryPoint = "KernelIoControl", SetLastError = true)]
        public static extern void KernelIoControl(uint dwIoControlCode, string lpInBuf, int nInBufSize, ref int lpOutBuf, int nOutBufSize, ref int bytesReturned);

        /// <summary>
        /// Same EventModify wrappers as in EventThread, with 2 for reset here and 3 for set below.
        /// </summary>
        public static bool ResetEvent(IntPtr hEvent)
        {
            bool bSuccess = IOCTLDefs.EventModify(hEvent, 2);
            return bSuccess;
        }

        public static bool SetEvent(IntPtr hEvent)
        {
            bool bSuccess = IOCTLDefs.EventModify(hEvent, 3);
            return bSuccess;
        }

        /// <summary>
        /// The code values below are stored as finished numbers and passed directly as
        /// dwIoControlCode, so a caller builds nothing from parts.
        /// </summary>
        public const uint FILE_ANY_ACCESS = 0;
        public const uint FILE_DEVICE_BATTERY = 41;
        public const uint FILE_DEVICE_HAL = 257;
        public const uint FILE_DEVICE_KEYBOARD = 11;
        public const uint HAL_GET_BATTERY_SERIAL_NUM = 2695376;
        public const uint HAL_GET_BOOTLOADER_VER_DATE = 16851564;
        public const uint HAL_GET_BOOTLOADER_VER_MAJOR = 16851552;
        public const uint HAL_GET_BOOTLOADER_VER_MINOR = 16851556;
        public const uint HAL_GET_BOOTLOADER_VER_SUFFIX = 16851560;
        public const uint HAL_GET_BOOTLOADER_VER_TIME = 16851568;
        public const uint HAL_GET_HARDWARE_REV = 16851156;
        public const uint HAL_GET_KERNEL_VER_DATE = 16852364;
        public const uint HAL_GET_KERNEL_VER_MAJOR = 16852352;
        public const uint HAL_GET_KERNEL_VER_MINOR = 16852356;
        public const uint HAL_GET_KERNEL_VER_SUFFIX = 16852360;
        public const uint HAL_GET_KERNEL_VER_TIME = 16852368;
        public const uint HAL_GET_KEYBOARD_TYPE = 729296;
        public const uint HAL_GET_KEYBOARD_VER_MAJOR = 729300;
        public const uint HAL_GET_KEYBOARD_VER_MINOR = 729304;
        public const uint HAL_GET_KEYBOARD_VER_SUFFIX = 729308;
        public const uint HAL_GET_MFG_CPLD_VER = 16851976;
        public const uint HAL_GET_MFG_DATE = 16851952;
        public const uint HAL_GET_MFG_MODEL_NUM = 16851972;
        public const uint HAL_GET_MFG_PART_NUM = 16851960;
        public const uint HAL_GET_MFG_PART_NUM_EX = 16851996;
        public const uint HAL_GET_MFG_SERIAL_NUM = 16851956;
        public const uint HAL_GET_MFG_SERIAL_NUM_EX = 16851992;
        public const uint HAL_GET_SCANNER_TYPE = 16851160;
        public const uint HAL_GET_SPEC_PARTNO = 16851968;
        public const uint HAL_GET_TOUCHPANEL_TYPE = 16851964;
        public const uint HAL_REBOOT = 16842812;
        public const uint IOCTL_BAT = 2686976;
        public const uint IOCTL_HAL = 16842752;
        public const uint IOCTL_KB = 720896;
        public const uint METHOD_BUFFERED = 0;
        /// <summary>
        /// The CreateFileW disposition that opens a device only if it already exists; declared int,
        /// so it needs a cast to the uint parameter.
        /// </summary>
        public const int OPEN_EXISTING = 3;
        /// <summary>
        /// Also int, unlike the uint control codes, so a cast is needed wherever a uint code is
        /// expected.
        /// </summary>
        public const int SERIAL_IOCTL_EXT_5V_DISABLE = 18;
        public const int SERIAL_IOCTL_EXT_5V_ENABLE = 17;
    }
}
