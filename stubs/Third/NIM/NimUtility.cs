// Stand-in of the NIM SDK's utility namespace: the client settings and id generation.
using System;

namespace NimUtility
{
    public enum SdkLogLevel { Fatal = 1, Error = 2, Warn = 3, App = 5, Pro = 6 }

    public class SdkCommonSetting
    {
        public int MaxLoginRetry { get; set; }
        public bool PredownloadAttachmentThumbnail { get; set; }
        public int PreloadImageQuality { get; set; }
        public string PreloadImageResize { get; set; }
        public bool SyncSessionAck { get; set; }
        public int CustomTimeout { get; set; }
        public SdkLogLevel LogLevel { get; set; }
    }

    public class NimConfig
    {
        public string AppKey { get; set; }
        public SdkCommonSetting CommonSetting { get; set; }
    }

    public static class Utilities
    {
        public static string GenerateGuid() => Guid.NewGuid().ToString("N");
    }
}
