/*
 * Fills the local user's own row in the room charm ranking. A null record or uid -1 hides the row,
 * and uid 0 shows only a message text. Any other uid fills the ranked entry and stores the picture
 * address and sex.
 */
using System.Text.RegularExpressions;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class RoomRankCharmSelf : RankSelf
{
    public void SetItemInfo(int index, RoomRankResponse data)
    {
        if (data == null || data.uid == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        
        gameObject.SetActive(true);
        
        // For uid 0 the message comes from medal with all whitespace removed, e.g. "a b" becomes
        // "ab".
        if (data.uid == 0)
        {
            Utils.SafeActive(_CenterObj,false);
            Utils.SafeActive(_Desc.gameObject,true);
            var desc = data.medal;
            desc = Regex.Replace(desc, @"\s", ""); //去掉空格
            _Desc.SetText(desc);
            return;
        }
        
        _AddMaterial(data.sex);
        Utils.SafeActive(_CenterObj,true);
        Utils.SafeActive(_Desc.gameObject,false);
        _TxtId.SetText(index.ToString());
        // Ranks up to 50 show the number; above that, e.g. index 51, the no-rank object shows
        // instead.
        var isShowMedal = index <= 50;
        _TxtId.transform.parent.gameObject.SetActive(isShowMedal);
        _NoIdObj.SetActive(!isShowMedal);
        _BtnHead.value = data.uid;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(data.avatar, _ImgHead);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.vipicon, _ImgVip);
        _TxtName.SetText(data.nickname);
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");
        Utils.SafeActive(_ImgTitle.gameObject,false);
        _TxtNum.SetText(data.score.ToString());
        _RawHalfIcon.gameObject.SetActive(false);
        _IsInited = false;
        // The corrected picture address and sex are kept with _IsInited cleared, for later use by
        // RankSelf.
        _Url = _CorrectUrl(data.xiuPic, data.sex);
        _Sex = data.sex;
    }
}
