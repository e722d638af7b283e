/*
 * Builds the different kinds of entries in a room's public chat. Each class derives from
 * ChatWindow.MsgItem and works in two steps. OnInit looks up child components by fixed positions
 * in uiItem.relatedGameObject and keeps them. OnSetData then casts msgData.data to the payload
 * type it expects and fills those components, so OnInit must run first. Many of the classes give
 * the last relatedGameObject entry's button the sender uid, and many shrink their width or size
 * when the room Typeid is 40.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using LitJson;
using GameCode.Scripts.Manager;
using IxsaRa;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 公屏消息——用戶進房間提示消息
/// </summary>
public class ChatEnterMsgItem:ChatWindow.MsgItem
{
    public CustomHorizontalLayoutGroup2 layoutGroup2 { private set; get; }
    public GameObject vipLevel { private set; get; }
    public GameObject medalObj { private set; get; }
    public GameObject Name { private set; get; }
    public UIText nameText { private set; get; }
    public UIButton msgBoxBtn { private set; get; }
    protected override void OnInit()
    {
        // GetComponentInChildren also searches this object itself and returns the first match, so
        // the prefab should hold only one CustomHorizontalLayoutGroup2.
        layoutGroup2 = transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
        // The prefab's relatedGameObject order must be VIP icon, medal, then name, because these
        // entries are read by position.
        vipLevel = uiItem.relatedGameObject[0];
        medalObj = uiItem.relatedGameObject[1];
        Name = uiItem.relatedGameObject[2];
        nameText = Name.GetComponent<UIText>();
        var tempRelatedObj = uiItem.relatedGameObject;
        // The tap button is taken from the last entry so it is found whatever the array length.
        // GetComponent returns null when the entry has no UIButton, which is why OnSetData checks
        // it before use.
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
    }

    protected override void OnSetData()
    { 
        // Rooms of type 40 cap the line at 440 units; all other rooms get 600.
        if(Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            layoutGroup2.maxWidth = 440f;
        }
        else
        {
            layoutGroup2.maxWidth = 600f;
        }
        ChatEnterMsgResponseData item = msgData.data as ChatEnterMsgResponseData;
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.uid;
        if (!String.IsNullOrEmpty(item.vipicon))//vip等级图标
        {
            HttpLoad.inst.LoadGif(item.vipicon, vipLevel.GetComponent<UIImage>());
        }
        // An empty color or the value "#666" falls back to #5768FF. For example, color "#666"
        // shows the name in #5768FF, while "#FF0000" is used as given.
        String nameColor = "#5768FF";
        if (!String.IsNullOrEmpty(item.color) && item.color != "#666")
            nameColor = item.color;
        String nickName = Utils.GetPureName(item.nickname);
        // When the entry belongs to the local user (uid equals Store.userData.uid), "(我)" is
        // appended after the name has been through Utils.GetPureName.
        if (item.uid == Store.userData.uid)
            nickName += "(我)";
        SetNameEffect(nameText, nameColor, nickName);
        // The layout is recalculated after the name text changes, so the row width reflects the
        // new name within maxWidth.
        layoutGroup2?.CustomCalLayoutHorizontalAndLayoutVertical();
    }
}
/// <summary>
/// 公屏消息——文本消息
/// </summary>
public class ChatTextMsgItem : ChatWindow.MsgItem
{ 
    public UIButton msgBoxBtn { private set; get; }
    public UIItem userInfoUIItem { private set; get; }
    public UITextMeshPro msgUITmp { private set; get; }
    public UIImage msgBg { private set; get; }
    public HorizontalLayoutGroup horizontalLayoutGroup { private set; get; }
    /// <summary>
    /// Both values are protected fields, so a subclass can change the font size or base width
    /// before OnSetData reads them.
    /// </summary>
    protected int fontSize = 30;
    protected float defaultLimitWidth = 500f;
    protected override void OnInit()
    {
        var tempRelatedObj = uiItem.relatedGameObject;
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUITmp = uiItem.relatedGameObject[2].GetComponent<UITextMeshPro>();
        msgBg = uiItem.relatedGameObject[1].GetComponent<UIImage>();
        horizontalLayoutGroup = msgBg.transform.GetComponent<HorizontalLayoutGroup>();
    }

    protected override void OnSetData()
    {
        // The width limit starts at 500; rooms of type 40 take off 180, giving 320.
        float limitWidth = defaultLimitWidth;
        if(Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 180;
        TextMsgResponseData item = msgData.data as TextMsgResponseData;
        if (msgBoxBtn != null)
        {
            // The long-press data carries the sender uid, nickname and raw message text, and the
            // tap value is the sender uid.
            msgBoxBtn.btnParam = new MsgTextLongPressHandlerData{ Uid= item.userinfo.uid, NickName = item.userinfo.nickname,Msg= item.message };
            msgBoxBtn.IsUILongPress = true;
            msgBoxBtn.value = item.userinfo.uid;
        }

        // Width and font size are set before SetText at the end, so the text is laid out with this
        // entry's limits.
        msgUITmp.controlWidth = limitWidth;//设置最大限宽
        msgUITmp.fontSize = fontSize;//设置消息内容字体大小
        SetMsgUserinfo(userInfoUIItem, item.userinfo,true,true);

        // A custom bubble is used only when bubble is 1 and bubble_app is present; every other
        // case takes the default styling branch.
        if(item.userinfo.bubble == 1 && item.userinfo.bubble_app != null)//背景和文本颜色使用接口返回
        {
            // bubble_app is turned into a string and deserialized as BubbleApp. Any exception in
            // parsing or applying it is logged, and the background and color stay as they were.
            var JsonStr = item.userinfo.bubble_app.ToString();
            try
            {
                BubbleApp jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<BubbleApp>(JsonStr);
                if (!String.IsNullOrEmpty(jsonObj.bg))
                {
                    var bgUrl = HttpMgr.ReplacePath(jsonObj.bg);//背景图
                    // The background URL is first rewritten by HttpMgr.ReplacePath, then loaded
                    // into msgBg with a uniform 0.45 Vector4 through chatWindow.SetAsyncImage.
                    chatWindow.SetAsyncImage(bgUrl,msgBg,new Vector4(0.45f,0.45f,0.45f,0.45f));
                }

                // text_color must be an HTML color string that ColorUtility.TryParseHtmlString
                // accepts; otherwise the text color is left unchanged.
                if(jsonObj != null && ColorUtility.TryParseHtmlString(jsonObj.text_color, out Color textColor))
                {
                    msgUITmp.color = textColor;
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("devuser:"+e.ToString());
            }
        }
        else//没有的话设置为默认
        {
            // This branch resets the sprite, the white text and the 30-unit padding on every side.
            // A view that was styled by the bubble branch is therefore returned to its defaults.
            msgBg.SetSprite("chat_default_bg");
            msgUITmp.color = Color.white;
            if(horizontalLayoutGroup != null)
            {//默认padding值改回
                RectOffset padding = new RectOffset(30, 30, 30, 30);
                horizontalLayoutGroup.padding = padding;
            }
        }
        // Emoji are converted by EmojiHelper into TextMeshPro text before the message is shown.
        msgUITmp.SetText(EmojiHelper.ReplaceEmojiToTMPText(item.message));
    }
}

/// <summary>
/// 公屏消息——图片消息
/// </summary>
public class ChatImageMsgItem : ChatWindow.MsgItem
{
    public UIButton msgBoxBtn { private set; get; }
    public UIItem userInfoUIItem { private set; get; }
    public UIImage msgUIImage { private set; get; }
    public UIButton imgBtn { private set; get; }
    public LayoutElement layoutElement { private set; get; }
    /// <summary>
    /// This is a per-item copy of the image material, created the first time SetMatValue needs to
    /// change shader values.
    /// </summary>
    private Material createMat;
    protected override void OnInit()
    {
        var tempRelatedObj = uiItem.relatedGameObject;
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUIImage = uiItem.relatedGameObject[1].GetComponent<UIImage>();
        // The image and its button sit on the same object, so tapping or long-pressing the picture
        // acts on item.image.
        imgBtn = uiItem.relatedGameObject[1].GetComponent<UIButton>();
        layoutElement = msgUIImage.transform.GetComponent<LayoutElement>();
    }

    protected override void OnSetData()
    {
        ImageMsgResponseData item = msgData.data as ImageMsgResponseData;
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.userinfo.uid;
        SetMsgUserinfo(userInfoUIItem, item.userinfo, true, true);
        imgBtn.url = item.image;
        imgBtn.btnParam = new MsgImageLongPressHandlerData { Uid = item.userinfo.uid, NickName = item.userinfo.nickname, Url = item.image };
        imgBtn.IsUILongPress = true;

        //调整图片宽高
        layoutElement.preferredWidth = 240f;
        // The box starts at 240×240. The height is then replaced from the ratio, and the width
        // stays at 240.
        layoutElement.preferredHeight = 240f;

        float maxImgSize = 360f;//最大限高
        // An empty ratio counts as 1, zero becomes 1 and negatives are made positive. The height
        // is 240 divided by the ratio, capped at 360. For example, ratio "2" gives 120, and ratio
        // "0.5" gives 480, which is capped to 360.
        float ratio = Convert.ToSingle(string.IsNullOrEmpty(item.ratio) ? "1" : item.ratio);
        if (ratio == 0)
            ratio = 1;
        ratio = Mathf.Abs(ratio);
        float msgImgH = 240f / ratio;//计算出实际的长宽比例，原先的宽不变，高度跟随比例变换

        msgImgH = Mathf.Min(maxImgSize, msgImgH);//控制图片最大高度
        layoutElement.preferredHeight = msgImgH;

        if (!String.IsNullOrEmpty(item.image))
        {
            //加载图片
            HttpLoad.inst.LoadGif(item.image, msgUIImage, () => {
                // This runs after the image has loaded; it does nothing if the image component or
                // its sprite is missing by then.
                if (msgUIImage != null && msgUIImage.sprite != null)//图片加载成功后
                {
                    // This is the box's width-to-height ratio. For example, a height of 360 gives
                    // 240/360 ≈ 0.667, and a height of 240 gives 1.
                    float valueForAspectRatio = 240f / msgImgH;
                    //调整图片材质参数
                    float aspectRatio = msgUIImage.sprite.texture.width * 1f / msgUIImage.sprite.texture.height;
                    // Shader values are set only for a box that is not square and a material that
                    // exposes _AspectRatio.
                    if(msgUIImage.material != null && valueForAspectRatio != 1 && msgUIImage.material.HasProperty("_AspectRatio"))
                    {
                        // The radius scales inversely with height. For example, 14.4/240 = 0.06
                        // and 14.4/120 = 0.12.
                        SetMatValue(valueForAspectRatio, 14.4f / msgImgH);
                    }
                    //是否需要图片裁剪
                    if (Mathf.Abs(valueForAspectRatio - aspectRatio) > 0.01f)
                    {
                        CalculateCropRectangle(msgUIImage.sprite.texture.width, msgUIImage.sprite.texture.height, valueForAspectRatio, out float x, out float y, out float newWidth, out float newHeight);
                        var spt = Sprite.Create(msgUIImage.sprite.texture, new Rect(x, y, newWidth, newHeight), new Vector2(0.5f, 0.5f));
                        msgUIImage.sprite = spt;
                    }
                }
            });
        }
    }

    /// <summary>
    /// The first call copies the image's current material and assigns the copy, so shader changes
    /// affect only this item. Later calls reuse the copy and write each float only when it differs.
    /// </summary>
    protected void SetMatValue(float aspectRatio,float radiusValue)
    {
        if(createMat == null)
        {
            createMat = GameObject.Instantiate(msgUIImage.material);
            msgUIImage.material = createMat;
        }
        if(createMat.GetFloat("_AspectRatio") != aspectRatio)
            createMat.SetFloat("_AspectRatio", aspectRatio);

        if(createMat.GetFloat("_Radius") != radiusValue)
            createMat.SetFloat("_Radius", radiusValue);
    }

}

/// <summary>
/// 公屏消息——点歌消息
/// </summary>
public class ChatOrderSongMsgItem:ChatWindow.MsgItem
{ 
    public GameObject vipLevel { private set; get; }
    public GameObject medalObj { private set; get; }
    public UITextMeshPro text { private set; get; }
    public UIImage vipImg { private set; get; }
    protected override void OnInit()
    {
        vipLevel = uiItem.relatedGameObject[0];
        medalObj = uiItem.relatedGameObject[1];
        text = uiItem.relatedGameObject[2].GetComponent<UITextMeshPro>();
        vipImg = vipLevel.GetComponent<UIImage>();
    }

    protected override void OnSetData()
    {
        // The VIP icon loads only for a non-empty URL. The message is a single rich-text line.
        OrderSongMsg item = msgData.data as OrderSongMsg;
        if (!String.IsNullOrEmpty(item.userinfo.vipicon))
            HttpLoad.inst.LoadGif(item.userinfo.vipicon, vipImg);

        // The line shows the requester's nickname, then the singer in #5768FF, then the song name
        // in green inside brackets.
        text.SetText(string.Format("{0}：我想听<color=#5768FF>{1}</color>唱的<color=Green>[{2}]</color>", item.userinfo.nickname, item.singer_nickname,item.song_name));
    }
}

/// <summary>
/// 公屏消息——情书消息
/// </summary>
public class ChatConfessionMsgItem : ChatWindow.MsgItem
{
    /// <summary>
    /// This counter is static, so all confession items share it. Each OnSetData shows style
    /// curCardIndex % 5 and then increments it. For example, when the counter is 6 the card at
    /// index 1 is shown.
    /// </summary>
    private static int curCardIndex = 0;
    public UIImage vipLevel { private set; get; }
    public UIImage medalObj { private set; get; }
    public GameObject nameItem { private set; get; }
    public UIText nameItemText { private set; get; }
    public UIItem cardItem { private set; get; }
    public UIItem cardPool { private set; get; }
    public List<GameObject> cards { private set; get; }
    public UIItem labelPool { private set; get; }
    public List<GameObject> labels { private set; get; }
    public UIImage headLeft { private set; get; }
    public UIImage headLeft_ParentImg { private set; get; }
    public UIImage headRight { private set; get; }
    public UIImage headRight_ParentImg { private set; get; }
    public UIText card_text5 { private set; get; }
    public UIText card_text7 { private set; get; }
    public UIText card_text8 { private set; get; }
    public UIText card_text9 { private set; get; }
    protected override void OnInit()
    {
        vipLevel = uiItem.relatedGameObject[0].GetComponent<UIImage>();
        medalObj = uiItem.relatedGameObject[1].GetComponent<UIImage>();
        nameItem = uiItem.relatedGameObject[2];
        nameItemText = nameItem.GetComponent<UIText>();
        // The card prefab uses these positions: 0 card pool, 1 label pool, 2 and 3 flags, 4 left
        // head, 5 left name, 6 right head, 7 to 9 texts.
        cardItem = uiItem.relatedGameObject[3].GetComponent<UIItem>();

        cardPool = cardItem.relatedGameObject[0].GetComponent<UIItem>();
        cards = new List<GameObject>();
        cards.Add(cardPool.relatedGameObject[0]);
        cards.Add(cardPool.relatedGameObject[1]);
        cards.Add(cardPool.relatedGameObject[2]);
        cards.Add(cardPool.relatedGameObject[3]);
        cards.Add(cardPool.relatedGameObject[4]);

        labelPool = cardItem.relatedGameObject[1].GetComponent<UIItem>();
        labels = new List<GameObject>();
        labels.Add(labelPool.relatedGameObject[0]);
        labels.Add(labelPool.relatedGameObject[1]);
        labels.Add(labelPool.relatedGameObject[2]);
        labels.Add(labelPool.relatedGameObject[3]);
        labels.Add(labelPool.relatedGameObject[4]);

        headLeft = cardItem.relatedGameObject[4].GetComponent<UIImage>();
        // The frames behind the two avatars are enabled only inside the load callbacks in
        // OnSetData, once each avatar has arrived.
        headLeft_ParentImg = headLeft.rectTransform.parent.GetComponent<UIImage>();
        headRight = cardItem.relatedGameObject[6].GetComponent<UIImage>();
        headRight_ParentImg = headRight.rectTransform.parent.GetComponent<UIImage>();

        card_text5 = cardItem.relatedGameObject[5].GetComponent<UIText>();
        card_text7 = cardItem.relatedGameObject[7].GetComponent<UIText>();
        card_text8 = cardItem.relatedGameObject[8].GetComponent<UIText>();
        card_text9 = cardItem.relatedGameObject[9].GetComponent<UIText>();
    }

    protected override void OnSetData()
    {
        ConfessionData item = msgData.data as ConfessionData;
        // ByName is shown at once. The lookup below may later replace it with the looked-up
        // nickname and color, and keeps it if no user info comes back.
        nameItemText.text = item.ByName;
        Singleton<TW_PlayerMod>.Inst.GetUserInfoByUidByCatche(item.ByUid,(uinfo)=> {
            if (uinfo == null)
                return;
            if (!string.IsNullOrEmpty(uinfo.vipicon))
            {
                HttpLoad.inst.LoadGif(uinfo.vipicon, vipLevel);
            }
            SetNameEffect(nameItemText, uinfo.color, uinfo.nickname);
            if (!string.IsNullOrEmpty(uinfo.medal))
            {
                // The medal object is shown and loaded only when a medal URL exists; otherwise its
                // sprite is cleared and it is hidden.
                medalObj.gameObject.SetActive(true);
                HttpLoad.inst.LoadGif(uinfo.medal, medalObj);
            }
            else
            {
                medalObj.sprite = null;
                medalObj.gameObject.SetActive(false);
            }
        });
        // Type-40 rooms get a 410×220 card at 0.64 scale. There is no else branch, so other rooms
        // keep the prefab size.
        if (Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            cardItem.transform.rectTransform().sizeDelta = new Vector2(410, 220);
            cardItem.transform.rectTransform().localScale = Vector3.one * 0.64f;
        }
            
        var curIndex = curCardIndex % cards.Count;
        for (int i = 0; i < cards.Count; i++)
        {
            // Exactly one card and the label at the same index are active; all the others are
            // hidden.
            cards[i].SetActive(curIndex == i);
        }

        for (int i = 0; i < labels.Count; i++)
        {
            labels[i].SetActive(curIndex == i);
        }

        // Each flag object shows only when its field is nonzero.
        cardItem.relatedGameObject[2].SetActive(item.Top != 0);
        cardItem.relatedGameObject[3].SetActive(item.ConfessionGlobal != 0);

        HttpLoad.inst.LoadGif(item.ByAvatar, headLeft, () => { headLeft_ParentImg.enabled = true; });
        card_text5.text = item.ByName;
        HttpLoad.inst.LoadGif(item.ToAvatar, headRight, () => { headRight_ParentImg.enabled = true; });
        card_text7.text = item.ToName;
        // A null Days shows as an empty string.
        card_text8.text = item.Days ?? "";
        card_text9.text = item.Content;

        // The counter is advanced after drawing, so the next confession uses the next style.
        curCardIndex++;
    }
}
/// <summary>
/// Shows one rich-text line announcing that a user claimed a red packet.
/// </summary>
public class ChatMaxRedPackageMsgItem : ChatWindow.MsgItem
{
    public UIText text { private set; get; }
    protected override void OnInit()
    {
        text = uiItem.relatedGameObject[0].GetComponent<UIText>();
    }

    protected override void OnSetData()
    {
        var item = msgData.data as LuckyMoneyMaxData;
        var desc = GetRedPacageDesc(item);
        text.SetText(desc);
    }

    string GetRedPacageDesc(LuckyMoneyMaxData enterData)
    {
        var desc = "";
        var tName = enterData.nickname;
        // The viewer is detected through userinfo.uid, and the name is replaced with "你".
        // Otherwise the top-level nickname is shown.
        if (enterData.userinfo.uid == Store.userData.uid)
            tName = "你";
        var targetName = enterData.from;

        // Both names start in #8382FF. Only the claimer's color can be overridden, and an empty
        // value or "#666" keeps the default.
        var defaultHexColor = "#8382FF";

        var nameColorTag = defaultHexColor;

        var targetColorTag = defaultHexColor;

        if (!String.IsNullOrEmpty(enterData.userinfo.color) && enterData.userinfo.color != "#666")
            nameColorTag = enterData.userinfo.color;
        // best == 1 adds the amount, the unit and a closing clause; any other value gives the
        // shorter sentence.
        if (enterData.best == 1)
            desc = $"<color={nameColorTag}>{tName}</color>领取了<color={targetColorTag}>{targetName}</color>的红包{enterData.diamond}{enterData.unit},成为人气王";
        else
            desc = $"<color={nameColorTag}>{tName}</color>领取了<color={targetColorTag}>{targetName}</color>的红包";

        return desc;
    }
}

public class ChatPetExchangeMsgItem : ChatWindow.MsgItem
{
    public UIButton msgBoxBtn { private set; get; }
    public UIItem userInfoUIItem { private set; get; }
    public UIText msgUITmp { private set; get; }
    public RectTransform[] layoutRects { private set; get; }
    public CustomHorizontalLayoutGroup2 lineLayout { private set; get; }
    protected float defaultLimitWidth = 500f;
    protected int fontSize = 30;
    protected override void OnInit()
    {
        var tempRelatedObj = uiItem.relatedGameObject;
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUITmp = uiItem.relatedGameObject[1].GetComponent<UIText>();
        // All RectTransforms under this item, including its own, are gathered once here.
        layoutRects = transform.GetComponentsInChildren<RectTransform>();
        lineLayout = transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
    }
    protected override void OnSetData()
    {
        PetExchangeGiftResponse item = msgData.data as PetExchangeGiftResponse;

        float limitWidth = defaultLimitWidth;
        if(Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 180;

        if (msgBoxBtn != null)
            msgBoxBtn.value = item.userInfo.uid;
        msgUITmp.controlWidth = limitWidth;//设置最大限宽
        msgUITmp.fontSize = fontSize;//设置消息内容字体大小

        SetMsgUserinfo(userInfoUIItem, item.userInfo,true,true);
        string format = "领取 <color=#8382ff>{0}</color> 获得<color=#8382ff>{1}×{2}</color>";
        int curnum = 0;
        // When gift parses as an integer, the format inserts 贡献值 before the number. For example,
        // gift "50" with giftNum 2 shows 贡献值50×2, while a non-numeric gift is shown as its own
        // name.
        bool flag = int.TryParse(item.gift, out curnum);
        if (flag)
        {
            format = "领取 <color=#8382ff>{0}</color> 获得<color=#8382ff>贡献值{1}×{2}</color>";
        }
        msgUITmp.SetText(string.Format(format, item.taskName, item.gift, item.giftNum));

        if (lineLayout != null)
        {
            // The line layout is switched on after the text is set, so it arranges the filled
            // content.
            lineLayout.enabled = true;
        }
    }
}

public class ChatWheatMsgItem : ChatWindow.MsgItem
{
    public UIItem userInfoUIItem { private set; get; }
    public GameObject up { private set; get; }
    public GameObject down { private set; get; }
    public CustomGridLayout layout { private set; get; }
    public UIButton msgBoxBtn { private set; get; }
    protected override void OnInit()
    {
        var tempRelatedObj = uiItem.relatedGameObject;
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        up = uiItem.relatedGameObject[1];
        down = uiItem.relatedGameObject[2];
        layout = userInfoUIItem.GetComponent<CustomGridLayout>();
    }

    protected override void OnSetData()
    {
        // Only UpWheat and DownWheat fill the view; any other msgType leaves it unchanged.
        if (msgData.msgType == ChatMsgType.UpWheat)
        {
            OnSetUpWheatData();
        }
        else if (msgData.msgType == ChatMsgType.DownWheat)
        {
            OnSetDownWheatData();
        }
    }

    protected virtual void OnSetUpWheatData()
    {
        var item = msgData.data as UpWheatMsgResponseData;
        if(Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            // Type-40 rooms fix the item at 430×60; other rooms keep their current size.
            transform.sizeDelta = new Vector2(430, 60);
        }
        
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.userinfo.uid;
        SetMsgUserinfo(userInfoUIItem, item.userinfo, true, true);
        // Status 0 shows the up marker and status 1 shows the down marker; any other value hides
        // both.
        Utils.SafeActive(up, item.status == 0);
        Utils.SafeActive(down, item.status == 1);
        // The grid is adjusted last so it includes the user info just set.
        layout.AdjustLayout();
    }
    protected virtual void OnSetDownWheatData()
    {
        var item = msgData.data as DownWheatMsgResponseData;
        if(Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid==40)
        {
            transform.sizeDelta = new Vector2(430, 60);
        }
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.userinfo.uid;
        SetMsgUserinfo(userInfoUIItem, item.userinfo, true, true);
        // A DownWheat message always shows the down marker, whatever its data holds.
        Utils.SafeActive(up, false);
        Utils.SafeActive(down, true);
        layout.AdjustLayout();
    }
}

/// <summary>
/// 创建烽火消息
/// </summary>
public class ChatCreateTeamMsgItem : ChatWindow.MsgItem
{
    public UIButton msgBoxBtn { private set; get; }
    public UIItem userInfoUIItem { private set; get; }
    public UIItem teamLeaderUIItem { private set; get; }
    public UIImage u_leaderHeadIcon { private set; get; }
    public UIText u_teamInfoText { private set; get; }
    public UIText u_teamDescText { private set; get; }
    public UIButton u_btnJion { private set; get; }
    public UIItem genderAgeUIItem { private set; get; }
    public UIImage genderImage { private set; get; }
    public UIText age { private set; get; }
    public UIImage ageImg { private set; get; }
    protected override void OnInit()
    {
        var tempRelatedObj = uiItem.relatedGameObject;
        msgBoxBtn = tempRelatedObj[tempRelatedObj.Length-1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        // Entry 2 is not read; the leader head, texts, join button and gender/age block come from
        // entries 3 to 7.
        teamLeaderUIItem = uiItem.relatedGameObject[1].GetComponent<UIItem>();
        u_leaderHeadIcon = uiItem.relatedGameObject[3].GetComponent<UIImage>();
        u_teamInfoText = uiItem.relatedGameObject[4].GetComponent<UIText>();
        u_teamDescText = uiItem.relatedGameObject[5].GetComponent<UIText>();
        u_btnJion = uiItem.relatedGameObject[6].GetComponent<UIButton>();
        genderAgeUIItem = uiItem.relatedGameObject[7].GetComponent<UIItem>();
        genderImage = genderAgeUIItem.relatedGameObject[0].GetComponent<UIImage>();
        age = genderAgeUIItem.relatedGameObject[1].GetComponent<UIText>();
        ageImg = genderAgeUIItem.transform.GetComponent<UIImage>();
    }

    protected override void OnSetData()
    {
        ChatCreateTeamMsgData item = msgData.data as ChatCreateTeamMsgData;
        // Every team entry is set to a fixed 535×228, whatever the room type.
        transform.sizeDelta = new Vector2(535, 228);
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.userinfo.uid;
        SetMsgUserinfo(userInfoUIItem, item.userinfo, false, true);
        // The same sender info fills two blocks with different flags: the message header and the
        // team-leader card.
        SetMsgUserinfo(teamLeaderUIItem, item.userinfo, true, false, true);
        HttpLoad.inst.LoadGif(item.userinfo.avatar, u_leaderHeadIcon);
        // A missing level name drops that segment. For example, areaname "A" and fleetnum 5 give
        // "A-1/5人".
        if (string.IsNullOrEmpty(item.teaminfo.levelname))
            u_teamInfoText.SetText(string.Format("{0}-1/{1}人", item.teaminfo.areaname, item.teaminfo.fleetnum));
        else
            u_teamInfoText.SetText(string.Format("{0}-{1}-1/{2}人", item.teaminfo.areaname, item.teaminfo.levelname, item.teaminfo.fleetnum));
        u_teamDescText.SetText(item.teaminfo.desc);
        // The join button carries the team fid as an integer; Convert.ToInt32 throws if fid is not
        // numeric.
        u_btnJion.value = Convert.ToInt32(item.teaminfo.fid);
        int sex = Convert.ToInt32(item.userinfo.sex);
        // Sex 1 uses Icon_Sex1 and the male colors; any other value uses Icon_Sex2 and the female
        // colors.
        genderImage.SetSprite(sex == 1 ? "Icon_Sex1" : "Icon_Sex2");
        age.SetText(item.userinfo.age.ToString());
        ageImg.color = sex == 1 ? ChatWindow._maleColor : ChatWindow._femaleColor;
        age.color = sex == 1 ? ChatWindow._maleNameAgeColor : ChatWindow._femaleNameAgeColor;
    }
}

/// <summary>
/// 邀请加入烽火消息
/// </summary>
public class ChatWolfInvateMsgItem : ChatWindow.MsgItem
{
    public UIButton msgBoxBtn { private set; get; }
    public UIItem userInfoUIItem { private set; get; }
    public UIText u_teamInfoText { private set; get; }
    protected override void OnInit()
    {
        // Unlike most items here, the button is entry 1, and its value is the team fid rather than
        // a uid.
        msgBoxBtn = uiItem.relatedGameObject[1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        u_teamInfoText = uiItem.relatedGameObject[2].GetComponent<UIText>();
    }

    protected override void OnSetData()
    {
        WolfInvateDataResponse item = msgData.data as WolfInvateDataResponse;
        // The invite entry is set to a fixed 535×470 before it is filled.
        transform.sizeDelta = new Vector2(535, 470);
        if (msgBoxBtn != null)
            msgBoxBtn.value = item.fid;
        SetMsgUserinfo(userInfoUIItem, item.userinfo, false, true);
        // numstr is shown as given, with no formatting applied.
        u_teamInfoText.SetText(item.numstr);
    }
}
