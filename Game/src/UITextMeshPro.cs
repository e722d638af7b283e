/*
 * A TextMeshPro UI text component that takes its text from Localization by ID, can cap its width
 * through a LayoutElement and ContentSizeFitter, and can switch to a gray material with a color
 * factor. Awake resolves textID once. Start asks the ResourceManager for the font resource when
 * UIMod.ms_isASync is set. Setting isGray either loads the gray material asynchronously and
 * applies it in OnLoadMat, or loads it at once through the ResModuleUtility found in a parent.
 * OnDestroy clears both loaders.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITextMeshPro : TextMeshProUGUI
{
    /// <summary>
    /// When left empty, Awake keeps whatever text was set in the inspector.
    /// </summary>
    public string textID = "";
    /// <summary>
    /// Start passes this to CreateLoader as the resource name, and an empty value skips the
    /// request.
    /// </summary>
    public string fontIndex = "1";

    /// <summary>
    /// Multiplies RGB when gray is turned on and divides it again when gray is turned off, leaving
    /// alpha alone; for example, factor 0.5 takes r from 0.8 to 0.4 and back to 0.8.
    /// </summary>
    [SerializeField]
    private float _colorByGrayFactor = 1f;//灰度缩放的系数
    
    /// <summary>
    /// When true, SetText limits the width to controlWidth, but only if a ContentSizeFitter and a
    /// LayoutElement sit on the same object.
    /// </summary>
    public bool isControl=false;

    public float controlWidth=400;

    /// <summary>
    /// Only hides the error log SetText writes for an empty textID; the early return still happens.
    /// </summary>
    public bool ignoreTextIdError = false;


    /// <summary>
    /// Assigns the text directly, with no localization lookup.
    /// </summary>
    protected void SetBase(string str)
    {
        this.text = str;
    }
    
    protected override void Awake() {
        // An empty lookup result is only logged and is still assigned, so a bad ID shows as empty
        // text.
        base.Awake();
        if(textID!="")
        {
            string text=Localization.Get(textID);
            if (string.IsNullOrEmpty(text))
            {
                Debugger.Log("<UIText> 文本错误！", this);
            }
            this.text = text;
        }
    }
    
    /// <summary>
    /// Cached only on the first switch to gray, because it is assigned only while unset, so later
    /// toggles restore that same first material.
    /// </summary>
    private UnityEngine.Material _defaultMat = null;
    private ResModuleUtility _resModuleUtility = null;

    /// <summary>
    /// Lets the isGray setter ignore repeated assignments, so the color factor is never applied
    /// twice in a row.
    /// </summary>
    private bool _isGray = false;

    /// <summary>
    /// m_Loader requests the font and m_Loader2 requests the gray material; each one is cleared
    /// before it is replaced and again in OnDestroy.
    /// </summary>
    ResLoader m_Loader, m_Loader2;

    protected override void Start()
    {
        base.Start();
        // Resource requests are made only in play mode.
        if(Application.isPlaying)
        {
            if (!string.IsNullOrEmpty(fontIndex))
        {
            if(UIMod.ms_isASync)
            {
                if (m_Loader != null)
                    m_Loader.Clear();
                m_Loader = ResourceManager.instance.CreateLoader(AssetType.Other, fontIndex, "UIMod", OnLoad, null, "");
            }
            else
            {
                // The sync path only checks that a ResModuleUtility exists and logs an error when
                // none is found.
                var module = GetComponentInParent<ResModuleUtility>();
                if (module)
                {
                    var moduleName = module.moduleName;
                }
                else
                {
                    Debugger.LogError("<UIText> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                }
            }
        }
        }
        
    }

    void OnLoad(UnityEngine.Object o)
    {
    }
    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="textID">文本ID</param>
    /// <param name="args">格式化参数</param>
    public void SetText(string textID, params object[] args)
    {
        // An empty ID returns early and leaves the current text unchanged.
        if (string.IsNullOrEmpty(textID))
        {
            if (!ignoreTextIdError)
                Debugger.LogError("<UITextMeshPro> textID为空，请检查数据表！");
            return;
        }
        var text = Localization.Get(textID, args);
        if (string.IsNullOrEmpty(text))
        {
            Debugger.Log("<UITextMeshPro> 文本错误！", this);
        }
        this.text = text;
        // Example: with controlWidth 400, a preferredWidth of 550 pins the layout width at 400 and
        // lets the height follow the wrapped text, while 300 sets the width back to -1 and leaves
        // the height unconstrained.
        if(isControl)
        {
            if(GetComponent<ContentSizeFitter>()!=null && GetComponent<LayoutElement>()!=null)
            {
                if(preferredWidth>controlWidth)
                {
                    GetComponent<LayoutElement>().preferredWidth = controlWidth;
                    GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                    GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                }
                else
                {
                    GetComponent<LayoutElement>().preferredWidth = -1;
                    GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                    GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
            }
        }
    }
    /// <summary>
    /// 设置是否灰度
    /// </summary>
    public bool isGray
    {
        set
        {
            if (_isGray == value)
                return;
            _isGray = value;
            if (value)
            {
                // In async mode the color is scaled right away, and the material is set later by
                // OnLoadMat.
                if (UIMod.ms_isASync)
                {
                    if (!_defaultMat)
                        _defaultMat = material;
                    color = new Color(color.r * _colorByGrayFactor, color.g * _colorByGrayFactor, color.b * _colorByGrayFactor, color.a);//灰度之后系数修正
                    if (m_Loader2 != null)
                        m_Loader2.Clear();
                    // The previous loader is cleared first so only the latest request calls
                    // OnLoadMat, which applies the gray material while still gray.
                    m_Loader2 = ResourceManager.instance.CreateLoader(AssetType.Other, "UI_Mat_SpriteGray", "UIMod", OnLoadMat, null, "");
                }
                else
                {
                    if (!_defaultMat)
                        _defaultMat = material;//缓存原始Material,
                    // The ResModuleUtility is looked up once and cached; if none is found, the
                    // setter logs and returns with the material and color unchanged.
                    if (!_resModuleUtility)
                    {
                        _resModuleUtility = GetComponentInParent<ResModuleUtility>();
                        if (!_resModuleUtility)
                        {
                            Debugger.LogError("<UIImage> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                            return;
                        }
                    }
                    material = _resModuleUtility.LoadMaterial("UI_Mat_SpriteGray", false);//赋值灰度shader
                    color = new Color(color.r * _colorByGrayFactor, color.g * _colorByGrayFactor, color.b * _colorByGrayFactor, color.a);//灰度之后系数修正
                }
            }
            else
            {
                if (defaultMaterial)
                    material = _defaultMat;
                // Dividing by the same factor undoes the multiplication done when gray was turned
                // on.
                color = new Color(color.r / _colorByGrayFactor, color.g / _colorByGrayFactor, color.b / _colorByGrayFactor, color.a);//变成彩色后系数修正
            }
        }
    }
    /// <summary>
    /// Async counterpart of the sync branch: it sets the material, unless gray was turned off
    /// before loading finished. The color factor is applied when gray is set.
    /// </summary>
    void OnLoadMat(UnityEngine.Object o)
    {
        if (!_isGray)
            return;
        material = o as Material;
    }

    void OnDestroy()
    {
        if (m_Loader != null)
            m_Loader.Clear();
        if (m_Loader2 != null)
            m_Loader2.Clear();
    }
}
