/*
 * Routes barcode and RFID notification messages sent to a hidden window into the owning form.
 * WndProc matches the message id, fetches scan data through the form and calls its notify handler;
 * any other message goes to the base window.
 */
using System;
using Microsoft.WindowsCE.Forms;

namespace CyteNor
{
    public class CustomMessageHandler : MessageWindow
    {
        public const uint WM_USER = 0x0400;
        /// <summary>
        /// Offsets from WM_USER keep these ids clear of system message numbers.
        /// </summary>
        public const uint WM_RFID_TAG_NOTIFY = WM_USER + 11;
        public const uint WM_BARCODE_NOTIFY = WM_USER + 12;
       
        public int GetBarCodeNotifyMessageId(){
            return (int)WM_BARCODE_NOTIFY;
        }
		
        public int GetRFidTagNotifyMessageId()
        {
            return (int)WM_RFID_TAG_NOTIFY;
        }

        private frmBaseForm_MC8090 _BaseForm;

        public CustomMessageHandler(frmBaseForm_MC8090 Frm)
        {
            _BaseForm = Frm;
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_BARCODE_NOTIFY)
            {
               
                int nBarcodeLength = (int)msg.WParam;
                // Casting through int keeps the bit pattern, so a negative LParam becomes a large
                // uint.
                uint nBarcodeType = (uint)(int)msg.LParam;
                
                byte[] pBarcode;
                // The form may change nBarcodeLength through ref; if fetching fails, the form is not
                // notified.
                if (_BaseForm.GetBarCodeRawData(out pBarcode, ref nBarcodeLength))
                {
                    // Set before OnBarCodeNotify so the handler sees this scan's type.
                    _BaseForm.m_CurrentBarCodeType = (BarCodeType)nBarcodeType;
                    _BaseForm.OnBarCodeNotify(pBarcode, nBarcodeLength);
                }
                msg.Result = (IntPtr)0;
            }
            else if (msg.Msg == WM_RFID_TAG_NOTIFY)
            {
                uint nRFidTagId = (uint)(int)msg.WParam;
                _BaseForm.OnRFidTagNotify(nRFidTagId);

                msg.Result = (IntPtr)0;
            }
            else
                base.WndProc(ref msg);
        }
    }
}
