/*
 * Fills one entry of an online-user list. Awake caches widgets from the UIItem related objects at
 * indices 3, 4, 5, 6 and 10. SetItemInfo then loads avatar and VIP icon, sets name and gender
 * icon, and shows the medal only when the record has one.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class OnLineItem : MonoBehaviour
{
    private UIImage _ImgHead;
    private UIText _TxtName;
    private UIImage _ImgMale;
    private UIImage _ImgVip;
    private UIImage _ImgTitle;

    private void Awake()
    {
        var relGos = gameObject.GetComponent<UIItem>().relatedGameObject;
        _ImgHead = relGos[3].GetComponent<UIImage>();
        _TxtName = relGos[4].GetComponent<UIText>();
        _ImgMale = relGos[5].GetComponent<UIImage>();
        _ImgVip = relGos[6].GetComponent<UIImage>();
        _ImgTitle = relGos[10].GetComponent<UIImage>();
    }

    public void SetItemInfo(int index, Selrevio.Proto.UserInfoResponsedData data) //更新当前item显示的内容
    {
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(data.avatar, _ImgHead);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.vipicon, _ImgVip);
        _TxtName.SetText(data.nickname);
        // Sex 1 picks the boy icon; any other value picks the female icon.
        _ImgMale.SetSprite(data.sex == 1 ? "icon_boy" : "icon_gender_female");

        // Hidden first so a reused item does not keep a previous user's medal.
        Utils.SafeActive(_ImgTitle.gameObject, false);
        if (string.IsNullOrEmpty(data.medal))
        {
            Utils.SafeActive(_ImgTitle.gameObject, false);
            return;
        }

        Utils.SafeActive(_ImgTitle.gameObject, true);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.medal, _ImgTitle);
    }
}
