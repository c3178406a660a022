/*
 * Drives the device SDK's system, scanner, sound, printer and screen classes against the shared
 * device state folder and checks each call by the exact lines it appends to the device log. Each
 * test sets the state files its calls read, resets the log, makes its calls in order and compares
 * the whole log, so a missing, extra or reordered device command fails it. Tests that change
 * shared state, such as the platform file, the scanner sound field or the shortcut file, put it
 * back in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZenbeNia.Device;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Print;
using ZenbeNia.Device.Scan;

namespace AldeNix.Tests
{
    /// <summary>
    /// The device SDK (002_ZenbeNiaDevice) on the device stand-in: system, scanner, sounds, printer, screen.
    /// </summary>
    public class DeviceSdkTests
    {
        [Fact]
        public void Sys_ReadsTheDeviceAndTellsItWhatToDo()
        {
            DeviceState.Reset();
            DeviceState.Set("platform", "1");
            DeviceState.Set("serial", "SN-0042");
            DeviceState.Set("imsi", "460001234567890");
            DeviceState.Set("windows", "HHTaskBar\tTaskbar");

            // Platform 1 is accepted: Initilize returns 1 and logs SpHardWareInit.
            Assert.Equal(1, Sys.Initilize());
            Assert.Equal("SN-0042", Sys.SerialNumber());
            Assert.Equal("460001234567890", Sys.GetSimCardImsi());
            // The time is logged to the millisecond, so the 10 ms of this DateTime shows as .010.
            Assert.True(Sys.SetSystemTime(new DateTime(2024, 5, 6, 7, 8, 9, 10)));
            Sys.LCDClose();
            Sys.SpSetLCDBackLight(2);
            // SetCurrentIM and GetCurrentIM round-trip the value 2 through the device, and the
            // read adds no log line.
            Assert.Equal(1, Sys.SetCurrentIM(2));
            int im = 0;
            Assert.Equal(1, Sys.GetCurrentIM(ref im));
            Assert.Equal(2, im);
            Sys.ShowControlPanel((ControlPanelProperties)2);
            // Hiding the task bar finds HHTaskBar in the windows list set above and logs
            // ShowWindow with 0.
            Sys.TastBarVisible(false);
            // SetVibrate(2) logs SpSingleVibrate twice, once per count, as the expected log shows.
            Sys.SetVibrate(2);
            Sys.SetBeeper(1);
            Sys.EnterSleep();
            Sys.ShutDownPower();

            // Only commands sent to the device appear here; the serial number, IMSI and IM reads
            // add nothing.
            Assert.Equal("SpHardWareInit\nSpSetTime 2024-05-06 07:08:09.010\nSpCloseLCD\nSpSetLCDBackLight 2\nSpSetCurrentIM 2\n" +
                "SpCallControlPanel 2\nShowWindow HHTaskBar 0\nSpSingleVibrate\nSpSingleVibrate\nSpBeeper 1\nSpSleep\nSpPowerOffSystem\n",
                DeviceState.Log);
        }

        [Fact]
        public void Sys_Initilize_RefusesAnUnsupportedPlatform()
        {
            DeviceState.Reset();
            DeviceState.Set("platform", "0");
            try
            {
                // With platform 0 Initilize throws before sending anything, so the log stays
                // empty.
                Assert.Throws<Exception>(() => Sys.Initilize());
                Assert.Equal("", DeviceState.Log);
            }
            finally
            {
                // The state folder is shared by the whole run, so platform 1 is restored for the
                // other tests.
                DeviceState.Set("platform", "1");
            }
        }

        [Fact]
        public void Sys_SetShortcut_WritesItsLineOnce()
        {
            // \ResidentFlash\SHOTCUT.txt is /ResidentFlash/SHOTCUT.txt under MONO_IOMAP=all.
            string dir = "/ResidentFlash", file = dir + "/SHOTCUT.txt";
            // Whether the folder and the file already existed is recorded first, so that finally
            // can put the file system back as it was.
            bool made = !Directory.Exists(dir);
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            Directory.CreateDirectory(dir);
            try
            {
                Assert.True(Sys.SetShortcut("DeviceTest"));
                // A second call must still leave a single matching line, so a repeated SetShortcut
                // doesn't append a duplicate.
                Assert.True(Sys.SetShortcut("DeviceTest"));
                string[] lines = File.ReadAllLines(file);
                // The program path joins the base directory, stripped of its trailing slash, and
                // the friendly name with a backslash.
                string program = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\\" + AppDomain.CurrentDomain.FriendlyName;
                Assert.Single(lines, line => line == @"\windows\桌面\DeviceTest.lnk" + "\t\"" + program + "\"");
            }
            finally
            {
                // A file that existed is rewritten with its old text; a folder made by this test
                // is removed whole; otherwise only the new file is deleted.
                if (before != null)
                    File.WriteAllText(file, before);
                else if (made)
                    Directory.Delete(dir, true);
                else
                    File.Delete(file);
            }
        }

        [Fact]
        public void Scanner_ReturnsTheScannedBarcodeAndReminds()
        {
            DeviceState.Reset();
            DeviceState.Set("barcode", "6901234567892");

            Assert.Equal(1, Scanner.Initilize());
            // A scan of type 1 returns the barcode and logs SpScanReminder 1 after it; the
            // two-dimension scan with None returns an empty string, logs SpStartScan (nothing) and
            // no reminder.
            Assert.Equal("6901234567892", Scanner.StartScan((ScanType)1));
            Assert.Equal("", Scanner.StartScanDim2(ScanType.None));
            // Enabling type 14 is logged as SpSetScanCode 14 1 0.
            Assert.True(Scanner.SetScanBarcodeType((BarcodeType)14, true));
            Scanner.Deinitilize();

            Assert.Equal("SpScanPwrOn\nSpStartScan 6901234567892\nSpScanReminder 1\nSpStartScan (nothing)\nSpSetScanCode 14 1 0\nSpScanPwrOff\n",
                DeviceState.Log);
        }

        [Theory]
        [InlineData(ScanSoundType.Sound, "PlaySound memory 124 bytes 0x5\n", "PlaySound memory 124 bytes 0x5\n")]
        [InlineData(ScanSoundType.Beep, "SpBeeper 1\n", "SpBeeper 0\n")]
        [InlineData(ScanSoundType.Motor, "SpSingleVibrate\n", "SpSingleVibrate\n")]
        [InlineData(ScanSoundType.BeepAndMotor, "SpBeeper 1\nSpSingleVibrate\n", "SpBeeper 0\nSpSingleVibrate\n")]
        [InlineData(ScanSoundType.SoundAndMotor, "PlaySound memory 124 bytes 0x5\nSpSingleVibrate\n", "PlaySound memory 124 bytes 0x5\nSpSingleVibrate\n")]
        public void Scanner_SoundsFollowTheSoundType(ScanSoundType type, string success, string error)
        {
            // ScanErrorsSound takes no argument and reads the static _scansoundtype, so the field
            // is set for that call and restored afterwards.
            ScanSoundType kept = Scanner._scansoundtype;
            try
            {
                DeviceState.Reset();
                // The Beep types log SpBeeper 1 on success and SpBeeper 0 on error, while the
                // sound and motor output is the same for both.
                Scanner.ScanSuccessSound(type);
                Assert.Equal(success, DeviceState.Log);
                DeviceState.Reset();
                Scanner._scansoundtype = type;
                Scanner.ScanErrorsSound();
                Assert.Equal(error, DeviceState.Log);
            }
            finally
            {
                Scanner._scansoundtype = kept;
            }
        }

        // ScanEmpty.wav beside the library (tests/AldeNix.Tests.csproj puts it there) is played, not the built-in one.
        [Fact]
        public void Scanner_PlaysTheSoundFileBesideTheLibrary()
        {
            DeviceState.Reset();
            Scanner.ScanWainingSound();
            // The path played is the base directory with its trailing slash trimmed plus
            // ScanEmpty.wav.
            Assert.Equal("PlaySound " + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/ScanEmpty.wav 0x20001\n", DeviceState.Log);
        }

        [Fact]
        public void SoundPlay_PlaysEmbeddedSoundsAndFiles()
        {
            string wav = Path.Combine(DeviceState.Dir, "beep.wav");
            // The embedded resource is copied to a file in the state folder before Reset, so the
            // log holds only the two plays.
            using (Stream s = typeof(SoundPlay).Assembly.GetManifestResourceStream("ZenbeNia.Device.Resources.scanempty.wav"))
            using (FileStream f = File.Create(wav))
                s.CopyTo(f);
            DeviceState.Reset();

            SoundPlay.Play(SoundType.ScanEmpty);
            SoundPlay.Play(wav);

            // The enum value plays from memory, the path plays the file.
            Assert.Equal("PlaySound memory 124 bytes 0x5\nPlaySound " + wav + " 0x20001\n", DeviceState.Log);
        }

        [Fact]
        public void ZKPrinter_PrintsAPageOnTheBluetoothPort()
        {
            DeviceState.Reset();
            // Port 7 is opened at 115200 baud, as the first log line shows.
            DeviceState.Set("bth_com", "7");
            DeviceState.Set("paper", "1");
            DeviceState.Set("cover", "0");
            ZKPrinter printer = new ZKPrinter();

            Assert.True(printer.OpenPort());
            // With paper set to 1 and cover set to 0, both checks return 0.
            Assert.Equal(0, printer.CheckNoPaper());
            Assert.Equal(0, printer.CheckCoverOpened());
            Assert.True(printer.CreatePrintPage(50, 30, true));
            printer.DrawPrintText(2, 2, "Box 17");
            printer.DrawPrintLine(2, 8, 48, 8, 1);
            printer.DrawPrintRectangle(1, 1, 49, 29, 2);
            Assert.True(printer.DrawPrintBarcode(2, 10, "BX17", ZKPrinter.BarcodeType.BarcodeCode39, 12, 2, 0));
            Assert.True(printer.PrintPage());
            printer.FreePrintPage();
            printer.ClosePort();

            // Each draw call logs one line, and the print line counts the four drawn items, text,
            // line, rectangle and barcode; Code39 is written as 1.
            Assert.Equal("zp_open 7 115200\nzp_page_create 50 30 1\nzp_draw_text 2 2 Box 17\nzp_draw_line 2 8 48 8 1\n" +
                "zp_draw_rect 1 1 49 29 2\nzp_draw_barcode 2 10 BX17 1 12 2 0\nzp_page_print 4 items -> 1\nzp_page_free\nzp_close\n",
                DeviceState.Log);
        }

        [Fact]
        public void ScreenRotate_ReportsTheScreenAndRotatesIt()
        {
            DeviceState.Reset();
            DeviceState.Set("orientation", "0");
            Size screen = Screen.PrimaryScreen.Bounds.Size;
            // The expected size depends on the display, so the test first requires a landscape
            // screen.
            Assert.True(screen.Width > screen.Height, "xvfb-run's screen is landscape");

            Assert.False(ScreenRotate.ISDisplayVitcalScreen);
            // The expected value is chosen by the display: width plus height equal to 800 expects
            // T28ScreenSizeR90, any other sum T20ScreenSizeR90.
            Assert.Equal(screen.Width + screen.Height == 800 ? ScreenRotate.T28ScreenSizeR90 : ScreenRotate.T20ScreenSizeR90,
                ScreenRotate.GetCurrentScreenSize());
            ScreenRotate.SetScreenDisplayVitycal();
            ScreenRotate.RotateScreen();

            // Setting vertical logs orientation 1, and the following RotateScreen logs orientation
            // 0.
            Assert.Equal("ChangeDisplaySettingsEx orientation 1\nChangeDisplaySettingsEx orientation 0\n", DeviceState.Log);
        }
    }
}
