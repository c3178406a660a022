/*
 * Base form of the iData90 screens: it owns the CustomMessageHandler that the scanner driver posts
 * barcode and RFID notices to, fetches a barcode's bytes from the scanner and hands them to
 * OnBarCodeNotify; screens override the two notify methods.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZenbeNia.Device.Scan;

namespace iScanDevLib
{
    public enum BarCodeType : uint
    {
        Unknown = 0
    }

    public class frmBaseForm_iData90 : Form
    {
        public BarCodeType m_CurrentBarCodeType;
        public CustomMessageHandler MsgHandler;

        public frmBaseForm_iData90()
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

    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseFrm : frmBaseForm_iData90
    {
        public string FrmName = "";
    }
}
