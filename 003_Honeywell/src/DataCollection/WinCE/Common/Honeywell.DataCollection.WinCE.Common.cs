using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace Honeywell.DataCollection.WinCE.Common
{
    /// <summary>
    /// Helper methods for managing Win32 API calls.
    /// </summary>
    public class WinAPI
    {
        #region Constants
        public const int GPTR = 0x0040;							// Constants used with LOCALALLOC function

        // Constants used with FILTERREGION function 
        public const int WM_COMMAND = 0x0111;					// Windows message
        public const int WM_CHAR = 0x0102;						// Windows message
        public const int WM_NOTIFY = 0x004E;					// Windows message

        // Constants used with GETWINDOW function 
        public const string NET_CLASSNAME = "#NETCF_AGL_BASE_"; // Window classname

        // Constants used with KEYBD_EVENT function
        public const int WM_KEYDOWN = 0x0100;					// Windows message
        public const int WM_KEYUP = 0x0101;						// Windows message

        // Constants used WM_HOTKEY
        public const int WM_HOTKEY = 0x0312;					// Windows message

        private const int SPI_GETOEMINFO = 0x0102;

        #endregion

        #region Enum
        public enum MsgCmd
        {
            UPDATE_DISPLAY = 1
        }
        #endregion

        #region Windows Structure
        /// <summary>
        /// Contains specific windows information
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class ProcessInfo
        {
            // Public class variables
            public IntPtr hProcess	= IntPtr.Zero;
            public IntPtr hThread	= IntPtr.Zero;
            public int dwProcessId	= 0;
            public int dwThreadId	= 0;
        } 
        #endregion

        #region Extern Functions
        /// <summary>
        /// Closes an open object handle.
        /// </summary>
        [DllImport("coredll", EntryPoint = "CloseHandle")]
        static private extern bool CloseHandle (IntPtr hObject);

        /// <summary>
        /// Creates a new process and its primary thread.
        /// </summary>
        /// <param name="imageName">Pointer to a null-terminated string that is the name of the module to be executed</param>
        /// <param name="cmdLine">Pointer to a null-terminated string that specifies the command line for the called module</param>
        /// <param name="lpProcessAttributes">ignored on windows ce</param>
        /// <param name="lpThreadAttributes">ignored on windows ce</param>
        /// <param name="boolInheritHandles">ignored on windows ce</param>
        /// <param name="dwCreationFlags">ignored on windows ce</param>
        /// <param name="lpEnvironment">ignored on windows ce</param>
        /// <param name="lpszCurrentDir">ignored on windows ce</param>
        /// <param name="si">startup process</param>
        /// <param name="pi">process information</param>
        /// <returns>TRUE if successful, false on failure</returns>
        [DllImport("coredll", EntryPoint = "CreateProcess", SetLastError = true)]
        static private extern int CreateProcess (string imageName, string cmdLine, 
            IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, 
            int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, 
            IntPtr lpszCurrentDir, IntPtr si, [In, Out] ProcessInfo pi);

        /// <summary>
        /// Creates the filter region.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="right">The right.</param>
        /// <param name="bottom">The bottom.</param>
        /// <returns></returns>
        [DllImport("coredll", EntryPoint = "CreateRectRgn")]
        public extern static IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        /// <summary>
        /// The EnableWindow function enables or disables mouse and keyboard input to the specified window or control.
        /// </summary>
        /// <param name="hwnd">Handle to the window to be enabled or disabled.</param>
        /// <param name="bEnable">Value:
        /// TRUE := Indicates that window shall be enabled
        /// FALSE := Indicates that the window shall be disabled</param>
        /// <returns>The return value:
        /// Nonzero := If the window was previously disabled, the return value is nonzero.
        /// Zero := If the window was not previously disabled, the return value is zero.</returns>
        [DllImport("coredll", EntryPoint = "EnableWindow")]
        public extern static bool EnableWindow(IntPtr hwnd, bool bEnable);

        /// <summary>
        /// The FindWindow function retrieves the handle to the top-level window 
        /// whose class name and window name match the specified strings.  The 
        /// function searches child windows, beginning with the one following the 
        /// specified child window. This function does not search child windows. 
        /// This function does not perform a case-sensitive search. 
        /// </summary>
        /// <param name="lpClass">Pointer to a null-terminated string that specifies the class name or a class atom.</param>
        /// <param name="lpWindow">Pointer to a null-terminated string that specifies the window name (the window's title).</param>
        /// <returns>If the function succeeds, the return value is the handle to the window that has the specified class and window names.</returns>
        [DllImport("coredll", EntryPoint = "FindWindow")]
        public extern static IntPtr FindWindow(string lpClass, string lpWindow);

        /// <summary>
        /// The GetAsyncKeyState function determines whether a key is up or down at the time 
        /// the function is called, and whether the key was pressed after a previous call to 
        /// GetAsyncKeyState. 
        /// </summary>
        /// <param name="vKey">vKey: Integer that identifies a virtual-key code. The value must be within the range 1 to 255.</param>
        /// <returns>If the function succeeds, the return value specifies whether the key
        /// was pressed since the last call to GetAsyncKeyState, and whether the key is
        /// currently up or down. If the most significant bit is set, the key is down, 
        /// and if the least significant bit is set, the key was pressed after the previous 
        /// call to GetAsyncKeyState. </returns>
        [DllImport("coredll", EntryPoint = "GetAsyncKeyState")]
        public extern static short GetAsyncKeyState(int vKey);

        /// <summary>
        /// The GetClassName function retrieves the name of the class to which the specified window belongs.
        /// </summary>
        /// <param name="hWnd">Handle to the window  and, indirectly, the class to which the window belongs.</param>
        /// <param name="name">Pointer to the buffer that is to receive the class name.</param>
        /// <param name="length">Length, in TCHARs, of the buffer pointed to by the lpClassName parameter.</param>
        /// <returns>If the function succeeds, the return value is the number of TCHARs copied to the buffer.
        /// If the function fails, the return value is zero. To get extended error information, call GetLastError.</returns>
        [DllImport("coredll", EntryPoint = "GetClassName", CharSet = CharSet.Unicode)]
        public extern static int GetClassName(IntPtr hWnd, Char[] name, int length);

        /// <summary>
        /// The GetForegroundWindow function retrieves a handle to the foreground window.
        /// </summary>
        /// <returns>Return value specifies the foreground window. If there is no foreground window, 
        /// the return value is Null. Use GetLastError to get extended error information.</returns>
        [DllImport("coredll", EntryPoint = "GetForegroundWindow")]
        public extern static IntPtr GetForegroundWindow();

        /// <summary>
        /// The GetKeyState function retrieves the status of the specified virtual key.
        /// </summary>
        /// <param name="vKey">Integer that identifies a virtual-key code.</param>
        /// <returns>If the high-order bit is 1, the key is down; otherwise, it is up.
        /// If the low-order bit is 1, the key is toggled;</returns>
        [DllImport("coredll", EntryPoint = "GetKeyState")]
        public extern static short GetKeyState(int vKey);

        /// <summary>
        /// Returns the last set error.
        /// </summary>
        /// <returns>The last set error.</returns>
        [DllImport("coredll", EntryPoint = "GetLastError")]
        public extern static int GetLastError();

        /// <summary>
        /// The GetWindow function retrieves a handle to a window that has the specified relationship 
        /// (Z-Order or owner) to the specified window.
        /// </summary>
        /// <param name="hWnd">Handle to a window. 
        /// The window handle that is returned by the function depends on the value of
        /// the uCmd parameter.</param>
        /// <param name="val">Specifies the relationship between the specified window and the window whose 
        /// handle is to be retrieved.
        /// GW_CHILD := The retrieved handle identifies the child window at the top of the Z order, 
        /// if the specified window is a parent window; otherwise, the retrieved handle is Null. 
        /// GW_HWNDFIRST := The retrieved handle identifies the window of the same type that is highest 
        /// in the Z order. 
        /// GW_HWNDLAST := The retrieved handle identifies the window of the same type that is lowest 
        /// in the Z order. 
        /// GW_HWNDNEXT := The retrieved handle identifies the window of the same type that is below 
        /// the specified window in the Z order. 
        /// GW_HWNDPREV := The retrieved handle identifies the window of the same type that is above 
        /// the specified window in the Z order. 
        /// GW_OWNER := The retrieved handle identifies the specified window's owner window, if any</param>
        /// <returns>If the function succeeds, the return value is a window handle.
        /// If no window exists with the specified relationship to the specified window, 
        /// the return value is Null.
        /// If the function fails, the return value is Null. Use GetLastError to get extended-error information.</returns>
        [DllImport("coredll", EntryPoint = "GetWindow")]
        public extern static IntPtr GetWindow(IntPtr hWnd, GetWindowEnum val);

        /// <summary>
        /// Gets the window text.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <param name="name">The name.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        [DllImport("coredll", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        public extern static int GetWindowText(IntPtr hWnd, Char[] name, int length);

        /// <summary>
        /// The keybd_event function synthesizes a keystroke. The system can use such a 
        /// synthesized keystroke to generate a WM_KEYUP or WM_KEYDOWN message. 
        /// The keyboard driver's interrupt handler calls the keybd_event function.
        /// </summary>
        /// <param name="bVk">Value: 
        ///    A virtual-key code. The code must be a value in the range 1 to 254.</param>
        /// <param name="bScan">Hardware scan code for the key.</param>
        /// <param name="dwFlags">Value: 
        ///    Specifies various aspects of function operation.
        ///    KEUP := If specified, the key is being released.
        ///    KEYEVENTF_SILENT := If specified, keyboard click sound should not be made.
        ///    If not specified, keyboard click sound should be made.</param>
        /// <param name="fpCallBack">This parameter should be set to null.</param>
        [DllImport("coredll", EntryPoint = "keybd_event")]
        public extern static void keybd_event(byte bVk, byte bScan, int dwFlags, ref IntPtr fpCallBack);

        /// <summary>
        /// Allocates the alloc.
        /// </summary>
        /// <param name="flags">The flags.</param>
        /// <param name="cb">The cb.</param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "LocalAlloc")]
        public static extern IntPtr LocalAlloc(int flags, int cb);

        /// <summary>
        /// Frees the local.
        /// </summary>
        /// <param name="hMem">The h mem.</param>
        /// <returns></returns>
        [DllImport("coredll.dll", EntryPoint = "LocalFree")]
        public static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// The RegisterHotKey function defines a system-wide hot key.
        /// </summary>
        /// <param name="hWnd">Handle to the window that will receive WM_HOTKEY messages generated by the hot key.</param>
        /// <param name="id">The identifier of the hot key.</param>
        /// <param name="fsModifiers">The keys that must be pressed in combination with the key specified by the vk parameter</param>
        /// <param name="vk">The virtual-key code of the hot key.</param>
        /// <returns>If the function succeeds, the return value is true.
        /// If the function fails, the return value is false.  To get extended error information, call GetLastError.</returns>
        [DllImport("coredll", EntryPoint = "RegisterHotKey")]
        public extern static bool RegisterHotKey(IntPtr hWnd, HotkeyID id, HotkeyMod fsModifiers, int vk);

        /// <summary>
        /// The SetForegroundWindow function puts the thread that created the specified window 
        /// into the foreground and activates the window. Keyboard input is directed to the window,
        /// and various visual cues are changed for the user.  The system assigns a slightly 
        /// higher priority to the thread that created the foreground window than it does to 
        /// other threads.
        /// </summary>
        /// <param name="hWnd">Handle to the window that should be activated and brought to the foreground.</param>
        /// <returns>If the window was brought to the foreground, the return value is true</returns>
        [DllImport("coredll", EntryPoint = "SetForegroundWindow")]
        public extern static bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The ShowWindow function sets the show state of a window.
        /// </summary>
        /// <param name="hWnd">Handle to the window.</param>
        /// <param name="type">Value:
        /// SW_HIDE := Hides the window and activates another window.
        /// SW_SHOW := Activates and displays the window. If the window is minimized,
        /// maximized, or arranged, it is restored to its original size and position.
        /// SW_MINIMIZE := Minimizes the window and activates the top-level window in the
        /// system's list.</param>
        /// <returns>If the window was previously visible, the return value is true.</returns>
        [DllImport("coredll", EntryPoint = "ShowWindow")]
        public extern static bool ShowWindow(IntPtr hWnd, int type);

        /// <summary>
        /// Queries or sets system-wide parameters. Also attaches or detaches optional pen extensions.
        /// </summary>
        /// <param name="uiAction">System-wide parameter to be retrieved or set. This parameter
        /// can be one of the system parameter values defined in winuser. h</param>
        /// <param name="uiParam">Depends on the system parameter being used.</param>
        /// <param name="pvParam">Depends on the system parameter being used. 
        /// If not otherwise indicated, you must specify an array of 64 characters.</param>
        /// <param name="fWinIni">This parameter is not used in Windows CE. You should
        /// set it to 0 if you want compatibility with Windows NT.</param>
        /// <returns>If the function succeeds, the return value is TRUE.</returns>
        [DllImport("coredll", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Unicode)]
        private static extern bool SystemParametersInfoW(int uiAction, int uiParam,
            Char[] pvParam, int fWinIni);

        /// <summary>
        /// The UnregisterHotKey function frees a hot key previously registered by the 
        /// calling thread.
        /// </summary>
        /// <param name="hWnd">Handle to the window
        /// associated with the hot key</param>
        /// <param name="id">The identifier of the hot key to be freed.</param>
        [DllImport("coredll", EntryPoint = "UnregisterHotKey")]
        public extern static bool UnregisterHotKey(IntPtr hWnd, HotkeyID id);

        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a new process and its primary thread.
        /// </summary>
        /// <param name="exeName">the name of the executable file to start</param>
        /// <param name="cmdLine">the command line to pass to the exeName process</param>
        /// <returns>TRUE if successful</returns>
        public static bool CreateProcess(string exeName, string cmdLine)
        {
            WinAPI.ProcessInfo objProcessInfo = new WinAPI.ProcessInfo();

            bool bSuccess = (WinAPI.CreateProcess(
                                 exeName,							
                                 cmdLine,							
                                 IntPtr.Zero,						// Ignored on Win CE
                                 IntPtr.Zero,						// Ignored on Win CE
                                 0,									// Ignored on Win CE
                                 0,									// Ignored on Win CE
                                 IntPtr.Zero,						// Ignored on Win CE
                                 IntPtr.Zero,						// Ignored on Win CE
                                 IntPtr.Zero,						// Ignored on Win CE
                                 objProcessInfo) != 0);				

            if (bSuccess)
            {
                CloseHandle(objProcessInfo.hProcess);
                CloseHandle(objProcessInfo.hThread);
            }
            return bSuccess;
        }

        /// <summary>
        /// This function returns the internal window handle corresponding
        /// to the class name and control title passed to it.
        /// </summary>
        /// <param name="CLASSNAME">The class name of the window</param>
        /// <param name="CONTROL_TITLE">The window caption</param>
        /// <returns>The window handle</returns>
        public static IntPtr GetWindowHandle(string CLASSNAME, string CONTROL_TITLE)
        {
            IntPtr hwnd = IntPtr.Zero;
            int	result			= 0;
            System.Char[] buffer	= new System.Char[128];
            string strName			= null;
            int i					= 0;
            int count				= 0;

            // Find the top-level window of the class
            hwnd		= FindWindow(CLASSNAME, null);
            result		= GetWindowText(hwnd, buffer, buffer.Length);
            strName		= new string(buffer);

            // Search further only if the window name differs from the title
            if (strName.Substring(0, strName.IndexOf('\0')) != CONTROL_TITLE)
            {
                hwnd		= GetWindow(hwnd, GetWindowEnum.GW_CHILD);
                count		= 0;

                // Iterate through all the windows underneath this window
                do
                {
                    // Iterate through the child window until a sibling is found
                    IntPtr tmpHandle = hwnd;
                    for (i = 0; i < 5; i++)
                    {
                        result = GetWindowText(hwnd, buffer, buffer.Length);
                        strName = new string(buffer);
                        if (strName.Substring(0, strName.IndexOf('\0')) == CONTROL_TITLE)
                        {
                            return hwnd;
                        }
                        // Get the first child window
                        hwnd = GetWindow(hwnd, GetWindowEnum.GW_CHILD);
                        if (hwnd == IntPtr.Zero)
                        {
                            break;
                        }
                    }
                    // Assign the handle back to hwnd in case nothing was found
                    // This will continue the hwnd's next sibling
                    hwnd = tmpHandle;
        
                    // Get the next sibiling
                    hwnd = GetWindow(hwnd, GetWindowEnum.GW_HWNDNEXT);

                    // If there are no children (anymore) get out!
                    if (hwnd == IntPtr.Zero)
                    {
                        break;
                    }

                } while ((++count) <= 100);
             
                // If the window was not found, then use the old method
                hwnd	= IntPtr.Zero;            
            
                // Get the desktop
                hwnd		= GetWindow(IntPtr.Zero, GetWindowEnum.GW_CHILD);
                count		= 0;

                // look through windows to find class name and caption
                while (count++ < 100)
                {
                    // Get the class name of the window
                    GetClassName(hwnd, buffer, buffer.Length);
                    string class_name =new string(buffer);

                    // Check class name
                    if (class_name.Substring(0, class_name.IndexOf('\0')) == CLASSNAME)
                    {
                        GetWindowText(hwnd, buffer, buffer.Length);
                        strName = new string(buffer);

                        // Check window caption
                        if (strName.Substring(0, strName.IndexOf('\0')) == CONTROL_TITLE)
                        {
                            return hwnd;
                        }
                    }

                    // Get next sibling
                    hwnd = GetWindow(hwnd, WinAPI.GetWindowEnum.GW_HWNDNEXT);
                }

                // The window was not found
                hwnd	= IntPtr.Zero;

            }

            return hwnd;
        }

        /// <summary>
        /// Check if another instance of exe is running and displays it 
        /// that instance instead
        /// </summary>
        /// <param name="windowName">The name of the window</param>
        /// <returns>TRUE found an instance, FALSE did not</returns>
        public static bool IsAlreadyRunning(string windowName)
        {
            // Look for already running instance by window name
            IntPtr hPrevWindow = FindWindow(NET_CLASSNAME, windowName);

            // If found one, bring it to focus and return true
            if (!hPrevWindow.Equals(new IntPtr(0)))
            {
                WinAPI.SetForegroundWindow(hPrevWindow);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is valid device].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is valid device]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidDevice()
        {
            Char[] buffer = new Char[1024];
            SystemParametersInfoW(SPI_GETOEMINFO, buffer.Length, buffer, 0);
            string strName = new string(buffer);
            strName = strName.Substring(0, strName.IndexOf('\0'));

            if (strName.Contains("HHP") || strName.Contains("Hand Held Products") ||
                strName.Contains("HANDHELD PRODUCTS") || strName.Contains("Honeywell"))
                return true;
            else
                return false;
        }
        #endregion

        #region Enum
        /// <summary>
        /// Allowable constants for hotkeys
        /// </summary>
        public enum HotkeyID	: int	
        {
            HK_ARROWDOWN = 0xc511,
            HK_ARROWLEFT = 0xc512,
            HK_ARROWRIGHT = 0xc513,
            HK_ARROWUP = 0xc510,
            HK_IMAGE = 0xc501,
            HK_NEXT = 0xc521,
            HK_PRIOR = 0xc520,
            HK_SCAN = 0xc500,
            NULL = 0,
            VK_SCAN = HK_SCAN
        }

        public enum HotkeyMod	: int	
        { 
            MOD_ALT		= 0x0001,
            MOD_CONTROL = 0x0002,
            MOD_KEYUP	= 0x1000,
            MOD_NONE	= 0x0000,
            MOD_SHIFT	= 0x0004,
            MOD_WIN		= 0x0008
        }

        /// <summary>
        /// Allowable constants for the GetWindow method
        /// </summary>
        public enum GetWindowEnum		
        { 
            GW_HWNDFIRST	= 0x0000,
            GW_HWNDLAST		= 0x0001,
            GW_HWNDNEXT		= 0x0002,
            GW_HWNDPREV		= 0x0003,
            GW_OWNER		= 0x0004, 
            GW_CHILD		= 0x0005 
        }
        #endregion
    }

    /// <summary>
    /// Interface for msg recipient from PDT driver
    /// </summary>
    public interface IPdtMsgHandler
    {
        /// <summary>
        /// Method to receive msg from message pump
        /// </summary>
        /// <param name="msg">the msg for the windows instance</param>
        void OnMsgReceived(Message msg);
    }
}
