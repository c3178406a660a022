/*
 * Gives the serial port number of the Bluetooth printer as reported by PosModule.SpGetBthCom.
 */
namespace ZenbeNia.Device.Print
{
    public class Printer
    {
        /// <summary>
        /// 蓝牙打印机的串口号
        /// </summary>
        public static int GetBthPrinterCom()
        {
            return PosModule.SpGetBthCom();
        }
    }
}
