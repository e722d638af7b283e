/*
 * Wraps chat message prefabs so each message kind exposes typed references to its child views. A
 * caller passes a RectTransform to Init, which stores it, reads the root UIItem and then runs the
 * subclass OnInit. Each OnInit binds its properties by position in uiItem.relatedGameObject, so
 * the order of that list in the prefab decides which child lands in which property. Index ^1 reads
 * the last entry, which several kinds use for their message box button. ImageMsgItem also owns a
 * per-instance material copy that SetMatValue creates on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Base for every message view; a subclass adds properties and fills them in OnInit.
/// </summary>
public abstract class ChatMsgData
{
    public RectTransform transform { get; private set; }

    public UIItem uiItem;

    /// <summary>
    /// Must run before any property is read. uiItem is set before OnInit because every subclass
    /// reads relatedGameObject from it. Returning this lets creation and setup share one
    /// expression.
    /// </summary>
    public ChatMsgData Init(RectTransform obj)
    {
        transform = obj;
        uiItem = transform.GetComponent<UIItem>();
        OnInit();
        return this;
    }

    /// <summary>
    /// Runs once per Init, after transform and uiItem are set; subclasses bind their child
    /// references here.
    /// </summary>
    protected abstract void OnInit();
}

public class WelcomMsgItem : ChatMsgData
{
    public UITextMeshPro msgText { get; private set; }


    protected override void OnInit()
    {
        // The welcome text component sits on related entry 0.
        msgText = uiItem.relatedGameObject[0].GetComponent<UITextMeshPro>();
    }
}



public class EnterMsgItem : ChatMsgData
{
    public CustomHorizontalLayoutGroup2 layoutGroup2 { get; private set; }
    public GameObject vipLevel { get; private set; }
    public GameObject medalObj { get; private set; }
    public GameObject Name { get; private set; }
    public UIText nameText { get; private set; }
    public UIButton msgBoxBtn { get; private set; }

    protected override void OnInit()
    {
        // GetComponentInChildren checks the root object before its children, so a layout group on
        // the root itself is taken first.
        layoutGroup2 = transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();

        // Entries 0 to 2 are the VIP badge, medal and name; the name object is kept both as a
        // GameObject and as its UIText.
        vipLevel = uiItem.relatedGameObject[0];
        medalObj = uiItem.relatedGameObject[1];
        Name     = uiItem.relatedGameObject[2];
        nameText = Name.GetComponent<UIText>();
        // ^1 is the last related entry, so the button stays bound even if entries are inserted
        // before it.
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>();
    }
}

public class OrderSongMsgItem : ChatMsgData
{
    public GameObject vipLevel { get; private set; }
    public GameObject medalObj { get; private set; }
    public UITextMeshPro text { get; private set; }

    protected override void OnInit()
    {
        // Same order as EnterMsgItem for VIP and medal, but entry 2 holds a UITextMeshPro instead
        // of a name.
        vipLevel = uiItem.relatedGameObject[0];
        medalObj = uiItem.relatedGameObject[1];
        text     = uiItem.relatedGameObject[2].GetComponent<UITextMeshPro>();
    }
}

public class ConfessionMsgItem : ChatMsgData
{
    public UIImage vipLevel { get; private set; }
    public UIImage medalObj { get; private set; }
    public GameObject nameItem { get; private set; }
    public UIText nameItemText { get; private set; }

    public UIItem cardItem { get; private set; }
    public UIItem cardPool { get; private set; }
    public List<GameObject> cards { get; private set; }
    public UIItem labelPool { get; private set; }

    public List<GameObject> labels { get; private set; }
    public UIImage headLeft { get; private set; }
    public UIImage headLeft_ParentImg { get; private set; }
    public UIImage headRight { get; private set; }
    public UIImage headRight_ParentImg { get; private set; }
    public UIText card_text5 { get; private set; }

    public UIText card_text7 { get; private set; }
    public UIText card_text8 { get; private set; }
    public UIText card_text9 { get; private set; }

    /// <summary>
    /// Unlike the other kinds, VIP and medal are bound as UIImage components rather than as
    /// GameObjects.
    /// </summary>
    protected override void OnInit()
    {
        vipLevel = uiItem.relatedGameObject[0].GetComponent<UIImage>();
        medalObj = uiItem.relatedGameObject[1].GetComponent<UIImage>();
        uiItem = transform.GetComponent<UIItem>();
        nameItem = uiItem.relatedGameObject[2];
        nameItemText = nameItem.GetComponent<UIText>();
        
        // Entry 3 is a nested UIItem whose own list holds the card: 0 card pool, 1 label pool, 4
        // and 6 the two head images, 5 and 7 to 9 text fields.
        cardItem = uiItem.relatedGameObject[3].GetComponent<UIItem>();

        cardPool = cardItem.relatedGameObject[0].GetComponent<UIItem>();
        // Each pool must hold at least five entries; only the first five are taken, in order.
        cards = new List<GameObject>()
        {
            cardPool.relatedGameObject[0],
            cardPool.relatedGameObject[1],
            cardPool.relatedGameObject[2],
            cardPool.relatedGameObject[3],
            cardPool.relatedGameObject[4],
        };
        labelPool = cardItem.relatedGameObject[1].GetComponent<UIItem>();
        labels = new List<GameObject>()
        {
            labelPool.relatedGameObject[0],
            labelPool.relatedGameObject[1],
            labelPool.relatedGameObject[2],
            labelPool.relatedGameObject[3],
            labelPool.relatedGameObject[4],
        };

        headLeft = cardItem.relatedGameObject[4].GetComponent<UIImage>();
        // The parent of each head image is read for its own UIImage, kept beside the head image.
        headLeft_ParentImg = headLeft.rectTransform.parent.GetComponent<UIImage>();
        headRight = cardItem.relatedGameObject[6].GetComponent<UIImage>();
        headRight_ParentImg = headRight.rectTransform.parent.GetComponent<UIImage>();
        card_text5 = cardItem.relatedGameObject[5].GetComponent<UIText>();
        card_text7 = cardItem.relatedGameObject[7].GetComponent<UIText>();
        card_text8 = cardItem.relatedGameObject[8].GetComponent<UIText>();
        card_text9 = cardItem.relatedGameObject[9].GetComponent<UIText>();
    }
}

public class MaxRedPackageMsgItem : ChatMsgData
{
    public UIText text { get; private set; }

    protected override void OnInit()
    {
        // The red package text is the UIText on entry 0.
        text = uiItem.relatedGameObject[0].GetComponent<UIText>();
    }
}

public class TextMsgItem : ChatMsgData
{
    public UIButton msgBoxBtn { get; private set; }
    public UIItem userInfoUIItem { get; private set; }
    public UITextMeshPro msgUITmp { get; private set; }
    public UIImage msgBg { get; private set; }

    public UnityEngine.UI.HorizontalLayoutGroup horizontalLayoutGroup { get; private set; }

    protected override void OnInit()
    {
        // Layout: 0 user info block, 1 bubble background, 2 message text, last entry the message
        // box button.
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>(); 
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUITmp = uiItem.relatedGameObject[2].GetComponent<UITextMeshPro>();
        msgBg = uiItem.relatedGameObject[1].GetComponent<UIImage>();

        // The horizontal layout group is read from the bubble background, not from the message
        // root.
        horizontalLayoutGroup = msgBg.transform.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>();
    }
}

public class ImageMsgItem : ChatMsgData
{
    public UIButton msgBoxBtn { get; private set; }
    public UIItem userInfoUIItem { get; private set; }
    public UIImage msgUIImage { get; private set; }
    public UIButton imgBtn { get; private set; }

    public UnityEngine.UI.LayoutElement layoutElement { get; private set; }
   
    /// <summary>
    /// Copy of the image's material owned by this item, so shader values set here do not alter
    /// other images that share the original.
    /// </summary>
    private Material createMat;

    protected override void OnInit()
    {
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>(); 
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUIImage = uiItem.relatedGameObject[1].GetComponent<UIImage>();
        // Entry 1 carries both the image and a button, so both components come from the same
        // object.
        imgBtn = uiItem.relatedGameObject[1].GetComponent<UIButton>();
        
        layoutElement = msgUIImage.transform.GetComponent<UnityEngine.UI.LayoutElement>();
    }

    /// <summary>
    /// Call only after Init, since msgUIImage must be bound. The first call clones the material and
    /// assigns the clone to the image; later calls reuse it. Each property is written only when its
    /// stored value differs: calling twice with (1.5, 0.1) writes both values on the first call and
    /// nothing on the second.
    /// </summary>
    public void SetMatValue(float aspectRatio,float radiusValue)
    {
        if (createMat == null)
        {
            createMat = Object.Instantiate(msgUIImage.material);
            msgUIImage.material = createMat;
        }
        
        if (createMat.GetFloat("_AspectRatio") != aspectRatio)
        {
            createMat.SetFloat("_AspectRatio", aspectRatio);
        }
        
        if (createMat.GetFloat("_Radius") != radiusValue)
        {
            createMat.SetFloat("_Radius", radiusValue);
        }
    }
}


public class PetExchangeMsgItem : ChatMsgData
{
    public UIButton msgBoxBtn { get; private set; }
    public UIItem userInfoUIItem { get; private set; }
    public UIText msgUITmp { get; private set; }
    public RectTransform[] layoutRects { get; private set; }
    public CustomHorizontalLayoutGroup2 lineLayout { get; private set; }

    protected override void OnInit()
    {
        // Same slot layout as TextMsgItem for the button and user info, but entry 1 is a plain
        // UIText.
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>(); 
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        msgUITmp = uiItem.relatedGameObject[1].GetComponent<UIText>();
        
        // GetComponentsInChildren includes the root's own RectTransform and, by default, skips
        // inactive children.
        layoutRects = transform.GetComponentsInChildren<RectTransform>();
        lineLayout = transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
    }
}


public class DownOrUpWheatMsgItem : ChatMsgData
{
    public UIItem userInfoUIItem { get; private set; }
    public GameObject up { get; private set; }
    public GameObject down { get; private set; }
    public CustomGridLayout layout { get; private set; }
    public UIButton msgBoxBtn { get; private set; }

    protected override void OnInit()
    {
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>(); 
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        // Entries 1 and 2 are the up and down markers; the layout lives on the user info item
        // root.
        up = uiItem.relatedGameObject[1];
        down = uiItem.relatedGameObject[2];
        layout = userInfoUIItem.GetComponent<CustomGridLayout>();
    }
}


public class CreateTeamMsgItem : ChatMsgData
{
    public UIButton msgBoxBtn { get; private set; }
    public UIItem userInfoUIItem { get; private set; }
    public UIItem teamLeaderUIItem { get; private set; }
    
    public UIImage u_leaderHeadIcon { get; private set; }
    public UIText u_teamInfoText { get; private set; }
    public UIText u_teamDescText { get; private set; }
    public UIButton u_btnJion { get; private set; }
    
    public UIItem genderAgeUIItem { get; private set; }
    public UIImage genderImage { get; private set; }
    public UIText age { get; private set; }
    public UIImage ageImg { get; private set; }


    protected override void OnInit()
    {
        // Entries read: 0 user info, 1 team leader, 3 leader head, 4 team info, 5 description, 6
        // join button, 7 gender/age block, last the message box button.
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>(); 
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        teamLeaderUIItem = uiItem.relatedGameObject[1].GetComponent<UIItem>();
        u_leaderHeadIcon = uiItem.relatedGameObject[3].GetComponent<UIImage>();
        u_teamInfoText = uiItem.relatedGameObject[4].GetComponent<UIText>();
        u_teamDescText = uiItem.relatedGameObject[5].GetComponent<UIText>();
        u_btnJion = uiItem.relatedGameObject[6].GetComponent<UIButton>();
        
        // The gender/age block is another nested UIItem: 0 gender image, 1 age text, and its
        // root's UIImage is kept as ageImg.
        genderAgeUIItem = uiItem.relatedGameObject[7].GetComponent<UIItem>();
        genderImage = genderAgeUIItem.relatedGameObject[0].GetComponent<UIImage>();
        age = genderAgeUIItem.relatedGameObject[1].GetComponent<UIText>();
        ageImg = genderAgeUIItem.transform.GetComponent<UIImage>();
    }
}


public class WolfInvateMsgItem : ChatMsgData
{
    public UIButton msgBoxBtn { get; private set; }
    public UIItem userInfoUIItem { get; private set; }
    public UIText u_teamInfoText { get; private set; }

    protected override void OnInit()
    {
        // This kind reads its button from fixed entry 1, not from the last entry, so its order is
        // 0 user info, 1 button, 2 text.
        msgBoxBtn = uiItem.relatedGameObject[1].GetComponent<UIButton>();
        userInfoUIItem = uiItem.relatedGameObject[0].GetComponent<UIItem>();
        u_teamInfoText = uiItem.relatedGameObject[2].GetComponent<UIText>();
    }
}   


public class GiftToMsgItem : ChatMsgData
{
    public CustomHorizontalLayoutGroup2 layoutGroup2 { get; private set; }
    public GameObject vip   { get; private set; }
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
        layoutGroup2 = transform.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
        // Entries 0 to 8 run VIP, name, action, target user, box, box count, gift, gift count and
        // get text; the last entry is the button. The components below are read from these same
        // objects.
        vip      = uiItem.relatedGameObject[0];
        name     = uiItem.relatedGameObject[1];
        nameText = name.GetComponent<UIText>();
        act      = uiItem.relatedGameObject[2];
        toUser   = uiItem.relatedGameObject[3];
        box      = uiItem.relatedGameObject[4];
        boxNum   = uiItem.relatedGameObject[5];
        gift     = uiItem.relatedGameObject[6];
        giftNum  = uiItem.relatedGameObject[7];
        getText  = uiItem.relatedGameObject[8];
        msgBoxBtn = uiItem.relatedGameObject[^1].GetComponent<UIButton>();
        actText = act.GetComponent<UIText>();
        toUserText = toUser.GetComponent<UIText>();
        boxImg = box.GetComponent<UIImage>();
        boxNumText = boxNum.GetComponent<UIText>();
        giftNumText = giftNum.GetComponent<UIText>();
        vipImg = vip.GetComponent<UIImage>();
        giftImg = gift.GetComponent<UIImage>();
    }
}
