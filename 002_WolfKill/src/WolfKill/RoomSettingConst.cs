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
    }
}
