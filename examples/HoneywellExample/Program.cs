// Example: the Honeywell helpers and decoder on the device stand-in (stubs/device). It prints the
// device's facts, watches device events for a few seconds, and scans one barcode. Put inputs in
// the state folder (DEVICE_STATE_DIR) first, e.g. "barcode" and "events"; see the README.
using System;
using System.Threading;
using System.Windows.Forms;
using Honeywell.DataCollection.Decoding;
using Honeywell.DataCollection.WinCE.Decoding;
using Honeywell.EventNotification;
using Honeywell.PDTDevice;

namespace HoneywellExample
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("Serial number: " + UtilMethods.GetSerialNumber());
            Console.WriteLine("Kernel version: " + UtilMethods.GetKernelVersion());
            Console.WriteLine("Battery: " + UtilMethods.GetBatteryLife() + "%, AC line: " + UtilMethods.GetACLineStatus());

            NotificationWindow events = new NotificationWindow(null);
            events.DeviceEvent += (s, e) => Console.WriteLine("Device event: " + e.DeviceResults.type + " " + e.DeviceResults.message);
            events.StartEventMonitor(new PDTEventList(true));
            Thread.Sleep(3000);

            using (Form form = new Form())
            using (DecodeControl scanner = new DecodeControl())
            {
                form.Controls.Add(scanner);
                form.Show();
                scanner.AutoSounds = false;
                scanner.TriggerKey = TriggerKeyEnum.TK_NONE;
                scanner.ScanTimeout = 2000;
                scanner.DecodeEvent += (s, e) => Console.WriteLine("Decode: " + e.DecodeResults.rResult + " \"" + e.DecodeResults.pchMessage
                    + "\" code id " + e.DecodeResults.chCodeID + ", AIM " + e.DecodeResults.chSymLetter + e.DecodeResults.chSymModifier);
                scanner.ScanBarcode();
                Console.WriteLine("Shown: " + scanner.Text);
            }
            events.StopEventMonitor();
        }
    }
}
