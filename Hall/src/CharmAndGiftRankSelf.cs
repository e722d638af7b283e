/*
 * Fills the current user's own row at the foot of a rank page, with one class for the charm list
 * and one for the gift list. Each takes a 1-based rank and the owner record from the matching page
 * view. A record id (or uid) of -1 hides the row, and 0 turns the row into one line of prompt text
 * taken from medal. Any other value fills in the rank number, avatar, badge, name, gender icon and
 * score.
 */
using GameCode.Scripts.Manager;
using Selrevio.Proto;

/// <summary>
/// 魅力值
/// </summary>
public class CharmRankSelf : RankSelf
{
    public void SetItemInfo(int index, HomeCharmRankResponse data)
    {
        // A null record or an id of -1 hides the whole row, and nothing else is touched.
        if (data == null || data.id == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        //提示语
        if (data.id == 0)
        {
            _CenterObj.SafeActive(false);
            _Desc.gameObject.SafeActive(true);
            // Every whitespace character is stripped from medal, so "a b\nc" shows as "abc".
            _Desc.SetText(System.Text.RegularExpressions.Regex.Replace(data.medal, "\\s", ""));
            return;
        }
        
        _AddMaterial(data.sex);
        _CenterObj.SafeActive(true);
        _Desc.gameObject.SafeActive(false);

        //序号
        _TxtId.SetText(index.ToString());
        // Example: rank 7 shows "7", while rank 100, which the page view passes when the owner
        // isn't in the list, hides the number's parent and shows _NoIdObj.
        var isRankID = index <= 50;
        _TxtId.transform.parent.gameObject.SetActive(isRankID);
        _NoIdObj.SetActive(!isRankID);

        _BtnHead.value = data.teacherid;
        HttpLoad.inst.LoadGifForAvatar(data.imgurl, _ImgHead);
        HttpLoad.inst.LoadGif(data.playicon, _ImgVip, null, false);
        _TxtName.SetText(data.nickname);
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");
        _ImgTitle.gameObject.SafeActive(false);
        _TxtNum.SetText(data.total.ToString());
        _RawHalfIcon.gameObject.SetActive(false);
        // _IsInited is cleared, and the corrected URL and sex are kept on the base fields for this
        // record.
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic,data.sex);
        _Sex = data.sex;
    }
}
/// <summary>
/// 豪气值
/// </summary>
public class GiftRankSelf : RankSelf
{
    public void SetItemInfo(int index, HomeGiftRankResponse data)
    {
        // Same rule as the charm row, but keyed on uid instead of id.
        if (data == null || data.uid == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        
        //提示语
        if (data.uid == 0)
        {
            _CenterObj.SafeActive(false);
            _Desc.gameObject.SafeActive(true);
            _Desc.SetText(System.Text.RegularExpressions.Regex.Replace(data.medal, "\\s", ""));
            return;
        }
        
        _AddMaterial(data.sex);
        _CenterObj.SafeActive(true);
        _Desc.gameObject.SafeActive(false);
        
        //序号
        _TxtId.SetText(index.ToString());
        var isRankID = index <= 50;
        _TxtId.transform.parent.gameObject.SetActive(isRankID);
        _NoIdObj.SetActive(!isRankID);

        _BtnHead.value = data.uid;
        HttpLoad.inst.LoadGifForAvatar(data.imgurl, _ImgHead);
        HttpLoad.inst.LoadGif(data.playicon, _ImgVip, null, false);
        _TxtName.SetText(data.name);
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");
        _ImgTitle.gameObject.SafeActive(false);
        _TxtNum.SetText(data.playhonor.ToString());
        _RawHalfIcon.gameObject.SetActive(false);
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic,data.sex);
        _Sex = data.sex;
    }
}
