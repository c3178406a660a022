/*
 * Shared types of the device library: the message callback, the Win32 SYSTEMTIME and DEVMODE
 * layouts passed to the native calls, and the embedded sounds (Resources/<lower-case name>.wav).
 */
using System.Runtime.InteropServices;

namespace ZenbeNia.Device
{
    public delegate void ShowMessageHandler(string msg);

    /// <summary>
    /// Sequential layout matches the Win32 SYSTEMTIME: eight 16-bit fields, 16 bytes, in this
    /// order, so fields must not be reordered or retyped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        /// <summary>
        /// wDayOfWeek sits between month and day as in Win32, and 0 is Sunday.
        /// </summary>
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// CharSet.Unicode makes each ByValTStr string an inline buffer of 32 UTF-16 characters (64
    /// bytes), and a longer name is cut to fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DEVMODE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// The native side reads dmSize to know how much of the struct it was given, so callers set
        /// it to Marshal.SizeOf(typeof(DEVMODE)) before passing it.
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        /// <summary>
        /// dmFields is a bit mask saying which of the later fields hold values.
        /// </summary>
        public int dmFields;
        public short dmOrientation;
        public short dmPaperSize;
        public short dmPaperLength;
        public short dmPaperWidth;
        public short dmScale;
        public short dmCopies;
        public short dmDefaultSource;
        public short dmPrintQuality;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmDisplayOrientation;
    }

    public enum SoundType
    {
        ScanSound,
        ScanError,
        ScanEmpty
    }
}
