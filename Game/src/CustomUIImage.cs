/*
 * Extends the UI Image so its sprite, texture, image type and gray material can be changed at run
 * time. SetSprite loads a sprite by name: through a ResourceManager loader whose OnLoad callback
 * assigns it, or directly through a ResModuleUtility found among the parents and cached.
 * TextureUpdated and SetTexture give this image its own copy of the material and write the rect
 * size into the shader's _ImageSize. isGray swaps in the UI_Mat_SpriteGray material and keeps the
 * previous material in _defaultMat so that turning gray off can put it back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A simple image that can have its sprite easily set at run-time.
/// </summary>

[AddComponentMenu("UI/CustomImage", 12)]
[ExecuteInEditMode]
public class CustomUIImage : Image
{
    public void SetType(int value)
    {
        // The int is cast straight to Image.Type, so it follows that enum's order: 0 Simple, 1
        // Sliced, 2 Tiled, 3 Filled.
        type = (Type)value;
    }

    public void TextureUpdated()
    {
        // The material is copied once and the copy is assigned back, so the SetVector calls below
        // change only this image and not the shared asset used by other images.
        if (_material == null)
        {
            _material = Instantiate(material);
            material = _material;
        }

        RectTransform rect = gameObject.GetComponent<RectTransform>();
        // Only x and y are used, in local rect units; for example, a 200 by 100 rect sends (200,
        // 100, 0, 0).
        Vector4 ImageSize = new Vector4(rect.rect.width, rect.rect.height, 0, 0);
        _material.SetVector("_ImageSize", ImageSize);
    }

    public void SetTexture(Texture2D texture)
    {
        if (_material == null)
        {
            _material = Instantiate(material);
            material = _material;
        }

        material.mainTexture = texture;
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        Vector4 ImageSize = new Vector4(rect.rect.width, rect.rect.height, 0, 0);
        _material.SetVector("_ImageSize", ImageSize);
    }

    public void SetSprite(string v)
{
    // A null or empty name is ignored and the current sprite stays.
    if (string.IsNullOrEmpty(v)) return;

    if (UIMod.ms_isASync)
    {
        // The previous loader is cleared before the reference is replaced, so the field holds only
        // the latest request.
        if (m_Loader != null) m_Loader.Clear();
        m_Loader = ResourceManager.instance.CreateLoader(AssetType.Sprite, v, v, OnLoad);
    }
    else
    {
        // The parent lookup runs once and is cached; without a ResModuleUtility the name cannot be
        // resolved, so an error is logged and the sprite is left unchanged.
        if (_resModuleUtility == null)
        {
            _resModuleUtility = GetComponentInParent<ResModuleUtility>();
            if (_resModuleUtility == null)
            {
                Debugger.LogError("<UIImage> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                return;
            }
        }
        sprite = _resModuleUtility.LoadSprite(v);
    }
}
    private void OnLoad(object o)
    {
        // A result that is not a Sprite becomes null through "as", which clears the image.
        sprite = o as Sprite;
    }

    private ResModuleUtility _resModuleUtility;


    private ResLoader m_Loader;

    /// <summary>
    /// Material in use before gray was turned on; null means gray is not currently applied.
    /// </summary>
    private Material _defaultMat;

    public bool isGray
    {
        set
        {
            if (value)
            {
                if (UIMod.ms_isASync)
                {
                    // The original is captured only when none is stored, so turning gray on twice
                    // keeps the real default and not the gray material.
                    if (_defaultMat == null) _defaultMat = material;
                    if (m_Loader2 != null) m_Loader2.Clear();
                    m_Loader2 = ResourceManager.instance.CreateLoader(AssetType.Other, "UI_Mat_SpriteGray", "UIMod", OnLoadMat);
                }
                else
                {
                    if (_defaultMat == null) _defaultMat = material;
                    if (_resModuleUtility == null)
                    {
                        _resModuleUtility = GetComponentInParent<ResModuleUtility>();
                        if (_resModuleUtility == null)
                        {
                            Debugger.LogError("<UIImage> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                            return;
                        }
                    }
                    material = _resModuleUtility.LoadMaterial("UI_Mat_SpriteGray");

                }

            }
            else if (_defaultMat != null)
            {
                // Nulling it lets a later gray request capture the material in use at that time,
                // and makes OnLoadMat drop a gray load that finishes afterwards.
                material = _defaultMat;
                _defaultMat = null;
            }
        }
    }
    private void OnLoadMat(object o)
    {
        // Gray turned off before loading finished restored the material and cleared _defaultMat.
        if (_defaultMat == null) return;
        material = o as Material;
    }


    private void OnDestroy()
    {
        if (m_Loader != null)
            m_Loader.Clear();
        if (m_Loader2 != null)
            m_Loader2.Clear();
    }
    private ResLoader m_Loader2;

    /// <summary>
    /// Per-image copy of the material, created on the first TextureUpdated or SetTexture call; null
    /// until then.
    /// </summary>
    private Material _material;
}
