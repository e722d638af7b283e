/*
 * Base for one rank-list row. Awake binds the row's widgets from the UIItem's relatedGameObject
 * slots and takes two template materials from children of the half-portrait image. Derived code
 * picks a material clone with _SetMaterial, fills _Url and _Sex (optionally through _CorrectUrl)
 * and clears _IsInited. The next Update then loads the portrait texture into that clone and shows
 * the image. OnDestroy releases the clone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 基础榜单项UI
/// </summary>
public abstract class BaseRankItem : MonoBehaviour
{
    /// <summary>
    /// Starts true, so Update does nothing until a caller sets it false; each time it is cleared,
    /// exactly one _SetHalfIcon call follows on the next frame.
    /// </summary>
    protected bool _IsInited = true;
    protected UIRawImage _RawImageBg;
    protected UIRawImage _RawImgMail;
    protected UIRawImage _RawImgFeMail;
    protected UIRawImage _RawImgHalfIcon;
    protected UIText _TxtId;
    protected UIImage _ImgHead;
    protected UIButton _BtnHead;
    protected UIText _TxtName;
    protected UIImage _ImgMale;
    protected UIImage _ImgVip;
    protected UIText _TxtNum;
    protected UIImage _ImgTitle;
    protected Material _Material;
    protected Material _MailMat;
    protected Material _FemailMat;

    protected string _Url;
    protected int _Sex;

    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _RawImageBg = objs[14].GetComponent<UIRawImage>();
        _RawImgMail = objs[0].GetComponent<UIRawImage>();
        _RawImgFeMail = objs[1].GetComponent<UIRawImage>();

        _RawImgHalfIcon = objs[8].GetComponent<UIRawImage>();

        _TxtId = objs[2].GetComponent<UIText>();
        _ImgHead = objs[3].GetComponent<UIImage>();
        _BtnHead = objs[3].GetComponent<UIButton>();
        _TxtName = objs[4].GetComponent<UIText>();
        _ImgMale = objs[5].GetComponent<UIImage>();
        _ImgVip = objs[6].GetComponent<UIImage>();
        _TxtNum = objs[7].GetComponent<UIText>();
        _ImgTitle = objs[10].GetComponent<UIImage>();

        // Stays hidden until _SetHalfIcon either receives a texture or handles an empty url.
        _RawImgHalfIcon.gameObject.SetActive(false);

        // These are templates only; _SetMaterial clones them, so setting one row's texture never
        // alters these shared materials.
        _MailMat = _RawImgHalfIcon.transform.Find("MailMat").GetComponent<UIRawImage>().material;
        _FemailMat = _RawImgHalfIcon.transform.Find("FemailMat").GetComponent<UIRawImage>().material;
    }

    private void OnDestroy()
    {
        Destroy(_Material);
        _Material = null;
    }

    //非Prefab使用
    private void Update()
    {
        if (!_IsInited)
        {
            _IsInited = true;
            _SetHalfIcon(_Url, _Sex);
        }
    }

    private void _SetHalfIcon(string url,int sex)
    {
        // Requires _Material from an earlier _SetMaterial call. An empty url clears the portrait
        // texture but still shows the image.
        if (string.IsNullOrEmpty(url))
        {
            _Material.SetTexture("_CharacterCaptureTex", null);
            _RawImgHalfIcon.gameObject.SetActive(true);
            return;
        }

        HotUtils.LoadTexture2D(url, (tex) =>
        {
            // The load finishes later. If the row was destroyed meanwhile (Unity's null check on
            // this) or OnDestroy cleared _Material, nothing is touched.
            if (this == null || _Material == null)
            {
                return;
            }
            _Material.SetTexture("_CharacterCaptureTex", tex);
            _RawImgHalfIcon.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Replaces a null or empty url with a built-in default portrait URL: sex 1 gets the male one
    /// and every other value (0, 2, ...) the female one. A non-empty url is returned unchanged.
    /// </summary>
    protected string _CorrectUrl(string url, int sex)
    {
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
        // Destroys the previous clone before replacing it, so repeated calls on a reused row keep
        // only one material instance alive.
        if (_Material != null)
        {
            Destroy(_Material);
        }

        _Material = Instantiate(sex == 1 ? _MailMat : _FemailMat);
        _RawImgHalfIcon.material = _Material;
    }
}
