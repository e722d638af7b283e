namespace WolfKill
{
    /// <summary>
    /// Setting keys. Lookups match on the exact string, so a changed value no longer finds earlier
    /// entries.
    /// </summary>
    public static class RoomSettingConst
    {
        /// <summary>
        /// 游戏声效
        /// </summary>
        public static string EffectSoundVolume = "EffectSoundVolume";

        /// <summary>
        ///     背景音乐
        /// </summary>
        public static string MusicVolume = "MusicVolume";
        public static string SpeakType = "SpeakType";

        /// <summary>The speak types stored under SpeakType: the default (0), or speaking in turn by itself.</summary>
        public enum SettingSpeakType
        {
            Default = 0,
            Sequence = 1,
        }
    }
}
