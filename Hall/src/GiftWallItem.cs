/*
 * One block of the gift wall: either a titled suit with progress, a reward button and its own
 * background, or an untitled grid of ordinary gifts. Init attaches it to a GiftWall, creating its
 * node through OnCreate on first use and reusing it afterwards. OnShow then copies the JSON into
 * properties and spawns a GiftItem per gift entry, and Refresh sets layout, fold state and
 * background. Destroy unregisters it, hands it to GiftWall.RecycleGiftWallItem and destroys its
 * gift items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftWallItem
{
    private const int suitConstraintCount = 4;  // 套装布局GridLayoutGroup.constraintCount
    private const int normalConstraintCount = 3;   // 普通布局GridLayoutGroup.constraintCount

    #region hot
    protected UIImage contentImage;
    protected GridLayoutGroup layoutGroup;
    protected Button foldoutBtn;
    protected GameObject foldout_open;
    protected GameObject foldout_close;
    protected GameObject titleObj;
    protected UIText titleText;
    protected Image rewardBtnImg;
    protected Button rewardBtn;
    protected GameObject redPoint;
    #endregion

    readonly Vector2 suitIconSize = new Vector2(155, 155);  // 套装图标尺寸
    readonly Vector2 normalIconSize = new Vector2(218, 218);    // 普通图标尺寸

    protected bool foldout;
    /// <summary>
    /// This is the reward-button tint when the suit reward is claimable (status 2); the other tint
    /// is used otherwise and gets alpha 0.7 in Init.
    /// </summary>
    Color lightRewardColor = Utils.HexToColor("#FF5A89");
    Color noLightRewardColor  = Utils.HexToColor("#FF6691");

    private List<GiftItem> giftItems;


    /// <summary>
    /// 礼物墙
    /// </summary>
    public GiftWall giftWall { get; private set; }

    /// <summary>
    /// 对应的节点
    /// </summary>
    public GameObject gameObject { get; private set; }
    public RectTransform transform { get; private set; }

    /// <summary>
    /// 放置图标的节点
    /// </summary>
    public RectTransform content
    {
        get; protected set;
    }

    // Begin  所有数据

    /// <summary>
    /// 是否是套装
    /// </summary>
    public bool isSuit
    {
        get; private set;
    }

    /// <summary>
    /// 数据原始JSon节点
    /// </summary>
    protected SimpleJSON.JSONNode jsonNode
    {
        get; private set;
    }

    /// <summary>
    /// 序号
    /// </summary>
    public int id
    {
        get; private set;
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get; private set;
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string desc
    {
        get; private set;
    }

    /// <summary>
    /// 背景
    /// </summary>
    public string bg
    {
        get; private set;
    }

    /// <summary>
    /// 件数
    /// </summary>
    public int num           //总共完成条件件数
    {
        get; private set;
    }

    /// <summary>
    /// 进度
    /// </summary>
    public int now_num         //当前完成条件件数
    {
        get; private set;
    }

    /// <summary>
    /// 奖励清单
    /// </summary>
    public SimpleJSON.JSONArray awardList       //奖励物品数组（包含物品ID和数量）
    {
        get; private set;
    }

    /// <summary>
    /// 状态
    /// </summary>
    public int status         //套装状态（1，不可领取，2可领取，3已领取）
    {
        get; private set;
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public int diamond
    {
        get; private set;
    }

    /// <summary>
    /// 点亮时间
    /// </summary>
    public int light_time         //达成时间，没达成为0
    {
        get; private set;
    }

    /// <summary>
    /// 礼物列表
    /// </summary>
    public SimpleJSON.JSONArray gift_list
    {
        get; private set;
    }

    // End 所有数据

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="isSuit">是否是套装节点</param>
    public GiftWallItem Init(GiftWall giftWall, SimpleJSON.JSONNode jsonNode, bool isSuit, bool foldout = true)
    {
        // This is set again on every Init, so a reused item ends up with the same value.
        noLightRewardColor.a = 0.7f;
        this.isSuit = isSuit;
        this.giftWall = giftWall;
        this.jsonNode = jsonNode;

        // Destroy leaves gameObject set, so a recycled item skips OnCreate and keeps its node,
        // listeners and giftItems list.
        if (gameObject == null)
        {
            OnCreate();
        }

        // The node is reparented on every Init, reuse included, under the current wall's content.
        transform.SetParent(giftWall.content);

        OnShow(foldout);

        Utils.SafeActive(gameObject, true);

        return this;
    }

    protected virtual void OnInit()
    {

    }

    protected virtual void OnShow(bool foldout)
    {
        if (isSuit)
        {
            // Suits read each field from the JSON object by key; award_list and gift_list are
            // taken as arrays.
            this.id = (int)this.jsonNode["id"];
            this.name = (string)this.jsonNode["name"];
            this.desc = (string)this.jsonNode["desc"];
            this.bg = (string)this.jsonNode["bg_app"];
            this.num = (int)this.jsonNode["num"];
            this.now_num = (int)this.jsonNode["now_num"];
            this.awardList = this.jsonNode["award_list"]?.AsArray;
            this.status = (int)this.jsonNode["status"];
            this.diamond = (int)this.jsonNode["diamond"];
            this.light_time = (int)this.jsonNode["light_time"];
            this.gift_list = this.jsonNode["gift_list"]?.AsArray;

            // The reward button shows only when the wall belongs to the logged-in user, and its
            // red point marks status 2.
            if (this.giftWall.uid == Selrevio.Const.Store.userData.uid)
            {
                this.rewardBtnImg.color = (status == 2) ? lightRewardColor : noLightRewardColor;
                Utils.SafeActive(this.redPoint, status == 2);
                Utils.SafeActive(this.rewardBtnImg, true);
            }
            else
            {
                Utils.SafeActive(this.rewardBtnImg, false);
            }
        }
        else
        {
            // For a plain block the node itself is the gift array. All suit fields are reset,
            // clearing values left from a previous use.
            this.id = 0;
            this.name = null;
            this.desc = null;
            this.bg = null;
            this.num = 0;
            this.now_num = 0;
            this.awardList = null;
            this.status = 0;
            this.diamond = 0;
            this.light_time = 0;

            this.gift_list = jsonNode?.AsArray;
        }

        // One GiftItem is created per entry, and an empty or missing list creates none.
        int len = this.gift_list == null ? 0 : this.gift_list.Count;
        if (len > 0)
        {
            for (int i = 0; i < len; i++)
            {
                CreateGiftItem().Init(this, this.gift_list[i]);
            }
        }

        // The layout is rebuilt right away so the content's size is current.
        Refresh(foldout);

        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    void Refresh(bool foldout)
    {
        if (isSuit)
        {
            // The title reads name and progress, e.g. "Roses 3/5" for now_num 3 and num 5.
            titleText.SetText($"{name} {now_num}/{num}");
            titleObj.SetActive(true);
            // Suits offset the grid 35 down below the title and use constraint count 4 with 155
            // cells; plain blocks sit 5 down with count 3 and 218 cells.
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, -35);
            layoutGroup.cellSize = suitIconSize;
            layoutGroup.constraintCount = suitConstraintCount;
        }
        else
        {
            titleObj.SetActive(false);
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, -5);
            layoutGroup.cellSize = normalIconSize;
            layoutGroup.constraintCount = normalConstraintCount;
        }

        SetFoldout(foldout);

        // A missing bg clears the sprite. Plain blocks always take this path, since bg is reset to
        // null.
        if (string.IsNullOrEmpty(bg))
        {
            contentImage.sprite = null;
        }
        else
        {
            HotUtils.LoadSprite(bg, (Sprite b) =>
            {
                // The border vector is built from half the sprite's width and height, e.g. 50 and
                // 30 for a 100x60 sprite, and the new sprite is drawn sliced.
                var borders = b.rect.size * 0.5f;
                Sprite image9 = Sprite.Create(b.texture, b.rect, b.pivot, b.pixelsPerUnit, 0, SpriteMeshType.FullRect,
                    new Vector4(borders.x, borders.x, borders.y, borders.y));

                contentImage.type = UnityEngine.UI.Image.Type.Sliced;
                contentImage.sprite = image9;
            });
        }
    }

    /// <summary>
    /// 折叠/展开
    /// </summary>
    /// <param name="foldout"></param>
    void SetFoldout(bool foldout)
    {
        // With foldout true the close icon shows and the title is fully opaque; with false the
        // open icon shows and the title dims to 0.6 alpha.
        this.foldout = foldout;
        foldout_open.SetActive(!foldout);   // 折叠按钮
        foldout_close.SetActive(foldout);   // 折叠按钮
        var color = titleText.color;
        color.a = foldout ? 1 : 0.6f;
        titleText.color = color;
        foreach (var item in giftItems)
        {
            Utils.SafeActive(content, foldout);
        }
    }

    /// <summary>
    /// 创建礼物图标节点
    /// </summary>
    public GiftItem CreateGiftItem()
    {
        // Tracking the item here lets SetFoldout and Destroy reach it, and RemoveGiftItem drops it
        // again.
        var giftItem = GiftWall.CreateGiftItem();

        giftItems.Add(giftItem);

        return giftItem;
    }

    public GameObject InstantiateGiftItem()
    {
        return GiftWall.InstantiateGiftItem(content);
    }

    void OnCreate()
    {
        // The node comes from GiftWall's static factory under the wall's content. The path lookups
        // that follow need Content, Title, Title/UIText, Title/Foldout/Open, Title/Foldout/Close
        // and Title/RewardBtn/RedPoint to exist.
        gameObject = GiftWall.InstantiateGiftWallItem(giftWall.content);

        transform = gameObject==null?null: gameObject.transform as RectTransform;

        layoutGroup = transform.Find("Content").GetComponent<GridLayoutGroup>();

        content = layoutGroup.transform as RectTransform;
        contentImage = content.GetComponent<UIImage>();

        titleObj = transform.Find("Title").gameObject;
        titleText = transform.Find("Title/UIText").GetComponent<UIText>();
        foldoutBtn = transform.Find("Title/Foldout").GetComponent<Button>();
        foldoutBtn.onClick.AddListener(OnClickFoldoutBtn);
        foldout_open = transform.Find("Title/Foldout/Open").gameObject;
        foldout_close = transform.Find("Title/Foldout/Close").gameObject;

        rewardBtn = transform.Find("Title/RewardBtn").GetComponent<Button>();
        rewardBtnImg = rewardBtn.transform.GetComponent<Image>();
        redPoint = rewardBtn.transform.Find("RedPoint").gameObject;
        rewardBtn.onClick.AddListener(OnRewardBtnClick);


        // giftItems is created here, so it exists only after OnCreate; Init runs OnCreate first
        // for a new item.
        this.giftItems = new System.Collections.Generic.List<GiftItem>();
        OnInit();
    }

    protected virtual void OnClickFoldoutBtn()
    {
        SetFoldout(!foldout);
        // The block's own grid is rebuilt before the wall's, so the wall measures the new size.
        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
        giftWall.ForceRebuildLayoutImmediate();

    }

    protected virtual void OnRewardBtnClick()
    {
        Debugger.Log("领取套装奖励");
        Action OnReceived = new Action(OnRewardReceiveSuccess);
        // Opens the suit award dialog with id, name, status, the award list and
        // OnRewardReceiveSuccess as its callback.
        DlgSuitAward.ins.Open(null, null, new object[]
        {
            id,
            name,
            status,
            awardList,
            OnReceived
        });
    }

    protected virtual void OnRewardReceiveSuccess()
    {
        // Marks the suit claimed (status 3) locally and drops the claimable look without reloading
        // data.
        status = 3;
        Utils.SafeActive(redPoint, false);
        rewardBtnImg.color = noLightRewardColor;
    }


    public void RemoveGiftItem(GiftItem giftItem)
    {
        this.giftItems.Remove(giftItem);
    }
    public void Destroy()
    {
        giftWall.RemoveGiftWallItem(this);
        GiftWall.RecycleGiftWallItem(this);
        giftWall = null;
        isSuit = false;
        jsonNode = null;

        contentImage.sprite = null;

        if (this.giftItems != null)
        {
            // The loop walks backwards so removals from giftItems during it do not skip entries.
            for (var i = this.giftItems.Count - 1; i >= 0; i--)
            {
                this.giftItems[i]?.Destroy();
            }
        }

        // The node is hidden, not destroyed, and gameObject stays set for reuse by Init.
        Utils.SafeActive(gameObject, false);
    }
}
