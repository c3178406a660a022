/*
 * Base form of the MC8090 screens: it owns the CustomMessageHandler that the scanner driver posts
 * barcode and RFID notices to, fetches a barcode's bytes from the scanner and hands them to
 * OnBarCodeNotify; screens override the two notify methods.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZenbeNia.Device.Scan;

namespace CyteNor
{
    public enum BarCodeType : uint
    {
        Unknown = 0
    }

    public class frmBaseForm_MC8090 : Form
    {
        public BarCodeType m_CurrentBarCodeType;
        public CustomMessageHandler MsgHandler;

        public frmBaseForm_MC8090()
        {
            MsgHandler = new CustomMessageHandler(this);
        }

        /// <summary>
        /// 从扫描头取条码数据
        /// </summary>
        public bool GetBarCodeRawData(out byte[] data, ref int n)
        {
            data = Encoding.UTF8.GetBytes(Scanner.StartScanDim2(ScanType.None));
            n = data.Length;
            return n > 0;
        }

        public virtual void OnBarCodeNotify(byte[] data, int n)
        {
        }

        public virtual void OnRFidTagNotify(uint id)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                MsgHandler.Dispose();
            base.Dispose(disposing);
        }
    }
}
