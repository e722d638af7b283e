using UnityEngine;

/// <summary>The hall's screen setup: the screen at the design resolution, stretched to the screen's shape.</summary>
public static class ResourceUtils
{
    public static void SetResolution()
    {
        GraphicQuality.GraphicResolution = new Vector2Int(AppConst.designWidth, AppConst.designHeight);
    }
}
