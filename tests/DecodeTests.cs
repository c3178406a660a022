/*
 * xUnit tests that drive DecodeControl and SymbologyConfig through the device state folder.
 * DeviceState.Set and files under DeviceState.Dir give the decoder its barcode, keys and image,
 * and DeviceState.Log is searched for the LED and keybd_event lines it records. The decode results
 * are caught from DecodeEvent into a local DecodeMsg, so each assert reads what the last raised
 * event carried. The tests cover a trigger-held scan typed as keys, a multi-byte barcode, a
 * completion message sent to a message window, symbology ranges, and argument checks on exposure
 * and OCR.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Honeywell.DataCollection.Decoding;
using Honeywell.DataCollection.WinCE.Common;
using Honeywell.DataCollection.WinCE.Decoding;
using Message = Microsoft.WindowsCE.Forms.Message;
using MessageWindow = Microsoft.WindowsCE.Forms.MessageWindow;
using Xunit;

namespace AldeNix.Tests
{
    public class DecodeTests
    {
        // With the trigger held, the barcode in front of the imager is decoded, raised, shown and typed.
        [Fact]
        public void DecodeControlScansTheBarcode()
        {
            DeviceState.Reset();
            using (Form form = new Form())
            using (DecodeControl dc = new DecodeControl())
            {
                form.Controls.Add(dc);
                form.Show();
                dc.AutoSounds = false;
                dc.VirtualKeyMode = true;
                dc.VirtualKeyTerm = VirtualKeyTermEnum.VK_ENTER;
                DecodeBase.DecodeMsg got = new DecodeBase.DecodeMsg();
                dc.DecodeEvent += (s, e) => got = e.DecodeResults;
                // The first line of the barcode value is the message, and the second holds the
                // code id, AIM letter and modifier, as the asserts read them: "Ab1\ndE0" gives
                // "Ab1", d, E and 0.
                DeviceState.Set("barcode", "Ab1\ndE0");
                DeviceState.Set("keys", "0xC1 300");
                // There is one byte per pixel of a 752 by 480 frame. The last byte, 0x0A, comes
                // back as the red value of pixel (751, 479), so the image keeps its size and row
                // order.
                byte[] frame = new byte[752 * 480];
                frame[frame.Length - 1] = 0x0A;
                File.WriteAllBytes(Path.Combine(DeviceState.Dir, "image"), frame);
                dc.ScanBarcode();
                Assert.Equal(Result.RESULT_SUCCESS, got.rResult);
                Assert.Equal("Ab1", got.pchMessage);
                Assert.Equal("d", got.chCodeID);
                Assert.Equal("E", got.chSymLetter);
                Assert.Equal("0", got.chSymModifier);
                Assert.Equal("Ab1", dc.Text);
                int size = 0;
                using (Bitmap image = (Bitmap)dc.GetLastImage(ref size, new LastImageAttributes()))
                    Assert.Equal(0x0A, image.GetPixel(751, 479).R);
                // VirtualKeyMode types the barcode, and the log must show the key sequence ending
                // with the terminator chosen by VirtualKeyTerm.
                string log = DeviceState.Log;
                Assert.Contains("LED green on", log);
                Assert.Contains("LED red off", log);
                Assert.Contains("keybd_event 0x10 down\nkeybd_event 0x41 down\nkeybd_event 0x41 up\nkeybd_event 0x10 up\nkeybd_event 0x42 down", log);
                Assert.Contains("keybd_event 0x31 up\nkeybd_event 0x0D down\nkeybd_event 0x0D up", log);

                // With nothing in front of the imager there is no decode.
                dc.TriggerKey = TriggerKeyEnum.TK_NONE;
                // The event is raised on a failed decode too, with RESULT_ERR_NODECODE, and Text
                // keeps the last good barcode.
                dc.ScanTimeout = 200;
                dc.ScanBarcode();
                Assert.Equal(Result.RESULT_ERR_NODECODE, got.rResult);
                Assert.Equal("Ab1", dc.Text);
            }
        }

        // Under a multi-byte code page a barcode has fewer characters than bytes; each character is typed once.
        [Fact]
        public void MultiByteBarcodeIsTypedByCharacter()
        {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            // The UI culture is changed for this test only and put back in finally, so other tests
            // keep their own.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            try
            {
                using (DecodeControl dc = new DecodeControl())
                {
                    DeviceState.Reset();
                    dc.AutoSounds = false;
                    dc.VirtualKeyMode = true;
                    dc.TriggerKey = TriggerKeyEnum.TK_NONE;
                    DecodeBase.DecodeMsg got = new DecodeBase.DecodeMsg();
                    dc.DecodeEvent += (s, e) => got = e.DecodeResults;
                    // Code page 936 stores 箱 in two bytes and A in one, so three bytes must come
                    // back as the two characters.
                    File.WriteAllBytes(Path.Combine(DeviceState.Dir, "barcode"), Encoding.GetEncoding(936).GetBytes("箱A"));
                    dc.ScanBarcode();
                    Assert.Equal("箱A", got.pchMessage);
                    Assert.Contains("keybd_event 0x41 down", DeviceState.Log);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        // The completion of a non-blocking decode, sent to the decoder's message window, raises the barcode.
        [Fact]
        public void DecodeCompleteMessageRaisesTheBarcode()
        {
            using (DecodeControl dc = new DecodeControl())
            using (LocalMsgWindow window = new LocalMsgWindow(dc))
            {
                dc.AutoSounds = false;
                DecodeBase.DecodeMsg got = new DecodeBase.DecodeMsg();
                dc.DecodeEvent += (s, e) => got = e.DecodeResults;
                DeviceState.Set("barcode", "PN-4711\nbE0");
                // SendMessage runs the owning window's WndProc on this thread, so the event has
                // run before the asserts.
                Message m = Message.Create(window.Hwnd, 0x36E7, IntPtr.Zero, IntPtr.Zero);
                MessageWindow.SendMessage(ref m);
                Assert.Equal(Result.RESULT_SUCCESS, got.rResult);
                Assert.Equal("PN-4711", got.pchMessage);
                Assert.Equal("b", got.chCodeID);
            }
        }

        // A symbology's configuration is read, changed and written, within its range and type.
        [Fact]
        public void SymbologyConfigKeepsRangesAndTypes()
        {
            using (DecodeControl dc = new DecodeControl())
            {
                SymbologyConfig code128 = new SymbologyConfig(SymID.SYM_CODE128);
                code128.minLength = 6;
                code128.maxLength = 40;
                code128.WriteConfig();
                // A new SymbologyConfig starts at 0 and only shows the written 6 and 40 after
                // ReadConfig with ST_CURRENT.
                SymbologyConfig read = new SymbologyConfig(SymID.SYM_CODE128);
                Assert.Equal(0, read.minLength);
                read.ReadConfig(SetupType.ST_CURRENT);
                Assert.Equal(6, read.minLength);
                Assert.Equal(40, read.maxLength);
                // 81 is out of range, and 80 is the default seen after SetToDefaults. EAN-13
                // rejects minLength as unsupported, not as a range error.
                DecodeException e = Assert.Throws<DecodeException>(() => read.maxLength = 81);
                Assert.Equal(Result.RESULT_ERR_PARAMETER, e.ResultCode);
                e = Assert.Throws<DecodeException>(() => new SymbologyConfig(SymID.SYM_EAN13).minLength = 8);
                Assert.Equal(Result.RESULT_ERR_UNSUPPORTED, e.ResultCode);
                dc.EnableSymbology(SymID.SYM_CODE128, false);
                Assert.False(dc.IsSymbologyEnabled(SymID.SYM_CODE128));
                // SetToDefaults also re-enables the symbology switched off by EnableSymbology.
                read.SetToDefaults();
                read.ReadConfig(SetupType.ST_CURRENT);
                Assert.Equal(80, read.maxLength);
                Assert.True(dc.IsSymbologyEnabled(SymID.SYM_CODE128));
            }
        }

        // Exposure settings go in pairs and OCR needs all its strings; both reach the decoder when right.
        [Fact]
        public void ExposureAndOcrCheckTheirArguments()
        {
            using (DecodeControl dc = new DecodeControl())
            {
                // A null array, an odd count that can't form pairs, and a null or 129-character
                // OCR template are each a parameter error.
                Assert.Equal(Result.RESULT_ERR_PARAMETER, Assert.Throws<DecodeException>(() => dc.GetExposureSettings(null, 0)).ResultCode);
                Assert.Equal(Result.RESULT_ERR_PARAMETER, Assert.Throws<DecodeException>(() => dc.SetExposureSettings(new int[3], 3)).ResultCode);
                Assert.Equal(Result.RESULT_ERR_PARAMETER, Assert.Throws<DecodeException>(() => dc.SetupOCR(OCRMode.OCR_A, null, "", "", "")).ResultCode);
                Assert.Equal(Result.RESULT_ERR_PARAMETER, Assert.Throws<DecodeException>(() => dc.SetupOCR(OCRMode.OCR_A, new string('d', 129), "", "", "")).ResultCode);
                dc.SetExposureSettings(new[] { (int)ExposureSettings.ES_FIXED_FRAME_RATE, 300 }, 2);
                // The setting id sits in the even slot, and GetExposureSettings overwrites the
                // placeholder 0 after it with 300.
                int[] pairs = { (int)ExposureSettings.ES_FIXED_FRAME_RATE, 0 };
                dc.GetExposureSettings(pairs, 2);
                Assert.Equal(300, pairs[1]);
                dc.SetupOCR(OCRMode.OCR_B, "dddd", "", "", "");
                OCRMode font = OCRMode.OCR_DISABLED;
                string template = "", g = "", h = "", check = "";
                dc.GetSetupOCR(ref font, ref template, ref g, ref h, ref check);
                Assert.Equal(OCRMode.OCR_B, font);
                Assert.Equal("dddd", template);
            }
        }
    }
}
