/*
 * Reports and switches the terminal's screen orientation. Portrait versus landscape is judged from
 * the primary screen bounds, the size is matched to one of two known panels by width plus height,
 * and rotation toggles the orientation through the native display-settings call, first reading the
 * current value and then applying the flipped one.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenbeNia.Device.Core
{
    public class ScreenRotate
    {
        private const int T20SCREENWIDTH = 240;
        private const int T28SCREENWIDTH = 320;
        private const int T20SCREENHEIGHT = 320;
        private const int T28SCREENHEIGHT = 480;

        public static Size T20ScreenSize
        {
            get { return new Size(T20SCREENWIDTH, T20SCREENHEIGHT); }
        }

        public static Size T20ScreenSizeR90
        {
            get { return new Size(T20SCREENHEIGHT, T20SCREENWIDTH); }
        }

        public static Size T28ScreenSize
        {
            get { return new Size(T28SCREENWIDTH, T28SCREENHEIGHT); }
        }

        public static Size T28ScreenSizeR90
        {
            get { return new Size(T28SCREENHEIGHT, T28SCREENWIDTH); }
        }

        /// <summary>
        /// A square screen counts as landscape, since only width below height is treated as
        /// portrait.
        /// </summary>
        public static bool ISDisplayVitcalScreen
        {
            get
            {
                Size size = Screen.PrimaryScreen.Bounds.Size;
                return size.Width < size.Height;
            }
        }

        public static Size GetCurrentScreenSize()
        {
            Size size = Screen.PrimaryScreen.Bounds.Size;
            // A 240x320 panel sums to 560 and a 320x480 panel to 800 in either orientation; any
            // other sum falls back to the smaller panel's size.
            int sum = size.Width + size.Height;
            if (ISDisplayVitcalScreen)
            {
                if (sum == 560)
                {
                    return T20ScreenSize;
                }
                if (sum == 800)
                {
                    return T28ScreenSize;
                }
                return T20ScreenSize;
            }
            if (sum == 560)
            {
                return T20ScreenSizeR90;
            }
            if (sum == 800)
            {
                return T28ScreenSizeR90;
            }
            return T20ScreenSizeR90;
        }

        public static void RotateScreen()
        {
            DEVMODE devMode = default(DEVMODE);
            // dmSize must hold the structure size before the call so the system knows which layout
            // it receives.
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            // DM_DISPLAYORIENTATION
            devMode.dmFields = 0x800000;
            // CDS_TEST: read the current orientation
            PosModule.ChangeDisplaySettingsEx(null, ref devMode, IntPtr.Zero, 2, IntPtr.Zero);
            devMode.dmFields = 0x800000;
            // Toggles the value read by the test call: 0 becomes 1, and 1 or any other non-zero
            // orientation becomes 0, so repeated calls alternate only between 0 and 1.
            devMode.dmDisplayOrientation = devMode.dmDisplayOrientation != 0 ? 0 : 1;
            // Flag 0 applies the new orientation immediately.
            PosModule.ChangeDisplaySettingsEx(null, ref devMode, IntPtr.Zero, 0, IntPtr.Zero);
        }

        /// <summary>
        /// Calls RotateScreen at most once, so portrait is reached only if that single toggle
        /// leaves width below height.
        /// </summary>
        public static void SetScreenDisplayVitycal()
        {
            if (!ISDisplayVitcalScreen)
            {
                RotateScreen();
            }
        }

        public ScreenRotate()
        {
        }
    }
}
