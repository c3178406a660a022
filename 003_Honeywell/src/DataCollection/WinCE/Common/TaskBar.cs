/*
 * Hides or shows the Windows CE taskbar window, resizes the system work area to match, and sets an
 * application window's size and Z-order. SetTaskBarState finds the taskbar by its window class and
 * toggles it with ShowWindow. Only when the visibility actually changes does it call
 * UpadateWorkArea. That method reads the current work area into a Rect, moves its edges by 26
 * pixels according to the platform from GetPlatform, and writes it back with a change
 * notification.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.WinCE.Common
{
  public  class TaskBar : IDisposable
    {
        #region fields...



        /// <summary>
        /// CheckWinCEPlatform and GetPlatform return these values. UpadateWorkArea adjusts the work
        /// area for a shown taskbar only on WindowsCE, IK8560 and PocketPC.
        /// </summary>
        internal enum Platform
        {          
            IK8560 = 0,    
            PocketPC,      //Pocket PC Device - WM5
            WindowsCE,     //Windows CE Device - WM5
            Smartphone,    //Smartphone
            Unknown        //Totally Unknown
        }
        internal static int SM_CXSCREEN = 0;
        internal static int SM_CYSCREEN = 1;
        /// <summary>
        /// These are action codes for SystemParametersInfo. The platform-type query fills a string
        /// buffer, while the work-area get and set use a Rect.
        /// </summary>
        internal static int SPI_GETPLATFORMTYPE = 0x0101;
        internal static int SPI_GETWORKAREA = 0x0030;
        internal static int SPI_SETWORKAREA = 0x002F;
        internal static int SPIF_SENDCHANGE = 0x0002;
        internal static int SW_HIDE = 0;
        internal static int SW_SHOW = 5;
        /// <summary>
        /// These flags are combined in SetApplicationState. SWP_NOMOVE makes SetWindowPos ignore
        /// its X and Y arguments, so only the size and Z-order change.
        /// </summary>
        internal static uint SWP_NOMOVE = 0x0002;
        internal static uint SWP_NOZORDER = 0x0004;
        internal static uint SWP_SHOWWINDOW = 0x0040;

        #endregion fields...


        #region ...Externs...
        [DllImport("coredll")]
        internal extern static IntPtr FindWindow (string lpClass, string lpWindow);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal extern static int SetWindowPos (IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("coredll")]
        internal extern static bool ShowWindow(IntPtr hWnd, int type);

        /// <summary>
        /// Rect is a class, so it marshals by reference. [In, Out] lets the native call read it and
        /// also write the work area back into it.
        /// </summary>
        [DllImport("coredll.dll")]
        internal extern static bool SystemParametersInfo(int iAction, int iParam, [In, Out] Rect rcParam, int fWinIni);

        /// <summary>
        /// CheckWinCEPlatform uses this overload to receive the platform name as text in the
        /// StringBuilder.
        /// </summary>
        [DllImport("coredll.dll")]
        internal extern static bool SystemParametersInfo(int iAction, int iParam, System.Text.StringBuilder sParam, int fWinIni);
        #endregion ...Externs...


        #region ...Functions...
        /// <summary>
        /// Reads the platform name into a 200-character buffer and maps it to a Platform value. The
        /// call's result is not checked. If the call fails, the buffer stays empty, matches no
        /// name, and WindowsCE is returned, just as for any unrecognised name.
        /// </summary>
        internal static Platform CheckWinCEPlatform ()
        {
              Platform pfm = Platform.WindowsCE;

            System.Text.StringBuilder buffer = new StringBuilder(200);
            
            SystemParametersInfo (SPI_GETPLATFORMTYPE, 200, buffer, 0);

            string info = buffer.ToString ();

            
            if (info == null)
                return Platform.WindowsCE;
            else if (info == "PocketPC")
                return Platform.PocketPC;
            else if (info == "SmartPhone")
                return Platform.Smartphone;
            else if (info == "IK8560")
                return Platform.IK8560;
            
                if (info == "WindowsCE")
                    return pfm;
                else
                    return Platform.WindowsCE;

        }
        /// <summary>
        /// Only suppresses finalization. TaskBar has no instance fields, so there is nothing to
        /// release.
        /// </summary>
        public void Dispose ()
        {
            // Only called when IDisposable called
            try
            {
                GC.SuppressFinalize(this);
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }

        /// <summary>
        /// Returns Unknown on any OS that is not Windows CE, without calling into coredll.
        /// Otherwise the platform name decides the result.
        /// </summary>
        internal static Platform GetPlatform ()
        {
            
            Platform pfm = Platform.Unknown;
            
            
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
                pfm = CheckWinCEPlatform();   
           
            return pfm;
        }

        /// <summary>
        /// ZOrder is passed as the insert-after handle, with TopMost as -1 and NotTopMost as -2.
        /// SWP_NOMOVE keeps the window's position and changes only its width, height and Z-order.
        /// SWP_SHOWWINDOW also makes the window visible.
        /// </summary>
        public void SetApplicationState (IntPtr hwnd, WindowZOrder ZOrder, int WindowWidth, int WindowHeight)
        {
            try
            {
                // NOTE: Usage warrning.  Do not call the SetApplicationState with
                //       parameter, ZOrder, equal to Notifications.HWND_TOPMOST when
                //       the Taskbar is visible! You can set the window (HWND) to be
                //       TOPMOST, but you must use the HWND_NOTOPMOST flag to change
                //       it back to normal.  When TOPMOST, the Taskbar will not be able
                //       to get focus and after a while the Windows CE compositor will
                //       automatically put the TOPMOST HWND at top of the Taskbar.  For
                //       this reason, be sure and call SetApplicationState() before
                //       changing the Taskbar state visibility.
                SetWindowPos(hwnd, (int)ZOrder, 0, 0, WindowWidth, WindowHeight,
                             (SWP_NOMOVE | SWP_SHOWWINDOW));
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }

        public void SetTaskBarState (TaskBarStates state)
        {
            // FindWindow looks the taskbar up by its window class name alone, with no title.
            IntPtr hwndTaskBar = IntPtr.Zero;


            // Find the Taskbar window
            hwndTaskBar = FindWindow("HHTaskBar", null);
            
            
            // Any state other than the two cases below changes nothing.
            switch (state)
            {
                case TaskBarStates.SHFS_SHOWTASKBAR:
                    // ShowWindow returns whether the window was visible before the call. The work
                    // area therefore shrinks only when a hidden taskbar is now shown, and a
                    // repeated show leaves it alone.
                    if (ShowWindow(hwndTaskBar, SW_SHOW) == false)
                            UpadateWorkArea(true);
                    break;

                case TaskBarStates.SHFS_HIDETASKBAR:
                    // The work area grows back only if the taskbar was visible before this hide,
                    // so a repeated hide cannot add another 26.
                    if (ShowWindow(hwndTaskBar, SW_HIDE) == true)                        
                            UpadateWorkArea(false);
                    break;
            }
        }

        #endregion ...Functions...


        #region ...Methods...

        /// <summary>
        /// Moves the current work area's edges by 26 pixels so it leaves room for the taskbar or
        /// takes that room back. Example with a work area of 0,0,640,480: showing on WindowsCE or
        /// IK8560 writes 0,0,640,454, and on PocketPC writes 0,26,640,454. Hiding after the first
        /// case turns 0,0,640,454 back into 0,0,640,480. Showing on Smartphone or Unknown changes
        /// nothing, while hiding always adds 26.
        /// </summary>
        internal void UpadateWorkArea (bool bShowTaskbar)
        {
            try
            {
                Platform CurrentDevice = GetPlatform();
                
                if (bShowTaskbar == true)
                {

                    Rect wa = new Rect ();
                    // This call replaces the Rect's default values with the current work area. Its
                    // result is not checked, so if it fails the defaults are used instead.
                    SystemParametersInfo(SPI_GETWORKAREA, 0, wa, 0);
                                    
                                    switch (CurrentDevice)
                                    {
                                        case Platform.WindowsCE:    //continue with next case
                                        case Platform.IK8560:


                                            // GetWidth and GetHeight return the right and bottom
                                            // edges. The new rectangle keeps the same right edge
                                            // and moves the bottom up by 26.
                                            Rect newSizeCE = new Rect(0, 0, wa.GetWidth(), wa.GetHeight() - 26);
                                            SystemParametersInfo(SPI_SETWORKAREA, 0, newSizeCE, SPIF_SENDCHANGE);
                                            newSizeCE.Dispose();
                                            break;

                                        case Platform.PocketPC:
                                            // The top is set to 26 and the bottom is also reduced
                                            // by 26, keeping the right edge.
                                            Rect newSizePocketPC = new Rect(0, 26, wa.GetWidth(), (wa.GetHeight() - 26));
                                            SystemParametersInfo(SPI_SETWORKAREA, 0, newSizePocketPC, SPIF_SENDCHANGE);
                                            newSizePocketPC.Dispose();
                                            break;
                                    }
                                    wa.Dispose();

                }
                else
                {
                    Rect wa = new Rect();
                    SystemParametersInfo(SPI_GETWORKAREA, 0, wa, 0);
                    // The bottom is extended by 26, and left and top are set to 0 whatever the
                    // platform.
                    Rect newSize = new Rect(0, 0, wa.GetWidth(), wa.GetHeight() + 26);
                    SystemParametersInfo(SPI_SETWORKAREA, 0, newSize, SPIF_SENDCHANGE);
                    wa.Dispose();
                    newSize.Dispose();
                }
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }
        #endregion ...Methods...

        #region -Structs-

        /// <summary>
        /// Sequential layout of four ints in left, top, right, bottom order, matching the native
        /// RECT that the SystemParametersInfo calls read and write.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class Rect : System.IDisposable
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        /// <summary>
        /// These defaults are overwritten when the Rect is filled by an SPI_GETWORKAREA call.
        /// </summary>
        public Rect ()
        {                        // Set parameter defaults
            try
            {
                this.left = 0;
                this.top = 0;
                this.right = 639;
                this.bottom = 479;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }

        public Rect (int left, int top, int right, int bottom)
        {
            try
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }

        /// <summary>
        /// Only suppresses finalization; the fields are plain ints, so nothing is freed.
        /// </summary>
        public void Dispose ()
        {
            try
            {
                GC.SuppressFinalize(this);
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }

            /// <summary>
            /// Returns the bottom edge, which equals the height only when top is 0. GetWidth
            /// likewise returns the right edge.
            /// </summary>
            public int GetHeight ()
            {
            int retVal;
                try
                {
                    retVal = this.bottom;
                }
                catch (Exception xcp)
                {
                    throw xcp;
                }
                return retVal;
            }

        public int GetLeft ()
        {
            int retVal;
            try
            {
                retVal = this.left;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
            return retVal;
        }

        public int GetTop ()
        {
            int retVal;
            try
            {
                retVal = this.top;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
            return retVal;
        }

        public int GetWidth ()
        {
            int retVal;
            try
            {
                retVal = this.right;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
            return retVal;
        }
        public void SetRect (int left, int top, int right, int bottom)
        {
            try
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }
            catch (Exception xcp)
            {
                throw xcp;
            }
        }
    }

        #endregion -Structs-

        #region ...Enumerations...


        /// <summary>
        /// fuState flag for Show method of the Taskbar.
        /// </summary>
        public enum TaskBarStates
        {
            /// <summary>
            /// SW_HIDE.
            /// </summary>
            SHFS_HIDETASKBAR = 2,

            /// <summary>
            /// SW_SHOW
            /// </summary>
            SHFS_SHOWTASKBAR = 1

        }

        /// <summary>
        /// Determines the Z-Order of the application opening the Taskbar
        /// Also used with SetApplicationState when the Taskbar is visible.
        /// </summary>
        /// <seealso cref="SetTaskBarState" />
        /// <seealso cref="SetApplicationState" />
        public enum WindowZOrder
        {
            /// <summary>
            /// HWND_TOPMOST
            /// </summary>
            /// <seealso cref="SetApplicationState" />
            TopMost = -1,

            /// <summary>
            /// HWND_NOTOPMOST. Use SetTaskBarState if not used with SetApplicationState.
            /// </summary>
            /// <seealso cref="SetTaskBarState" />
            /// <seealso cref="SetApplicationState" />
            NotTopMost = -2
        }
        #endregion ...Enumerations...
    }
}
