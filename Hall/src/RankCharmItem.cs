/*
 * Fills one scrolling row of the charm list, covering rank text, avatar, badge, name, gender icon,
 * score and a gender-based half image.
 */
using GameCode.Scripts.Manager;
using Selrevio.Proto;

public class RankCharmItem : BaseRankItem
{
    public void SetItemInfo(int index, HomeCharmRankResponse data)
    {
        // The row index is offset by 4, since row 0 holds _Datas[3], the fourth-ranked record.
        _TxtId.SetText((index + 4).ToString());
        _SetMaterial(data.sex);
        
        _BtnHead.value = data.teacherid;
        HttpLoad.inst.LoadGifForAvatar(data.imgurl, Tp<UIImage>.Get(_ImgHead));
        HttpLoad.inst.LoadGif(data.playicon, Tp<UIImage>.Get(_ImgVip), null, false);
        _TxtName.SetText(data.nickname);
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");
        // sex 1 picks the male texture and any other value the female one, and the background
        // copies the same texture.
        _RawImgHalfIcon.texture = data.sex == 1 ? _RawImgMail.texture : _RawImgFeMail.texture;
        _RawImageBg.texture = _RawImgHalfIcon.texture;
        _ImgTitle.gameObject.SafeActive(false);
        _TxtNum.SetText(data.total.ToString());
        _RawImgHalfIcon.gameObject.SetActive(false);
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic,data.sex);
        _Sex = data.sex;
    }
}
