/*
 * Drives one player's slot on the end-of-game settlement screen through setters that the caller
 * invokes one by one: avatar, name, seat-number sprite, identity sprite, description, win markers
 * and voice indicator. SetIcon and SetLock are opposites. SetIcon turns on the avatar decoration
 * (mask, ring and head backgrounds) and loads the avatar. SetLock shows the lock item and hides
 * that decoration along with the background, identity and seat number.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using WolfKill;
using DG.Tweening;
using Common;
using UnityEngine.EventSystems;
public class GamePlayerUIData_settlement : MonoBehaviour
{
    public GameObject Icon;
    public UIImage SeatIndex_Image;
    public GameObject bg_2;
    public UIImage identity;
    public UIImage winTips;
    public UIText playerName;
    public UIText des;

    public GameObject win_Bg;

    public WkAgoraSoundItem soundItem;

    public GameObject LockItem;
    public GameObject headbg;
    public GameObject mask;
    public GameObject bg_huan;

    public void SetIcon(string _headImg)
    {
        mask.SetActive(true);
        bg_huan.SetActive(true);
        headbg.SetActive(true);

        Icon.GetComponent<GifTextureContent>().LoadGif(_headImg);
    }

    public void SetName(string _name)
    {
        playerName.text = _name;
    }

    public void SetSeatID(string _seatId)
    {
        // The seat id string is used directly as the sprite name.
        SeatIndex_Image.SetSprite(_seatId.ToString());
        SeatIndex_Image.SetNativeSize();
    }

    public void SetUid(int uid)
    {
        soundItem.InitItem(uid);
    }

    public void SetIdentity(string _identity)
    {
        // A null or whitespace identity hides the icon; SetNativeSize still runs in both cases.
        if (_identity.IsNullOrWhitespace())
        {
            identity.gameObject.SetActive(false);
        }
        else
        {
            identity.gameObject.SetActive(true);
            identity.SetSprite(_identity);
        }
        identity.SetNativeSize();
    }

    public void SetSpeak(bool _isShow)
    {
        soundItem.gameObject.SetActive(_isShow);
    }

    public void SetWin(bool _isShow)
    {
        // The win tip takes the place of the seat-number image.
        winTips.gameObject.SetActive(_isShow);
        SeatIndex_Image.gameObject.SetActive(!_isShow);
    }

    public void SetDes(string _des)
    {
        des.text = _des;
    }

    public void SetShowWinBg(bool _isShow)
    {


        win_Bg.SetActive(_isShow);

    }


    public void SetLock()
    {
        LockItem.SetActive(true);

        mask.SetActive(false);
        bg_huan.SetActive(false);
        headbg.SetActive(false);

        bg_2.SetActive(false);
        identity.gameObject.SetActive(false);
        SeatIndex_Image.gameObject.SetActive(false);
    }
}
