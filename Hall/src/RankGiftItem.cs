/*
 * Fills one scrolling row of the gift list, showing the same fields as the charm row but taken
 * from uid, name and playhonor.
 */
using GameCode.Scripts.Manager;
using Selrevio.Proto;

public class RankGiftItem : BaseRankItem
{
    public void SetItemInfo(int index,HomeGiftRankResponse data)
    {
        // The displayed rank is index + 4: row 0 shows 4 because the first three ranks sit in the
        // podium.
        _TxtId.SetText((index+4).ToString());

        _SetMaterial(data.sex);
        
        _BtnHead.value = data.uid;
        HttpLoad.inst.LoadGifForAvatar(data.imgurl, _ImgHead);
        HttpLoad.inst.LoadGif(data.playicon, _ImgVip, null,false);
        _TxtName.SetText(data.name);
        
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");
        
        // sex 1 selects the male half texture and any other value the female one; the background
        // reuses it.
        _RawImgHalfIcon.texture = data.sex == 1 ? _RawImgMail.texture : _RawImgFeMail.texture;
        _RawImageBg.texture = _RawImgHalfIcon.texture;
        _RawImgHalfIcon.gameObject.SetActive(false);
        
        _ImgTitle.gameObject.SafeActive(false);
        _TxtNum.SetText(data.playhonor);
        _RawImgHalfIcon.gameObject.SetActive(false);
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic, data.sex);
        _Sex = data.sex;
    }
}
