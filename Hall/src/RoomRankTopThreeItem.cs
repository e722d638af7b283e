/*
 * Fills one top-three slot in the room ranking: null or uid -1 shows an empty placeholder with no
 * head, VIP or number, otherwise name, VIP icon, head and score appear.
 */
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class RoomRankTopThreeItem : BaseRankTopThreeItem
{
    public void SetItemInfo(RoomRankResponse data)
    {
        if (data == null || data.uid == -1)
        {
            _SetHeadIcon(null);
            Utils.SafeActive(_ImgVip.gameObject, false);
            Utils.SafeActive(_TxtUid.gameObject, false);
            _TxtName.SetText("虚位以待");
            _RawImgHalfIcon.gameObject.SetActive(false);
            return;
        }
        
        _SetMaterial(data.sex);
        Utils.SafeActive(_ImgVip.gameObject, true);
        Utils.SafeActive(_TxtUid.gameObject, true);
        _TxtName.SetText(_CorrectName(data.nickname));
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.vipicon, _ImgVip);
        _SetHeadIcon(data.avatar);
        _RawImgHalfIcon.gameObject.SetActive(false);
        // The score is written into the _TxtUid text field.
        _TxtUid.SetText(data.score.ToString());
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic, data.sex);
        _Sex = data.sex;
    }
}
