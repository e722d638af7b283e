/*
 * Chooses a graphics quality level and applies it. Init builds a fixed table of five levels, each
 * a row of six settings. It then opens the user graphics config file and passes SetQuality either
 * the stored level or one derived from device memory. SetQuality copies the row into AppConst
 * fields and sets the resolution and frame rate through the GraphicResolution and GraphicFraps
 * setters. WriteGraphic saves those AppConst values through the same config handler, so Init must
 * run before either method.
 */
using System.Collections.Generic;
using UnityEngine;

//管理所有画面品质设置
public class GraphicQuality
{
    /// <summary>
    /// Indexed by level 0 to 4. The columns are, in order: resolution tier, frame-rate tier, scene
    /// effects, skill effects, shader tier and an HDR flag where 1 means on.
    /// </summary>
    private static List<List<int>> _qualityList;
    /// <summary>
    /// Opened by Init and kept for WriteGraphic, so it stays null until Init runs.
    /// </summary>
    private static ConfigHandler _initTable = null;



    public static void Init()
    {

        _qualityList = new List<List<int>>();
        List<int> list0 = new List<int>() { 0, 0, 0, 0, 0, 0 };
        List<int> list1 = new List<int>() { 1, 0, 1, 0, 1, 1 };
        List<int> list2 = new List<int>() { 1, 1, 2, 1, 2, 1 };
        List<int> list3 = new List<int>() { 2, 2, 2, 1, 3, 1 };
        // Level 4 repeats the values of level 3.
        List<int> list4 = new List<int>() { 2, 2, 2, 1, 3, 1 };

        _qualityList.Add(list0);
        _qualityList.Add(list1);
        _qualityList.Add(list2);
        _qualityList.Add(list3);
        _qualityList.Add(list4);

        _initTable = new ConfigHandler();
        _initTable.Open(AppConst.configPath + "userGraphic.txt");
        // The memory-based level is passed as the fallback value for the qualityLevel key.
        // Whatever comes back must parse as an int from 0 to 4.
        SetQuality(_initTable.ReadValue("qualityLevel", GetPhoneGraphicLevel().ToString()));
    }


    #region Screen 屏幕设置接口

    //分辨率品质分为3档, 高、中、低
    public static Vector2Int GraphicResolution
    {
        get
        {
            // Until the setter has run, this reports the live screen size rather than the stored
            // design resolution.
            if (!_isSetResolution)
                return new Vector2Int(Screen.width, Screen.height);
            else
                return new Vector2Int(AppConst.screenWidth, AppConst.screenHeight);
        }
        set
        {
            // Any assignment marks the resolution as chosen and changes the device resolution at
            // once.
            _isSetResolution = true;
            SetDesignContentScale(value);
        }
    }

    #endregion

    #region Profiler 帧率设置接口

    public static int GraphicFraps
    {
        get
        {
            return Application.targetFrameRate;
        }
        set
        {
            if (AppConst.devModel == 1) return; //1是DEV开发工具模式
            Application.targetFrameRate = value;
        }
    }


    #endregion


    #region Scene 场景特效设置接口

    //特效品质分为3档, 高、中、低
    public static int GraphicScene
    {
        get
        {
            return AppConst.qualityScence;
        }
        set
        {
            AppConst.qualityScence = value;
        }
    }

    #endregion


    #region Fx 技能特效设置接口

    //技能特效品质分为3档, 高、中、低
    public static int GraphicFx
    {
        get
        {
            return AppConst.fxQuality;
        }
        set
        {
            AppConst.fxQuality = value;
        }
    }

    #endregion

    #region Shader 着色器相关接口

    //着色器品质分为3档, 高、中、低
    public static int GraphicShader
    {
        get
        {
            return AppConst.graphicShader;
        }
        set
        {
            AppConst.graphicShader = value;
        }
    }

    public static bool GraphicHDR
    {
        get
        {
            return AppConst.graphicHDR;
        }
        set
        {
            AppConst.graphicHDR = value;
        }
    }
    #endregion



    #region 接口实现
    public static bool _isSetResolution=false;
    public enum Resolution
    {
        High=1,
        Normal=2,
        Low=3,
    }
    /// <summary>
    /// Fits the requested design size to the native aspect ratio, stores it in AppConst.screenWidth
    /// and screenHeight, and applies it full screen.
    /// </summary>
    private static void SetDesignContentScale(Vector2Int screenSize)
    {
        int width = 0, height = 0;
        int sw = Screen.width;
        int sh = Screen.height;
        int scwidth = screenSize.x;
        int scheight = screenSize.y;

        float scale = (float)(scwidth) / (float)(scheight); //设计分辨率宽高比例
        float screenNativeScale = (float)(sw) / (float)(sh); //当前屏幕原生分辨率宽高比例

        // One axis of the design size is stretched so its ratio matches the screen. A narrower
        // design grows in width and a wider one grows in height. Example: a 720x1280 design (ratio
        // 0.5625) on a 1080x2400 screen (ratio 0.45) takes the second branch and becomes 720x1600.
        if (scale < screenNativeScale)
        {
            scwidth = Mathf.FloorToInt(scheight * screenNativeScale);
        }
        else if (scale > screenNativeScale)
        {
            scheight = Mathf.FloorToInt(scwidth / screenNativeScale);
        }

        float s = ((float)scwidth) / (float)(sw);

        // Only a fitted width below the native width is taken here. At or above native width,
        // width and height stay 0, and the else branch applies the fitted size without clamping.
        if (s < 1.0f)
        {
            width = scwidth;
            height = scheight;
        }

        if (width > 0 && height > 0)
        {
            AppConst.screenWidth = System.Math.Min(width, Screen.width); //设计分辨率与原生分辨率取最小值
            AppConst.screenHeight = System.Math.Min(height, Screen.height);

            Debugger.Log(string.Format("<GraphicQuality> 当前分辨率：{0}:{1}", AppConst.screenWidth, AppConst.screenHeight));
            Screen.SetResolution(width, height, true);
        }
        else
        {
            AppConst.screenWidth = scwidth;
            AppConst.screenHeight = scheight;
            Debugger.Log(string.Format("<GraphicQuality> 当前分辨率：{0}:{1}", AppConst.screenWidth, AppConst.screenHeight));
            Screen.SetResolution(scwidth, scheight, true);
        }
    }

    /// <summary>
    /// Maps SystemInfo.systemMemorySize, in megabytes, to a default level. Up to 6000 gives 1 and
    /// turns on low-memory mode, 12000 and above gives 3, and anything between gives 2. Levels 0
    /// and 4 therefore come only from the config file. Example: 8192 returns 2.
    /// </summary>
    private static int GetPhoneGraphicLevel()
    {
        if (SystemInfo.systemMemorySize <= 6000)
        {
            AppConst.isLowMemMode = true;
            return 1;
        }
        if (SystemInfo.systemMemorySize >= 12000)
        {
            return 3;
        }
        return 2;
    }

    public static void SetQuality(string str)
    {
        // int.Parse throws on non-numeric text, and any level outside 0 to 4 throws when it
        // indexes _qualityList.
        int qualityLevel = int.Parse(str);

        AppConst.qualityLevel = qualityLevel;
        AppConst.qualityResolution = _qualityList[qualityLevel][0];
        AppConst.qualityFraps = _qualityList[qualityLevel][1];
        AppConst.qualityScence = _qualityList[qualityLevel][2];
        AppConst.fxQuality = _qualityList[qualityLevel][3];
        AppConst.graphicShader = _qualityList[qualityLevel][4];
        AppConst.graphicHDR = _qualityList[qualityLevel][5] == 1;

        // The height is derived from the chosen width and the native ratio. Example: a 1080x2400
        // screen gives 0.45, so tier 1 requests 720x1600.
        float screenScaleVal = ((float)Screen.width / Screen.height);

        switch (AppConst.qualityResolution)
        {
            case 0:
                GraphicResolution = new Vector2Int(540, (int)(540d / screenScaleVal)); //540p
                break;
            case 1:
                GraphicResolution = new Vector2Int(720, (int)(720d / screenScaleVal)); //720p
                break;
            default:
                GraphicResolution = new Vector2Int(860, (int)(860d / screenScaleVal)); //860p
                break;
        }

        // Every branch assigns 30, so the frame-rate tier leaves the target frame rate at 30.
        switch (AppConst.qualityFraps)
        {
            case 0:
                GraphicFraps = 30;
                break;
            case 1:
                GraphicFraps = 30;
                break;
            default:
                GraphicFraps = 30;
                break;
        }

        // This switch reads the frame-rate column, so the HDR value copied from column 5 above is
        // replaced. Tier 0 turns HDR off and any other tier turns it on.
        switch (AppConst.qualityFraps)
        {
            case 0:
                GraphicHDR = false;
                break;
            default:
                GraphicHDR = true;
                break;
        }
    }

    /// <summary>
    /// Writes each applied setting under its own key; fxQuality goes under the qualityFx key.
    /// </summary>
    public static void WriteGraphic()
    {
        _initTable.WriteValue("qualityLevel", AppConst.qualityLevel.ToString(), true);
        _initTable.WriteValue("qualityResolution", AppConst.qualityResolution.ToString(), true);
        _initTable.WriteValue("qualityFraps", AppConst.qualityFraps.ToString(), true);
        _initTable.WriteValue("qualityScence", AppConst.qualityScence.ToString(), true);
        _initTable.WriteValue("qualityFx", AppConst.fxQuality.ToString(), true);
        _initTable.WriteValue("graphicShader", AppConst.graphicShader.ToString(), true);
        _initTable.WriteValue("graphicHDR", AppConst.graphicHDR ? "1" : "0", false);
    }
    #endregion
}
