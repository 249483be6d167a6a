// Stand-in for the Simbox client library: the device IDs are files in one folder under the common
// application data folder, one file for each device, holding its ID.
using System;
using System.IO;

namespace Simbox.Client
{
    public static class SimboxManager
    {
        static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Simbox");

        public static bool HasDeviceId(string device) => File.Exists(Path.Combine(folder, device));

        /// <summary>This machine's Simbox ID, or "" when none is stored.</summary>
        public static string DeviceId() => HasDeviceId("Simbox") ? File.ReadAllText(Path.Combine(folder, "Simbox")) : "";
    }
}
