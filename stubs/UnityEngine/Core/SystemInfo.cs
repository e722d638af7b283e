// Stand-in of UnityEngine.SystemInfo: what the host machine reports about itself.
using System;

namespace UnityEngine
{
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static string processorType => Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        /// <summary>The same on every run on this machine: a SHA-1 of its machine id and name.</summary>
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(
            (System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : "") + Environment.MachineName))).ToLowerInvariant();
        public static string operatingSystem => Environment.OSVersion.ToString();
        /// <summary>
        /// Always Linux in this stub, whatever the host runs on; Unity reports the family of the
        /// system it is actually running on.
        /// </summary>
        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static bool supportsVibration => false;
    }
}
