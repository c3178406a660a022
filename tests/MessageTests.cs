/*
 * Checks that window messages sent to a form's message handler reach the form's overridden
 * notification methods. Two small subclasses record what the base forms pass them. Each test
 * builds a Message for the handler's window handle, sends it synchronously and then inspects the
 * recorded field.
 */
using System;
using System.Text;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace AldeNix.Tests
{
    public class MessageTests
    {
        class IData90Form : iScanDevLib.frmBaseForm_iData90
        {
            public string Barcode;
            /// <summary>
            /// Only the first n bytes are decoded as UTF-8, so the buffer may be longer than the
            /// scan itself.
            /// </summary>
            public override void OnBarCodeNotify(byte[] data, int n) { Barcode = Encoding.UTF8.GetString(data, 0, n); }
        }

        class MC8090Form : CyteNor.frmBaseForm_MC8090
        {
            public uint Tag;
            public override void OnRFidTagNotify(uint id) { Tag = id; }
        }

        // A barcode notice sent to the handler's window makes the form fetch the scan.
        [Fact]
        public void BarcodeNoticeFetchesTheScan()
        {
            // The scan text is placed in DeviceState before the form exists, and the form fetches
            // it when the notice arrives.
            DeviceState.Set("barcode", "6901234567892");
            using (IData90Form form = new IData90Form())
            {
                // wParam 13 matches the 13-character scan set above, and lParam 3 is the type the
                // test then expects in m_CurrentBarCodeType.
                Message m = Message.Create(form.MsgHandler.Hwnd, (int)iScanDevLib.CustomMessageHandler.WM_BARCODE_NOTIFY, new IntPtr(13), new IntPtr(3));
                MessageWindow.SendMessage(ref m);
                Assert.Equal("6901234567892", form.Barcode);
                Assert.Equal((iScanDevLib.BarCodeType)3, form.m_CurrentBarCodeType);
            }
        }

        // An RFID notice reaches the form; other messages do not.
        [Fact]
        public void RfidNoticeReachesTheForm()
        {
            using (MC8090Form form = new MC8090Form())
            {
                // 0x0401 is any number other than WM_RFID_TAG_NOTIFY. Tag staying 0 shows that the
                // handler passes on only the RFID notice.
                Message other = Message.Create(form.MsgHandler.Hwnd, 0x0401, new IntPtr(5), IntPtr.Zero);
                MessageWindow.SendMessage(ref other);
                Assert.Equal(0u, form.Tag);
                Message m = Message.Create(form.MsgHandler.Hwnd, (int)CyteNor.CustomMessageHandler.WM_RFID_TAG_NOTIFY, new IntPtr(3), IntPtr.Zero);
                MessageWindow.SendMessage(ref m);
                Assert.Equal(3u, form.Tag);
            }
        }
    }
}
