using System;
using System.IO;
using Xunit;

// The device stand-in keeps one state folder and one log for the process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AldeNix.Tests
{
    /// <summary>
    /// The state folder of the device stand-in (stubs/device) for this test run.
    /// </summary>
    static class DeviceState
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "aldenix-device-" + Guid.NewGuid().ToString("N"));

        static DeviceState()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("DEVICE_STATE_DIR", Dir);
        }

        public static void Set(string name, string value)
        {
            File.WriteAllText(Path.Combine(Dir, name), value);
        }

        /// <summary>
        /// Empties the device log; call it before each test's calls.
        /// </summary>
        public static void Reset()
        {
            File.Delete(Path.Combine(Dir, "device.log"));
        }

        public static string Log
        {
            get
            {
                string path = Path.Combine(Dir, "device.log");
                return File.Exists(path) ? File.ReadAllText(path) : "";
            }
        }
    }
}
