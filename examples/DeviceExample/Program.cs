/*
 * Example of the device SDK (ZenbeNia.Device) on the device stand-in (stubs/device): starts the
 * device, scans one barcode, reads the signal and prints a label with the code. Inputs come from
 * the state folder (DEVICE_STATE_DIR, default ./device-state), what the device was told goes to
 * device.log there.
 */
using System;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Print;
using ZenbeNia.Device.Scan;

namespace DeviceExample
{
    class Program
    {
        static void Main()
        {
            // The online check pings this machine unless told otherwise.
            if (Environment.GetEnvironmentVariable("DEVICE_PING_HOSTS") == null)
                Environment.SetEnvironmentVariable("DEVICE_PING_HOSTS", "127.0.0.1");

            Console.WriteLine("init: " + Sys.Initilize() + ", serial: " + Sys.SerialNumber());
            Scanner.Initilize();
            string code = Scanner.StartScan((ScanType)1);
            Console.WriteLine("scanned: " + (code.Length > 0 ? code : "(nothing)"));
            if (code.Length > 0)
                Scanner.ScanSuccessSound(Scanner._scansoundtype);
            else
                Scanner.ScanErrorsSound();

            int signal = NetworkUtility.Semaphore;
            Console.WriteLine("signal: " + signal + " (" + NetworkUtility.GetSemaphore(signal) + "), online: " + NetworkUtility.CheckCurrentConneting());

            ZKPrinter printer = new ZKPrinter();
            printer.OpenPort();
            printer.CreatePrintPage(50, 30, true);
            printer.DrawPrintText(2, 2, "Scanned " + code);
            printer.DrawPrintLine(2, 8, 48, 8, 1);
            printer.DrawPrintBarcode(2, 10, code, ZKPrinter.BarcodeType.BarcodeCode128, 12, 2, 0);
            Console.WriteLine("printed: " + printer.PrintPage() + (printer.CheckNoPaper() == 1 ? " (no paper)" : ""));
            printer.FreePrintPage();
            printer.ClosePort();
            Scanner.Deinitilize();
            Sys.Deinitilize();
        }
    }
}
