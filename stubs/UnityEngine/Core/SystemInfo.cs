// Stand-in of UnityEngine.SystemInfo: what the host machine reports about itself.
using System;

namespace UnityEngine
{
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static string processorType => Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 0;
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        /// <summary>The same on every run on this machine: a SHA-1 of its machine id and name.</summary>
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(
            (System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : "") + Environment.MachineName))).ToLowerInvariant();
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => "";
        public static string graphicsDeviceVersion => "";
        public static int graphicsShaderLevel => 50;
        public static int maxTextureSize => 4096;
        public static bool supportsInstancing => false;
        public static bool supportsComputeShaders => false;
        public static bool supportsAudio => false;
        public static bool supportsVibration => false;
        public static bool supportsGyroscope => false;
        public static bool supportsAccelerometer => false;
        public static bool supportsLocationService => false;
        public static float batteryLevel => -1f;
        public static BatteryStatus batteryStatus => BatteryStatus.Unknown;
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => false;
        public static bool SupportsTextureFormat(TextureFormat format) => false;
    }
}
