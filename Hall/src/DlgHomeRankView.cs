/*
 * Fills the three podium slots of the charm and gift rank lists, one record per slot. A null
 * record, or an id or uid of -1, leaves the slot empty: no avatar, badge or score, and the
 * placeholder name. Otherwise the slot shows the name passed through _CorrectName, the avatar, the
 * badge image and the score. It also stores the corrected URL and sex on the base fields and
 * clears _IsInited.
 */
using GameCode.Scripts.Manager;
using Selrevio.Proto;

/// <summary>
/// 魅力榜
/// </summary>
public class CharmRankTopThreeItem : BaseRankTopThreeItem
{
    public void SetItemInfo(HomeCharmRankResponse data)
    {
        // Null comes from the padding in the page view's SetData when fewer than three records
        // arrive.
        if (data == null || data.id == -1)
        {
            _SetHeadIcon(null);
            _ImgVip.gameObject.SafeActive(false);
            _TxtUid.gameObject.SafeActive(false);
            _TxtName.SetText("虚位以待");
            _RawImgHalfIcon.gameObject.SetActive(false);
            
            return;
        }

        _SetMaterial(data.sex);
        //主播
        _ImgVip.gameObject.SafeActive(true);
        _TxtUid.gameObject.SafeActive(true);
        _BtnHead.value = data.teacherid;
        _TxtName.SetText(_CorrectName(data.nickname));
        _SetHeadIcon(data.imgurl);
        HttpLoad.inst.LoadGif(data.playicon, _ImgVip, null,false);
        _RawImgHalfIcon.gameObject.SetActive(false);
        // The score (total) is written into the _TxtUid field, not a user id.
        _TxtUid.SetText(data.total.ToString());
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic,data.sex);
        _Sex = data.sex;
    }
}
/// <summary>
/// 豪气榜
/// </summary>
public class GiftRankTopThreeItem : BaseRankTopThreeItem
{
    public void SetItemInfo(HomeGiftRankResponse data)
    {
        if (data == null || data.uid == -1)
        {
            _SetHeadIcon(null);
            _ImgVip.gameObject.SafeActive(false);
            _TxtUid.gameObject.SafeActive(false);
            _TxtName.SetText("虚位以待");
            _RawImgHalfIcon.gameObject.SetActive(false);
            return;
        }

        _SetMaterial(data.sex);
        _ImgVip.gameObject.SafeActive(true);
        _TxtUid.gameObject.SafeActive(true);
        _BtnHead.value = data.uid;
        _TxtName.SetText(_CorrectName(data.name));
        _SetHeadIcon(data.imgurl);
        HttpLoad.inst.LoadGif(data.playicon, _ImgVip, null,false);
        _RawImgHalfIcon.gameObject.SetActive(false);
        _TxtUid.SetText(data.playhonor);
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic,data.sex);
        _Sex = data.sex;
    }
}
