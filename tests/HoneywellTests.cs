/*
 * Tests the Honeywell device classes against the device state folder: the event monitor, the trace
 * log, utility reads and writes, window lookups, the task bar and the keyboard hook window. Event
 * tests go through Monitor, which starts a NotificationWindow, hands the body a function returning
 * the next DeviceEvent and stops the monitor afterwards; writing the events or power file in the
 * state folder is what makes the monitor raise an event. The other tests set state files, call a
 * class directly and check return values, or look for lines in the device log with Contains, so
 * other log lines don't fail them.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.DataCollection.WinCE.Common;
using Honeywell.EventNotification;
using Honeywell.Logger;
using Honeywell.PDTDevice;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace AldeNix.Tests
{
    public class HoneywellTests
    {
        // Starts a monitor on the listed events (all by default), runs the body with the events it raises, stops it.
        static void Monitor(Action<Func<DeviceEventMsg>> body, PDTEventList list = null)
        {
            // Events go into a blocking collection so that the test thread can wait for each one
            // with a timeout, whichever thread raises it.
            var seen = new BlockingCollection<DeviceEventMsg>();
            var win = new NotificationWindow(null);
            win.DeviceEvent += (s, e) => seen.Add(e.DeviceResults);
            win.StartEventMonitor(list ?? new PDTEventList(true));
            // Gives the monitor time to start before the body writes the state files it has to
            // see.
            Thread.Sleep(300);
            try
            {
                body(() =>
                {
                    DeviceEventMsg m;
                    // Waits up to five seconds per event; on a timeout the message lists the files
                    // still in the state folder.
                    Assert.True(seen.TryTake(out m, 5000), "no device event; left: " + string.Join(",", System.IO.Directory.GetFiles(DeviceState.Dir)));
                    return m;
                });
            }
            finally
            {
                win.StopEventMonitor();
                // Pauses after the stop so that the next test's monitor on the same folder doesn't
                // start while this one may still be finishing.
                Thread.Sleep(700);
            }
        }

        // A power key on the device and a resume broadcast reach DeviceEvent.
        [Fact]
        public void PowerKeyAndResumeReachDeviceEvent()
        {
            Monitor(next =>
            {
                // Writing the events file raises the named event; the power key arrives with both
                // its type and the text POWERKEY_PUSHED.
                DeviceState.Set("events", "PowerKeyNotifyEvent");
                DeviceEventMsg m = next();
                Assert.Equal(PDTEventType.EVENT_POWERKEY_PUSHED, m.type);
                Assert.Equal("POWERKEY_PUSHED", m.message);
                // The power file carries broadcasts, and RESUME arrives as EVENT_PBT_RESUME.
                DeviceState.Set("power", "RESUME");
                Assert.Equal(PDTEventType.EVENT_PBT_RESUME, next().type);
            });
        }

        // EventThread waits on the opposite event of each state it holds, so states toggle.
        [Fact]
        public void EventThreadTogglesItsStates()
        {
            Monitor(next =>
            {
                // The eight names pair by index with the eight expected types, and each is written
                // and awaited before the next, so the states are hit in this order.
                string[] raise = { "BackLightAcLineStatusOnEvent", "BackLightAcLineStatusOffEvent", "BackLightOnNotifyEvent",
                    "BackLightOffNotifyEvent", "NumLockOnNotifyEvent", "NumLockOffNotifyEvent", "CapsLockOnNotifyEvent", "HHPBattData" };
                PDTEventType[] expect = { PDTEventType.EVENT_ACPOWER_ON, PDTEventType.EVENT_ACPOWER_OFF, PDTEventType.EVENT_BACKLIGHT_ON,
                    PDTEventType.EVENT_BACKLIGHT_OFF, PDTEventType.EVENT_NUMLOCK_ON, PDTEventType.EVENT_NUMLOCK_OFF, PDTEventType.EVENT_CAPSLOCK_ON,
                    PDTEventType.EVENT_BATTERY_CHANGED };
                for (int i = 0; i < raise.Length; i++)
                {
                    DeviceState.Set("events", raise[i]);
                    Assert.Equal(expect[i], next().type);
                }
            });
        }

        // Events and broadcasts of a kind left out of the list raise nothing.
        [Fact]
        public void UnlistedEventsRaiseNothing()
        {
            // Starts from all events and turns off only the power key and power broadcast kinds.
            var list = new PDTEventList(true) { systemEventPowerKey = false, systemEventPowerBroadcast = false };
            Monitor(next =>
            {
                DeviceState.Set("power", "RESUME");
                // Leaves a second for an unwanted RESUME event to arrive before the next write.
                Thread.Sleep(1000);
                // The power key line comes first, so getting the battery event as the first event
                // shows that both excluded kinds were dropped.
                DeviceState.Set("events", "PowerKeyNotifyEvent\nHHPBattData");
                Assert.Equal(PDTEventType.EVENT_BATTERY_CHANGED, next().type);
            }, list);
        }

        // QueueThread skips short messages and keeps reading after its read timeouts.
        [Fact]
        public void QueueThreadSkipsShortMessagesAndOutlastsTimeouts()
        {
            Monitor(next =>
            {
                // Waits before writing, so the event below also shows that reading goes on after
                // the monitor's read timeouts.
                Thread.Sleep(1200);
                // The power file holds two lines, and the one event expected from it is the
                // suspend transition.
                DeviceState.Set("power", "6\nTRANSITION suspend");
                DeviceEventMsg m = next();
                Assert.Equal(PDTEventType.EVENT_PBT_TRANSITION, m.type);
                Assert.Equal(PowerBroadcastFlags.POWER_STATE_SUSPEND, m.queueData.pbt.Flags);
                // The transition arrives with the suspend flag and a length of 16.
                Assert.Equal(16, m.queueData.pbt.Length);
            });
        }

        // The log file is opened, written with timed lines and closed.
        [Fact]
        public void TraceWritesTimedLines()
        {
            string path = Path.Combine(DeviceState.Dir, "trace.log");
            var trace = new PDTTrace();
            trace.Open(path);
            trace.WriteLine("scan started");
            trace.Close();
            // Three lines are expected: an open marker, the written line and a close marker.
            string[] lines = File.ReadAllLines(path);
            Assert.Contains("LOG FILE OPENED", lines[0]);
            Assert.EndsWith(" scan started", lines[1]);
            // Whatever precedes " scan started" must parse as a DateTime, so the written line
            // starts with its time.
            Assert.True(DateTime.TryParse(lines[1].Substring(0, lines[1].Length - " scan started".Length), out _));
            Assert.Contains("LOG FILE CLOSED", lines[2]);
        }

        // Versions, numbers, power and types come from the device; LEDs, serial power and reboot go to it.
        [Fact]
        public void UtilMethodsReadAndDriveTheDevice()
        {
            DeviceState.Reset();
            DeviceState.Set("kernel_ver_major", "5");
            DeviceState.Set("kernel_ver_minor", "3");
            DeviceState.Set("kernel_ver_suffix", "b");
            DeviceState.Set("mfg_serial_num", "09120D0042");
            // The manufacturing part number is empty, so the part number asserted below comes from
            // spec_partno.
            DeviceState.Set("mfg_part_num", "");
            DeviceState.Set("spec_partno", "9700LP0-111");
            DeviceState.Set("battery", "55");
            DeviceState.Set("acline", "1");
            DeviceState.Set("keyboard_type", "2");
            DeviceState.Set("scanner_type", "8");
            // Major 5, minor 3 and suffix b give 5.03b, with the minor padded to two digits.
            Assert.Equal("5.03b", UtilMethods.GetKernelVersion());
            Assert.Equal("09120D0042", UtilMethods.GetSerialNumber());
            Assert.Equal("9700LP0-111", UtilMethods.GetPartNumber());
            Assert.Equal(55, UtilMethods.GetBatteryLife());
            Assert.True(UtilMethods.GetACLineStatus());
            // Keyboard type 2 reads as the 56-key keyboard, and scanner type 8 as IT5100.
            Assert.Equal(UtilMethods.KeyboardType.KEYBOARD_TYPE_56KEY, UtilMethods.GetKeyboardType());
            Assert.Equal(UtilMethods.ScannerType.ST_IT5100, UtilMethods.GetScannerType());
            // EnableSerialPower returns 0 and logs COM4: 5V on.
            Assert.Equal(0, UtilMethods.EnableSerialPower(true));
            UtilMethods.SetLedStatus(UtilMethods.LedSelect.SCAN_GREEN_LED, UtilMethods.LedFlags.STATE_ON);
            UtilMethods.ColdReboot();
            string log = DeviceState.Log;
            Assert.Contains("COM4: 5V on", log);
            Assert.Contains("LED green on", log);
            Assert.Contains("Reboot clean (cold)", log);
        }

        // Windows found by class and title, the device checked, a program started, the task bar hidden.
        [Fact]
        public void WinApiAndTaskBarWorkOnTheWindowList()
        {
            DeviceState.Reset();
            // Each line is a class and a title separated by a tab; the task bar has an empty
            // title, and Stock is the third line.
            DeviceState.Set("windows", "HHTaskBar\t\n#NETCF_AGL_BASE_\tOther\n#NETCF_AGL_BASE_\tStock");
            DeviceState.Set("oeminfo", "Honeywell Dolphin 9700");
            DeviceState.Set("workarea", "0 0 240 294");
            // IsAlreadyRunning finds Stock and brings it forward, as the SetForegroundWindow line
            // checked below shows.
            Assert.True(WinAPI.IsAlreadyRunning("Stock"));
            // Handles are the 1-based line of the window in the list, so Stock is 3; a title that
            // matches nothing gives IntPtr.Zero.
            Assert.Equal(new IntPtr(3), WinAPI.GetWindowHandle(WinAPI.NET_CLASSNAME, "Stock"));
            Assert.Equal(IntPtr.Zero, WinAPI.GetWindowHandle(WinAPI.NET_CLASSNAME, "Missing"));
            Assert.True(WinAPI.IsValidDevice());
            // A program that exists starts; a path that doesn't exist returns false.
            Assert.True(WinAPI.CreateProcess("/bin/true", ""));
            Assert.False(WinAPI.CreateProcess("\\Windows\\missing.exe", ""));
            new TaskBar().SetTaskBarState(TaskBar.TaskBarStates.SHFS_SHOWTASKBAR);
            new TaskBar().SetTaskBarState(TaskBar.TaskBarStates.SHFS_HIDETASKBAR);
            string log = DeviceState.Log;
            Assert.Contains("SetForegroundWindow #NETCF_AGL_BASE_ Stock", log);
            Assert.Contains("ShowWindow HHTaskBar 0", log);
            // Hiding the task bar grows the work area's bottom from 294 to 320.
            Assert.Contains("SetWorkArea 0 0 240 320", log);
            // The task bar is shown again so that later tests start with it visible.
            new TaskBar().SetTaskBarState(TaskBar.TaskBarStates.SHFS_SHOWTASKBAR);
        }

        // The search goes on past a window with many children, and finds nothing where nothing matches.
        [Fact]
        public void GetWindowHandleSearchesPastManyWindows()
        {
            Func<string, int, string> lines = (line, n) => string.Concat(Enumerable.Repeat(line + "\n", n));
            DeviceState.Set("windows", "#NETCF_AGL_BASE_\tMain\n" + lines("Edit\tfield\t1", 60) + lines("Other\t", 44) + "#NETCF_AGL_BASE_\tStock");
            Assert.Equal(new IntPtr(106), WinAPI.GetWindowHandle(WinAPI.NET_CLASSNAME, "Stock"));
            DeviceState.Set("windows", "#NETCF_AGL_BASE_\tMain\n" + lines("Other\t", 101));
            // Main plus 101 Other windows with no Missing title gives IntPtr.Zero after the whole
            // list is searched.
            Assert.Equal(IntPtr.Zero, WinAPI.GetWindowHandle(WinAPI.NET_CLASSNAME, "Missing"));
        }

        /// <summary>
        /// Keeps the number of the last message handed to it.
        /// </summary>
        class Handler : IPdtMsgHandler
        {
            public int Msg;
            public void OnMsgReceived(Message msg) { Msg = msg.Msg; }
        }

        // The keyboard hook is registered for the window, whose messages reach the handler.
        [Fact]
        public void LocalMsgWindowHooksKeysAndForwardsMessages()
        {
            DeviceState.Reset();
            var handler = new Handler();
            var win = new LocalMsgWindow(handler);
            // The NULL hotkey id is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => win.Register(WinAPI.HotkeyID.NULL, System.Windows.Forms.Keys.F1));
            win.Register(WinAPI.HotkeyID.HK_SCAN, (System.Windows.Forms.Keys)0xC1);
            // A WM_HOTKEY with HK_SCAN as wParam is sent straight to the window, so the handler's
            // Msg is set before the assertions run.
            Message m = Message.Create(win.Hwnd, WinAPI.WM_HOTKEY, new IntPtr((int)WinAPI.HotkeyID.HK_SCAN), IntPtr.Zero);
            MessageWindow.SendMessage(ref m);
            win.Unregister();
            Assert.Equal(WinAPI.WM_HOTKEY, handler.Msg);
            // The hook is registered with the window handle in lowercase hex and the key 0xC1 as
            // it was given.
            Assert.Contains("RegisterKeyboardHook 0x" + win.Hwnd.ToString("x") + " 0xc500 0xc1", DeviceState.Log);
            Assert.Contains("UnregisterKeyboardHook", DeviceState.Log);
        }
    }
}
