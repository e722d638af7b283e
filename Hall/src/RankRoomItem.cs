/*
 * Fills one row of the room rank list below the top three, with rank number, avatar, VIP icon,
 * name, gender icons and score.
 */
using Selrevio.Proto;

public class RankRoomItem : BaseRankItem
{
    public void SetItemInfo(int index, RoomRankResponse data)
    {
        // Rows start after the top three, so row 0 shows rank 4.
        _TxtId.SetText((index + 4).ToString());

        _SetMaterial(data.sex);


        
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(data.avatar, _ImgHead, null);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.vipicon, _ImgVip, null, false);

        _TxtName.SetText(data.nickname);

        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");

        // sex 1 picks the male texture; any other value picks the female one.
        _RawImgHalfIcon.texture = data.sex == 1 ? _RawImgMail.texture : _RawImgFeMail.texture;

        _RawImageBg.texture = _RawImgHalfIcon.texture;

        Utils.SafeActive(_ImgTitle.gameObject, false);
        _TxtNum.SetText(data.score.ToString());
        _RawImgHalfIcon.gameObject.SetActive(false);

        // Clears _IsInited and records the corrected picture URL and sex for later use by the row.
        _IsInited = false;
        _Url = _CorrectUrl(data.xiuPic, data.sex);
        _Sex = data.sex;
    }
}
