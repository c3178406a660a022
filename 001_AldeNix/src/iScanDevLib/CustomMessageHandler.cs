/*
 * Routes two custom window messages from the scanner driver to the base form: a barcode read and
 * an RFID tag notice. For a barcode, WParam carries the data length and LParam the code type. The
 * handler asks the form for the raw bytes, and only if that succeeds does it record the code type
 * on the form and pass the data on. Any other message goes to the default handling.
 */
using System;
using System.Linq;
using Honeywell.DataCollection.WinCE.Decoding;
using ZenbeNia.Device;

namespace iScanDevLib
{
    public class CustomMessageHandler : Microsoft.WindowsCE.Forms.MessageWindow
    {
        public const UInt32 WM_USER = 0x0400;
        /// <summary>
        /// Both ids sit just above WM_USER (0x0400), so this one is 0x040B and the barcode one is
        /// 0x040C.
        /// </summary>
        public const UInt32 WM_RFID_TAG_NOTIFY = (WM_USER + 11); /* Notification from RFID scanner */
        public const UInt32 WM_BARCODE_NOTIFY = (WM_USER + 12); /* Notification from Barcode scanner */

        frmBaseForm_iData90 _BaseForm;

        public int GetBarCodeNotifyMessageId()
        {
            return Convert.ToInt32(WM_BARCODE_NOTIFY);
        }

        public int GetRFidTagNotifyMessageId()
        {
            return Convert.ToInt32(WM_RFID_TAG_NOTIFY);
        }
        public CustomMessageHandler(frmBaseForm_iData90 Frm)
        {
            _BaseForm = Frm;
        }
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            if (msg.Msg == WM_BARCODE_NOTIFY)
            {
                Int32 DataLength = (int)msg.WParam;
                UInt32 dwCodeId = (UInt32)(int)msg.LParam;
                byte[] BarCodeData;

                // DataLength goes in holding the WParam length and is passed by ref, so
                // OnBarCodeNotify receives whatever length GetBarCodeRawData leaves in it.
                if (_BaseForm.GetBarCodeRawData(out BarCodeData, ref DataLength))
                {
                    _BaseForm.m_CurrentBarCodeType = (BarCodeType)dwCodeId;    
                    _BaseForm.OnBarCodeNotify(BarCodeData, DataLength);
                }

                msg.Result = new IntPtr(0);
            }
            else if (msg.Msg == WM_RFID_TAG_NOTIFY)
            {
                UInt32 dwTagCount = (UInt32)(int)msg.WParam;
                _BaseForm.OnRFidTagNotify(dwTagCount);
                msg.Result = new IntPtr(0);
                return;
            }
            else
            {
                base.WndProc(ref msg);
            }
        }

    }



}
