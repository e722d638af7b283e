/*
 * Control ids that DlgWkLuxurySaiji_Main binds its close button, help button and top toggle group
 * to through SetEvent.
 */
namespace WolfKill
{
    public enum DlgWkLuxurySaiji_Main_Events
    {
        /// <summary>关闭按钮</summary>
        CloseBtn = -1,
        /// <summary>帮助按钮</summary>
        HelpBtn = 1,
        /// <summary>顶部菜单栏Toggle组</summary>
        TopToggle = 1000
    }
}
