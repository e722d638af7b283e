/*
 * Fills a chat row that announces a gift: a box opened or sent by a user (GiftToSelf), or a gift
 * given to another user (GiftToOther). OnInit must run before OnSetData, because it caches the
 * child objects and components that both fill methods write to, taking them from the item's
 * related-object list by fixed position. OnSetData picks the fill method from msgData.msgType, and
 * each method reads msgData.data and msgData.other. Each one sets the sender icon and name, the
 * action label, and the box and gift images and counts. It then asks the player cache for the
 * recipient and writes the recipient's name when that lookup answers.
 */
using System;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;

public class ChatGiftToMsgItem : ChatWindow.MsgItem
{
    public CustomHorizontalLayoutGroup2 layoutGroup2 { get; private set; }
    public GameObject vip { get; private set; }
    public GameObject name { get; private set; }
    public UIText nameText { get; private set; }
    public GameObject act { get; private set; }
    public GameObject toUser { get; private set; }
    public GameObject box { get; private set; }
    public GameObject boxNum { get; private set; }
    public GameObject gift { get; private set; }
    public GameObject giftNum { get; private set; }

    public GameObject getText { get; private set; }

    public UIButton msgBoxBtn { get; private set; }
    
    public UIText actText { get; private set; }
    public UIText toUserText { get; private set; }
    public UIImage boxImg { get; private set; }
    public UIImage vipImg { get; private set; }
    public UIImage giftImg { get; private set; }
    public UIText boxNumText { get; private set; }
    public UIText giftNumText { get; private set; }


    protected override void OnInit()
    {
        // Takes the first CustomHorizontalLayoutGroup2 found under this row, and both fill methods
        // may cap its maxWidth.
        this.layoutGroup2 = this.transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
        // Related objects 0 to 8 are read by fixed position, so the prefab's list order must match
        // these assignments.
        this.vip = this.uiItem.relatedGameObject[0];
        this.name = this.uiItem.relatedGameObject[1];
        this.nameText = this.name.GetComponent<UIText>();
        this.act = this.uiItem.relatedGameObject[2];
        this.toUser = this.uiItem.relatedGameObject[3];
        this.box = this.uiItem.relatedGameObject[4];
        this.boxNum = this.uiItem.relatedGameObject[5];
        this.gift = this.uiItem.relatedGameObject[6];
        this.giftNum = this.uiItem.relatedGameObject[7];
        this.getText = this.uiItem.relatedGameObject[8];
        // The button is always the last related object whatever the list length, and the fill
        // methods null-check it before use.
        this.msgBoxBtn = this.uiItem.relatedGameObject[this.uiItem.relatedGameObject.Length - 1].GetComponent<UIButton>();
        
        this.actText = this.act.GetComponent<UIText>();
        this.toUserText = this.toUser.GetComponent<UIText>();
        this.boxImg = this.box.GetComponent<UIImage>();
        this.boxNumText = this.boxNum.GetComponent<UIText>();
        this.giftNumText = this.giftNum.GetComponent<UIText>();
        this.vipImg = this.vip.GetComponent<UIImage>();
        this.giftImg = this.gift.GetComponent<UIImage>();
    }

    protected override void OnSetData()
    {
        // Any other message type leaves the row as it was.
        if (this.msgData.msgType == ChatMsgType.GiftToSelf)
        {
            OnSetData_Self();
        }
        else if (this.msgData.msgType == ChatMsgType.GiftToOther)
        {
            OnSetData_Other();
        }
    }


    protected virtual void OnSetData_Self()
    {
        // msgData.other must be an object array: entry 0 picks the gift in giftinfo, and entry 1
        // picks the recipient in that gift's users list.
        var otherData = msgData.other as object[];
        var index = Convert.ToInt32(otherData[0]);
        var toIndex = Convert.ToInt32(otherData[1]);
        var selfOpenBoxMsgData = this.msgData.data as SelfOpenBoxMsgData;

        // With no gift entries the method returns before touching any child, so the row keeps
        // whatever it showed before.
        if (selfOpenBoxMsgData.giftinfo == null || selfOpenBoxMsgData.giftinfo.Count < 1)
        {
            return;
        }

        // The layout width is capped at 335 only when Typeid is 40; otherwise maxWidth is not
        // changed here.
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 40)
        {
            layoutGroup2.maxWidth = 335;
        }

        var giftinfo = selfOpenBoxMsgData.giftinfo[index];
        if (msgBoxBtn != null)
        {
            // The button carries the sender's uid as its value.
            msgBoxBtn.value = selfOpenBoxMsgData.userinfo.uid;
        }
        // The recipient text is shown only when self is 0; with self 1 it is hidden and the
        // recipient lookup below is skipped.
        this.toUser.SetActive(selfOpenBoxMsgData.self == 0);

        // A positive boxnum drives the box icon, its count and getText together.
        bool isGetGift = (selfOpenBoxMsgData.boxnum) > 0;

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(selfOpenBoxMsgData.userinfo.vipicon, this.vipImg);
        SetNameEffect(this.nameText, selfOpenBoxMsgData.userinfo.color, selfOpenBoxMsgData.userinfo.name);
        // The action label is chosen by self: 0 picks the first text and any other value picks the
        // second.
        this.actText.SetText(selfOpenBoxMsgData.self == 0 ? "赠送" : "打开");
        
        this.getText.SetActive(isGetGift);

        if (isGetGift)
        {
            this.box.SetActive(true);
            this.boxNum.SetActive(true);
            // An empty box_icon skips the load, so the box image keeps its earlier picture.
            if (!string.IsNullOrEmpty(selfOpenBoxMsgData.box_icon))
            {
                var url = selfOpenBoxMsgData.box_icon;
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url, this.boxImg);
            }
            // The count is shown with an x prefix; for example, boxnum 3 gives "x3".
            this.boxNumText.SetText(string.Format("x{0}", selfOpenBoxMsgData.boxnum));
        }
        else
        {
            this.box.SetActive(false);
            this.boxNum.SetActive(false);
        }
        


        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(giftinfo.giftpic, this.giftImg);

        // When boxnum is 0 the gift count text is not updated.
        if (isGetGift)
        {
            // toIndex must be below giftinfo.users.Count, since the Count check only rules out an
            // empty list.
            if (selfOpenBoxMsgData.self == 0 && giftinfo.users.Count > 0)
            {
                var userGift = giftinfo.users[toIndex];
                this.giftNumText.SetText(string.Format("x{0}", userGift.num));

                // The lookup answers through a callback that can run after this method has
                // returned, so the name is written later.
                TW_PlayerMod.Inst.GetUserInfoByUidByCatche(userGift.uid, (userData) =>
                {
                    // The callback writes only if toUser still exists and is shown when the reply
                    // arrives, so a row switched to self 1 data in the meantime is not
                    // overwritten.
                    if (this.toUser != null && this.toUser.activeSelf)
                    {
                        // An empty color or "#666" falls back to #5768FF; for example, color
                        // "#FF0000" and nickname "abc" give "<color=#FF0000>abc</color>".
                        if (!string.IsNullOrEmpty(userData.color) && userData.color != "#666")
                        {
                            this.toUserText.SetText("<color=" + userData.color + ">" + userData.nickname + "</color>");
                        }

                        else
                        {
                            this.toUserText.SetText("<color=#5768FF>" + userData.nickname + "</color>");
                        }
                    }
                });
            }
            else if (selfOpenBoxMsgData.self == 1 && giftinfo.users.Count > 0)
            {
                // With self 1 only the count is shown; toUser is hidden, so no name lookup is
                // made.
                var userGift = giftinfo.users[toIndex];
                this.giftNumText.SetText(string.Format("x{0}", userGift.num));
            }
        }
    }

    protected virtual void OnSetData_Other()
    {
        // Here msgData.other is a single index into touserinfo.
        var index = Convert.ToInt32(this.msgData.other);
        var showGiftResponse = this.msgData.data as ShowGiftResponse;

        // With no recipients the row is left unchanged.
        if (showGiftResponse.touserinfo == null || showGiftResponse.touserinfo.Count < 1)
        {
            return;
        }

        if (TW_RoomMod.Inst.RoomInfo.Typeid == 40)
        {
            layoutGroup2.maxWidth = 335;
        }

        var touserinfo = showGiftResponse.touserinfo[index];
        if (msgBoxBtn != null)
        {
            msgBoxBtn.value = showGiftResponse.userinfo.uid;
        }

        bool isGetGift = (showGiftResponse.boxnum) > 0;

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(showGiftResponse.userinfo.vipicon, this.vipImg);
        SetNameEffect(this.nameText, showGiftResponse.userinfo.color, showGiftResponse.userinfo.name);
        // On this path the action label follows boxnum rather than self.
        this.actText.SetText(isGetGift? "赠送":"打赏");

        // The recipient is always shown for this message type.
        this.toUser.SetActive(true);
        TW_PlayerMod.Inst.GetUserInfoByUidByCatche(touserinfo.userid, (userData) =>
        {
            if (this.toUser != null && this.toUser.activeSelf)
            {
                // The colour comes from the touserinfo entry while the name comes from the
                // looked-up user; an empty colour or "#666" falls back to #5768FF.
                if (!string.IsNullOrEmpty(touserinfo.color) && touserinfo.color != "#666")
                {
                    this.toUserText.SetText("<color=" + touserinfo.color + ">" + userData.name + "</color>");
                }

                else
                {
                    this.toUserText.SetText("<color=#5768FF>" + userData.name + "</color>");
                }
            }
        });

        if (isGetGift)
        {
            this.box.SetActive(true);
            this.boxNum.SetActive(true);
            // Without box_icon, a built-in image is chosen by boxname, and any name other than the
            // two listed keeps the first address.
            if (string.IsNullOrEmpty(showGiftResponse.box_icon))
            {
                string url = "https://img.example/uploads/play2/gift/6369331703490408.png";
                switch (showGiftResponse.boxname)
                {
                    case "银宝箱":
                        url = "https://img.example/uploads/play2/gift/1129701703490425.png";
                        break;
                    case "紫晶":
                        url = "https://img.example/uploads/play2/gift/8386781703490442.png";
                        break;
                }
                
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url, this.boxImg);
            }
            else
            {
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(showGiftResponse.box_icon, this.boxImg);
            }
            this.boxNumText.SetText(string.Format("x{0}", showGiftResponse.boxnum));
        }
        else
        {
            this.box.SetActive(false);
            this.boxNum.SetActive(false);
        }

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(showGiftResponse.pathpic, this.giftImg);

        // Unlike the self path, the gift count is always written here, taken from
        // showGiftResponse.count.
        this.giftNumText.SetText(string.Format("x{0}", showGiftResponse.count));
        this.getText.SetActive(isGetGift);
    }
}
