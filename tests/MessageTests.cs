using System;
using System.IO;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace AldeNix.Tests
{
    public class MessageTests
    {
        class ScanForm : iScanDevLib.frmBaseForm_iData90
        {
            public string Barcode;
            public uint Tags;
            public override void OnBarCodeNotify(byte[] data, int n) { Barcode = System.Text.Encoding.UTF8.GetString(data, 0, n); }
            public override void OnRFidTagNotify(uint id) { Tags = id; }
        }

        // J9: a notice sent to the handler's window reaches the base form, which fetches the data.
        [Fact]
        public void RfidNoticeReachesTheForm()
        {
            using (ScanForm form = new ScanForm())
            {
                Message m = Message.Create(form.MsgHandler.Hwnd, (int)iScanDevLib.CustomMessageHandler.WM_RFID_TAG_NOTIFY, new IntPtr(3), IntPtr.Zero);
                MessageWindow.SendMessage(ref m);
                Assert.Equal(3u, form.Tags);
            }
        }
    }
}
