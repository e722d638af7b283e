/*
 * Base for a top-three rank entry that uses the same deferred portrait scheme as the rank rows.
 * Awake binds widgets and two template materials from UIItem slots. Derived code clones one
 * template with _SetMaterial, sets _Url and _Sex and clears _IsInited, and the next Update loads
 * the texture. The class also adds avatar loading, a texture reset and name shortening. OnDestroy
 * destroys the current clone.
 */
using System;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 前三名项
/// </summary>
public abstract class BaseRankTopThreeItem : MonoBehaviour
{
    protected UIButton _BtnHead;
    protected UIImage _ImgHead;
    protected UIRawImage _RawImgHalfIcon;
    protected UIText _TxtUid;
    protected UIImage _ImgVip;
    protected UIText _TxtName;
    
    /// <summary>
    /// True means nothing is pending; clearing it makes the next Update call _SetHalfIcon once.
    /// </summary>
    protected bool _IsInited = true;
    protected Material _Material;
    protected Material _MailMat;
    protected Material _FemailMat;
    
    protected string _Url;
    protected int _Sex;


    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _ImgHead = objs[0].GetComponent<UIImage>();
        _BtnHead = objs[0].GetComponent<UIButton>();
        _RawImgHalfIcon = objs[1].gameObject.GetComponent<UIRawImage>();
        _TxtUid = objs[2].gameObject.GetComponent<UIText>();
        _ImgVip = objs[3].gameObject.GetComponent<UIImage>();
        _TxtName = objs[4].gameObject.GetComponent<UIText>();
        _MailMat = objs[5].gameObject.GetComponent<UIRawImage>().material;
        _FemailMat = objs[6].gameObject.GetComponent<UIRawImage>().material;
    }

    private void OnDestroy()
    {
        Destroy(_Material);
        _Material = null;
    }

    private void Update()
    {
        if (!_IsInited)
        {
            _IsInited = true;
            _SetHalfIcon(_Url, _Sex);
        }
    }


    /// <summary>
    /// sex is not read here, because the material chosen in _SetMaterial already reflects it.
    /// _Material must exist before this runs.
    /// </summary>
    private void _SetHalfIcon(string url,int sex = 1)
    {
        if (string.IsNullOrEmpty(url))
        {
            _Material.SetTexture("_CharacterCaptureTex", null);
            _RawImgHalfIcon.gameObject.SetActive(true);
            return;
        }

        HotUtils.LoadTexture2D(url, (tex) =>
        {
            // Skips the late callback when this object was destroyed or OnDestroy released its
            // material.
            if (this == null || _Material == null)
            {
                return;
            }
            _Material.SetTexture("_CharacterCaptureTex", tex);
            _RawImgHalfIcon.gameObject.SetActive(true);
        });
    }

    //非Prefab使用
    protected void _SetHeadIcon(string url)
    {
        // With no url, the default sprite is assigned but the head image is still hidden.
        // Otherwise the avatar loader fills _ImgHead and the image is shown.
        if (string.IsNullOrEmpty(url))
        {
            _ImgHead.SetSprite("DefaultHead");
            _ImgHead.gameObject.SetActive(false);
            return;
        }

        HttpLoad.inst.LoadGifForAvatar(url,_ImgHead);
        _ImgHead.gameObject.SetActive(true);
    }

    protected string _CorrectUrl(string url,int sex)
    {
        // A null or empty url becomes a default portrait address: male for sex 1, female for any
        // other value.
        if (string.IsNullOrEmpty(url))
        {
            if (sex == 1)
            {
                url = "https://picshare-static.example/TakePhoto/default_man.png";
            }
            else
            {
                url = "https://picshare-static.example/TakePhoto/default_woman.png";
            }
        }

        return url;
    }

    protected void _SetMaterial(int sex)
    {
        // Frees the old clone so each entry keeps only one.
        if (_Material!=null)
        {
            Destroy(_Material);
        }
        _Material = UnityEngine.Object.Instantiate(sex == 1 ? _MailMat : _FemailMat);
        _RawImgHalfIcon.material = _Material;
    }

    protected void _Clear()
    {
        // Drops the portrait texture but keeps the clone; _SetMaterial must have run first.
        _Material.SetTexture("_CharacterCaptureTex", null);
    }

    protected string _CorrectName(string content)
    {
        // Keeps at most six characters plus an ellipsis: "ABCDEFGH" becomes "ABCDEF...", while a
        // six-character name is unchanged. content must not be null.
        if (content.Length>6)
        {
            content =content.Substring(0, 6);
            content += "...";
        }

        return content;
    }
}
