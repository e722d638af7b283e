/*
 * Draws one room seat. SetData picks one of three looks from a SeatInfo, and the smaller setters
 * later update owner, ready and speaking state. A null info shows a locked seat, and an empty
 * nickname shows an open seat that can be sat in. Any other info shows the player with avatar,
 * name, grade, owner and ready marks, and an optional frame animation. Speaking state lives in a
 * field, so a later SetData keeps the sound indicator as it was.
 */
using DG.Tweening;
using System;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class RoomSeatInfo : MonoBehaviour
{
    public GameObject root;
    public UIButton Mask;
    public GameObject Icon;
    public WolfKill.WkAgoraSoundItem SoundItem;
    public GameObject ReadyImg, OwnerImg;
    public UIText playerName, Rank;
    public UIButton SitDownBtn;
    public SvgaComponent Frame;
    public UIImage LockItem, SeatIndex_Image;
    public GameObject bg_huan, me, bg_info;


    private bool _ifShowSpeaking = false;
  

    public void SetData(SeatInfo info)
    {
        // The sound item is cleared before every redraw, including null and empty seats. It is
        // initialised again only for an occupied seat.
        SoundItem.Clear();
        if (info == null) { SetNullPlayerView(); return; }
        // An empty nickname marks an open seat.
        if (info.NickName == string.Empty) { SetEmptyPlayerView(info); return; }
        SetNormalItemView(info);
        // The mask value is set to the user ID only for occupied seats, because the null and empty
        // paths return before this line.
        Mask.value = info.UserID;
    }

    void SetNullPlayerView()
    {
        SeatIndex_Image.gameObject.SetActive(false);
        Mask.gameObject.SetActive(false);
        root.SetActive(false);
        SitDownBtn.enabled = false;
        LockItem.gameObject.SetActive(true);
        bg_info.gameObject.SetActive(false);
        bg_huan.SetActive(false);
        SitDownBtn.gameObject.SetActive(false);
        Frame.gameObject.SetActive(false);
        SoundItem.gameObject.SetActive(false);
    }

    void SetEmptyPlayerView(SeatInfo info)
    {
        SitDownBtn.enabled = true;
        SeatIndex_Image.SetSprite("seatIndex_" + info.SeatID);
        SeatIndex_Image.gameObject.SetActive(true);
        // Both the sit-down button value and the index sprite name come from SeatID, so seat 3
        // uses seatIndex_3.
        SitDownBtn.value = info.SeatID;
        Mask.gameObject.SetActive(false);
        root.SetActive(false);
        LockItem.gameObject.SetActive(false);
        bg_info.gameObject.SetActive(true);
        bg_huan.SetActive(true);
        SitDownBtn.gameObject.SetActive(true);
        Frame.gameObject.SetActive(false);
        SoundItem.gameObject.SetActive(false);
        me.SetActive(false);
    }

    void SetNormalItemView(SeatInfo info)
    {
        SitDownBtn.enabled = true;
        me.SetActive(info.UserID == Selrevio.Const.Store.userData.uid);
        LockItem.gameObject.SetActive(false);
        bg_info.gameObject.SetActive(true);
        bg_huan.SetActive(true);
        SitDownBtn.gameObject.SetActive(true);
        root.SetActive(true);
        Mask.gameObject.SetActive(true);
        SitDownBtn.value = info.SeatID;
        SeatIndex_Image.SetSprite("seatIndex_" + info.SeatID);
        SeatIndex_Image.gameObject.SetActive(true);
        Icon.GetComponent<GifTextureContent>().LoadGif(info.HeadImg);
        playerName.text = info.NickName;
        Rank.text = info.Grading;
        // Follows the last SetSpeaking call rather than any field of info.
        SoundItem.gameObject.SetActive(_ifShowSpeaking);
        OwnerImg.SetActive(info.RoomOwner);
        ReadyImg.SetActive(info.IsReady);
        SoundItem.InitItem(info.UserID);

        // A frame is shown only for a non-empty name that does not contain spine. Spine frames are
        // not played here.
        if (info.HeadFrame != string.Empty && !info.HeadFrame.Contains("spine"))
        {
            Frame.gameObject.SetActive(true);
            Frame.PlaySvga(info.HeadFrame);
        }
        else
        {
            Frame.gameObject.SetActive(false);
        }
    }

    public void SetOwner(bool isOwner)
    {
        OwnerImg.SetActive(isOwner);
    }

    public void SetSpeaking(bool isSpeaking) 
    {
        _ifShowSpeaking = isSpeaking;
        SoundItem.gameObject.SetActive(isSpeaking);
    }

    public void SetReady(bool isReady)
    {
        ReadyImg.SetActive(isReady);
    }
}
