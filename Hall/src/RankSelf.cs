/*
 * Base for the viewer's own entry shown when unranked, using the same deferred portrait loading as
 * the rank rows. Awake binds widgets and the two template materials. Derived code clones one with
 * _AddMaterial, sets _Url and _Sex and clears _IsInited, and Update then runs _SetHalfIcon once.
 * OnDestroy releases the clone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本周，本月，日榜未上榜时的UI.
/// </summary>
public abstract class RankSelf : MonoBehaviour
{
    protected GameObject _NoIdObj;
    protected GameObject _CenterObj;
    protected UIText _Desc;
    protected UIRawImage _Bg;
    protected UIRawImage _RawHalfIcon;
    protected UIText _TxtId;
    protected UIImage _ImgHead;
    protected UIButton _BtnHead;
    protected UIText _TxtName;
    protected UIImage _ImgMale;
    protected UIImage _ImgVip;
    protected UIText _TxtNum;
    protected UIImage _ImgTitle;
    
    /// <summary>
    /// Starts true, so nothing loads until a caller clears it.
    /// </summary>
    protected bool _IsInited = true;
    protected Material _Material;
    protected Material _MailMat;
    protected Material _FemailMat;
    
    protected string _Url;
    protected int _Sex;
    
    //Awake Only Once.
    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;

        // Slot order differs from the rank rows: the female template comes first and the male one
        // second.
        _FemailMat = objs[0].GetComponent<UIRawImage>().material;
        _MailMat = objs[1].GetComponent<UIRawImage>().material;
        _Bg = objs[2].gameObject.GetComponent<UIRawImage>();
        _RawHalfIcon = objs[3].gameObject.GetComponent<UIRawImage>();
        _CenterObj = objs[4].gameObject;
        _Desc = objs[5].GetComponent<UIText>();
        _TxtId = objs[6].GetComponent<UIText>();
        _NoIdObj = objs[7];
        _ImgHead = objs[8].GetComponent<UIImage>();
        _BtnHead = objs[8].GetComponent<UIButton>();
        _TxtName = objs[9].GetComponent<UIText>();
        _ImgMale = objs[10].GetComponent<UIImage>();
        _ImgVip = objs[11].GetComponent<UIImage>();
        _ImgTitle = objs[12].GetComponent<UIImage>();
        _TxtNum = objs[13].GetComponent<UIText>();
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
    
    protected void _AddMaterial(int sex)
    {
        // Destroys the earlier clone so only one is kept; the clone keeps per-entry textures off
        // the template materials.
        if (_Material!=null)
        {
            Destroy(_Material);
        }
        _Material = UnityEngine.Object.Instantiate(sex == 1 ? _MailMat : _FemailMat);
        _RawHalfIcon.material = _Material;
    }
    
    
    protected void _SetHalfIcon(string url, int sex = 1)
    {
        // Needs _Material from _AddMaterial. Unlike the rank rows, an empty url hides the portrait
        // instead of showing a blank one.
        if (string.IsNullOrEmpty(url))
        {
            _Material.SetTexture("_CharacterCaptureTex", null);
            _RawHalfIcon.gameObject.SetActive(false);
            return;
        }

        HotUtils.LoadTexture2D(url, (tex) =>
        {
            // Ignores a load that finishes after this component was destroyed or its material was
            // released.
            if (this == null || _Material == null)
            {
                return;
            }
            _Material.SetTexture("_CharacterCaptureTex", tex);
            _RawHalfIcon.gameObject.SetActive(true);
        });
    }
    
    /// <summary>
    /// A null or empty url becomes a built-in default portrait URL, male for sex 1 and female for
    /// all other values. Any other url passes through unchanged.
    /// </summary>
    protected string _CorrectUrl(string url,int sex)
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
}
