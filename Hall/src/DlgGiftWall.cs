/*
 * Pages in a user's gift wall from the server and lays it out as a pull-to-refresh scroll list of
 * gift wall rows, each holding gift tiles. GiftWall builds a URL from uid, sort field, page and
 * limit, and parses the reply. Each row it gets is a GiftWallItem taken from a static pool, and
 * the rows fill themselves with GiftItem tiles. Both kinds of object come from static pools and
 * static prefab copies, so every GiftWall instance shares them. Init must run before Open so that
 * the uid and selection type used in the URL are set.
 */
using GameCode.Scripts.Manager;

using LitJson;

using SimpleJSON;

using System;
using System.Collections.Generic;

using Selrevio;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

using Object = UnityEngine.Object;
using Const = Selrevio.Const;

#region 礼物长龙墙

public class GiftWall : MonoBehaviour
{
    [SerializeField]
    private GameObject _giftItemPrefab;
    [SerializeField]
    private GameObject _giftWallItemPrefab;
    /// <summary>
    /// Copied from the serialized fields in Awake so the static Instantiate helpers can reach them;
    /// the last GiftWall to wake sets the prefabs for all.
    /// </summary>
    static GameObject giftItemPrefab;
    static GameObject giftWallItemPrefab;

    [SerializeField]
    private GameObject mask;
    [SerializeField]
    private ScrollViewPlus scrollView;

    [SerializeField]
    UIUpdateEffectItem topEffect;

    [SerializeField]
    UIUpdateEffectItem bottomEffect;

    SelectType selectType;

    private List<GiftWallItem> giftWallItems = new List<GiftWallItem>();

    public RectTransform content { get; private set; }

    [SerializeField]
    GiftData[] giftDatas;

    bool isLoaded = false;

    private int currentPageIndex = 0;

    private const int limit = 30;

    /// <summary>
    /// Sent as sort_field; Init sets it to 1 and SortValueChanged sets it to the dropdown index
    /// plus one.
    /// </summary>
    private int sort_field = 0;

    /// <summary>
    /// Sent as sort_type on every request; nothing in this class changes it.
    /// </summary>
    private int sortType = 2;

    public int uid { get; private set; }

    /// <summary>
    /// Number of rows on page 1 that get true as the last Init argument in OnLoadCompleted: 1 for
    /// the All selection, 3 otherwise.
    /// </summary>
    private int defaultFoldoutNum
    {
        get
        {
            if (selectType == SelectType.All)
            {
                return 1;
            }

            return 3;
        }
    }

    /// <summary>
    /// The top or bottom pull indicator now shown; OnLoadCompleted hides it once a load finishes.
    /// </summary>
    UIUpdateEffectItem currentEffect;

    /// <summary>
    /// Static pools shared by every wall; filled by the Recycle methods and emptied by the Create
    /// methods.
    /// </summary>
    static Stack<GiftItem> giftItemPool = new Stack<GiftItem>();
    static Stack<GiftWallItem> giftWallItemPool = new Stack<GiftWallItem>();

    /// <summary>
    /// 礼物类型
    /// </summary>
    [Serializable]
    public enum GiftType
    {
        [Tooltip("普通的")]
        Normal = 1,

        [Header("中级的")]
        Mid = 2,
        [Header("高级的")]
        High = 3,
        [Header("传说级的")]
        Legend = 4,
        [Header("神级的")]
        Godly = 5
    }

    [Serializable]
    public enum SelectType
    {
        None,
        All,
        Suit,
    }

    [Serializable]
    public class GiftData
    {
        public GiftType type;

        public Sprite titleBg;

        public Sprite levelIcon;

        public Sprite giftBg;

        public Sprite bigBg;
    }

    void Awake()
    {
        giftItemPrefab = _giftItemPrefab;
        giftWallItemPrefab = _giftWallItemPrefab;

        // Drag events go to the parent page first so the outer and inner scroll views can share a
        // gesture.
        scrollView.onRefresh += OnScrollViewRefresh;
        scrollView.onBeginDrag.AddListener((data) => { DlgUserMainPage._ins.OnChildScrollViewBeginDrag(data); });
        scrollView.onDrag.AddListener((data) =>
        {
            DlgUserMainPage._ins.OnChildScrollViewDrag(data);
            // While dragging, the inner list may roll only when the parent page has reached the
            // matching end: top when sliding up, bottom when sliding down. onEndDrag sets canRoll
            // back to true.
            if (scrollView.verticalState == VerticalState.SlideUp)
            {
                scrollView.canRoll = DlgUserMainPage._ins.ScrollIsTop();
            }
            else if (scrollView.verticalState == VerticalState.SlideDown)
            {
                scrollView.canRoll = DlgUserMainPage._ins.ScrollIsBottom();
            }
        });
        scrollView.onEndDrag.AddListener((data) =>
        {
            scrollView.canRoll = true;
            DlgUserMainPage._ins.OnChildScrollViewEndDrag(data);
        });
        content = scrollView.content;
    }

    public void Init(SelectType selectType, int uid)
    {
        this.uid = uid;
        sort_field = 1;
        this.selectType = selectType;
        Debugger.Log("SELECTTYPE:" + this.selectType.ToString());
    }

    public void Open()
    {
        currentEffect = null;
        Utils.SafeActive(topEffect, false);
        Utils.SafeActive(bottomEffect, false);

        if (!isLoaded)
        {
            ReLoad();
        }

    }

    /// <summary>
    /// Converts the zero-based dropdown index to the server's one-based sort_field, so index 0 is
    /// sent as 1, and reloads from page 1.
    /// </summary>
    public virtual void SortValueChanged(int index)
    {
        Debugger.Log($"礼物墙排序方式变化为：{index}");
        sort_field = index + 1;
        ReLoad();
    }

    /// <summary>
    /// 加载
    /// </summary>
    public void LoadPage(int page)
    {
        // The mask stays shown until OnLoadCompleted hides it.
        Utils.SafeActive(mask, true);
        string url = null;
        if (selectType == SelectType.All)
        {
            url = $"{Const.LE_API_Hall.GetGiftWallList}&uid={uid}&sort_field={sort_field}&sort_type={sortType}&page={page}&limit={limit}";
        }
        else
        {
            url = $"{Const.LE_API_Hall.GetGiftWall_SuitList}&uid={uid}&sort_field={sort_field}&sort_type={sortType}&page={page}&limit={limit}";
        }
        HttpRequestUtil.AsyncGet(url, (string json) =>
        {
            Debugger.Log($"礼物墙数据：{selectType}:" + json);
            JSONNode jsonNode = null;
            // An empty reply is turned into an error node with error -1, so OnLoadCompleted shows
            // the "加载失败" toast instead of parsing nothing.
            if (string.IsNullOrEmpty(json))
            {
                jsonNode = new JSONObject();
                jsonNode["error"] = -1;
                jsonNode["error_msg"] = "加载失败";
            }
            else
            {
                jsonNode = JSONNode.Parse(json);
            }
            OnLoadCompleted(jsonNode);
        });
    }

    public void LoadNextPage()
    {
        // currentPageIndex is the page number the server last returned, so this asks for the page
        // after it.
        LoadPage(currentPageIndex + 1);
    }

    public void ReLoad()
    {
        Clear();
        LoadPage(1);
    }

    protected virtual void Clear()
    {
        if (giftWallItems == null || giftWallItems.Count == 0)
        {
            return;
        }

        // Walks backwards so the loop stays valid if a row's Destroy removes it from giftWallItems
        // through RemoveGiftWallItem.
        for (int i = giftWallItems.Count - 1; i >= 0; i--)
        {
            giftWallItems[i]?.Destroy();
        }
        isLoaded = false;
    }

    public void RemoveGiftWallItem(GiftWallItem item)
    {
        giftWallItems.Remove(item);
    }

    protected virtual void OnLoadCompleted(JSONNode jsonNode)
    {
        Utils.SafeActive(mask, false);
        // On error the mask is already hidden, and the rows and page index are left as they were.
        if (jsonNode["error"] != 0)
        {
            UIHallUtils.ShowToast(jsonNode["error_msg"]);
            return;
        }
        int limit = jsonNode["data"]["limit"];
        JSONNode giftNode = null;
        JSONNode suitNode = null;
        int suitNum = 0;
        int giftNum = 0;
        // For All, each entry of data.suit_list becomes its own row, and data.list becomes one
        // extra row. For other selections, data.list supplies the rows and no extra row is made.
        if (selectType == SelectType.All)
        {
            int reddot = jsonNode["data"]["reddot"];
            giftNode = jsonNode["data"]["suit_list"];
            suitNode = jsonNode["data"]["list"];
        }
        else
        {
            giftNode = jsonNode["data"]["list"];
        }
        suitNum = giftNode == null ? 0 : giftNode.Count;
        giftNum = suitNode == null ? 0 : suitNode.Count;
        currentPageIndex = jsonNode["data"]["page"];
        if (suitNum > 0)
        {
            for (int i = 0; i < suitNum; i++)
            {
                // The last argument is true only for the first defaultFoldoutNum rows of page 1.
                // For a Suit selection, page 1 gives true to rows 0, 1 and 2 and false from row 3;
                // every row on page 2 gets false.
                var item = CreateGiftWallItem().Init(this, giftNode[i], true, currentPageIndex == 1 && i < defaultFoldoutNum);
                giftWallItems.Add(item);
            }
        }

        if (giftNum > 0)
        {
            var swi = CreateGiftWallItem().Init(this, suitNode, false, true);
            giftWallItems.Add(swi);
        }
        Utils.SafeActive(currentEffect, false);
        currentEffect = null;
        // Layout is rebuilt now so the content size is correct before the scroll position is set.
        ForceRebuildLayoutImmediate();
        if (currentPageIndex == 1)//第一页回顶部
        {
            // A value of 1 is the top of a vertical ScrollRect, so a reload or first page shows
            // the start of the list.
            scrollView.verticalNormalizedPosition = 1;
        }
        isLoaded = true;
        Debugger.Log("刷新了礼物墙：" + jsonNode.ToString());
    }

    public void ForceRebuildLayoutImmediate()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollView.content);
    }

    #region Create

    /// <summary>
    /// Pops until it finds a non-null pooled row, and makes a new one when the pool runs out.
    /// </summary>
    public static GiftWallItem CreateGiftWallItem()
    {
        GiftWallItem result = null;
        while (result == null && giftWallItemPool != null && giftWallItemPool.Count > 0)
        {
            result = giftWallItemPool.Pop();
        }
        if (result == null)
        {
            return new GiftWallItem();
        }
        return result;
    }

    public static void RecycleGiftWallItem(GiftWallItem giftWallItem)
    {
        giftWallItemPool.Push(giftWallItem);
    }

    public static GiftItem CreateGiftItem()
    {
        GiftItem result = null;
        while (result == null && giftItemPool != null && giftItemPool.Count > 0)
        {
            result = giftItemPool.Pop();
        }
        if (result == null)
        {
            return new GiftItem();
        }
        return result;
    }

    public static void RecycleGiftItem(GiftItem giftItem)
    {
        giftItemPool.Push(giftItem);
    }

    public static GameObject InstantiateGiftItem(Transform parent)
    {
        var result = Instantiate(giftItemPrefab, parent);
        result.SetActive(true);
        return result;
    }

    public static GameObject InstantiateGiftWallItem(Transform parent)
    {
        var result = Instantiate(giftWallItemPrefab, parent);
        result.SetActive(true);
        return result;
    }

    #endregion

    #region 动画显示

    protected virtual void OnScrollViewRefresh(RefreshEventData eventData)
    {
        switch (eventData.state)
        {
            // Releasing after pulling down at the top reloads from page 1. Releasing after pulling
            // up at the bottom loads the next page. Both show their indicator in state 2.
            case RefreshState.Top_SlideDown_InputUp:

                currentEffect = topEffect;
                Utils.SafeActive(currentEffect, true);
                currentEffect.RefreshState(2);
                ReLoad();
                break;

            case RefreshState.Bottom_SlideUp_InputUp:

                currentEffect = bottomEffect;
                Utils.SafeActive(currentEffect, true);
                currentEffect.RefreshState(2);
                LoadNextPage();
                break;

            // While the pull is held, the indicator shows state 1 and nothing is loaded yet.
            case RefreshState.Top_SlideDown:

                currentEffect = topEffect;
                Utils.SafeActive(currentEffect, true);
                currentEffect.RefreshState(1);
                break;

            case RefreshState.Bottom_SlideUp:

                currentEffect = bottomEffect;
                Utils.SafeActive(currentEffect, true);
                currentEffect.RefreshState(1);
                break;

            case RefreshState.None:
                Utils.SafeActive(currentEffect, false);
                break;
        }
    }

    #endregion

    #region property functions

    /// <summary>
    /// Returns the first entry whose type matches, or null when none matches or the array is empty.
    /// </summary>
    public GiftData GetGiftData(GiftType giftType)
    {
        if (giftDatas == null || giftDatas.Length == 0)
        {
            return null;
        }
        foreach (var gd in giftDatas)
        {
            if (gd.type == giftType)
            {
                return gd;
            }
        }
        return null;
    }

    #endregion
}

/// <summary>
/// One gift tile inside a GiftWallItem. It keeps its GameObject after Destroy so a pooled instance
/// can be reused without instantiating again.
/// </summary>
public class GiftItem
{
    public GiftWallItem wallItem { get; private set; }

    public GiftWall giftWall { get; private set; }

    public GameObject gameObject { get; private set; }

    public RectTransform transform { get; private set; }

    protected UnityEngine.UI.Image image { get; private set; }

    protected AspectRatioFitter imgAspect;

    protected GameObject numBg;

    protected UIText numText;

    protected Button btn;

    protected JSONNode jsonNode { get; private set; }

    private System.Func<GiftWall.GiftType, GiftWall.GiftData> GetGiftDataFunc;

    private Color color = Color.white;

    public int id { get; private set; }
    public string pic { get; private set; }
    public string title { get; private set; }
    public int is_collect { get; private set; }
    public int num { get; private set; }

    public int light_time { get; private set; }
    public int diamond { get; private set; }

    public int sort_grade { get; private set; }

    public JSONNode last_gift_user { get; private set; }

    /// <summary>
    /// wallItem must be set before OnCreate because OnCreate instantiates the tile through it.
    /// OnCreate runs only for a tile that has no GameObject yet, which is the case for a new tile
    /// but not for a pooled one.
    /// </summary>
    public GiftItem Init(GiftWallItem wallItem, JSONNode jsonNode)
    {
        this.wallItem = wallItem;
        giftWall = this.wallItem.giftWall;
        this.jsonNode = jsonNode;
        GetGiftDataFunc = giftWall.GetGiftData;

        if (gameObject == null)
        {
            OnCreate();
        }
        Debug.Log($"{gameObject}  Init");
        transform.SetParent(wallItem.content);
        OnShow();
        Utils.SafeActive(gameObject, true);
        return this;
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnShow()
    {
        // Suit rows carry id and is_collect directly and hide the count badge.
        if (wallItem.isSuit)
        {
            id = jsonNode["id"];
            pic = jsonNode["pic"];
            title = jsonNode["title"];
            is_collect = jsonNode["is_collect"];
            num = 0;
            light_time = 0;
            diamond = 0;
            last_gift_user = null;
            ShowNumInfo(null);

        }
        else
        {
            // Gift rows use gift_id as the id and count a gift as collected when num is above
            // zero: num 3 gives is_collect 1, num 0 gives 2. The badge is still shown, as "x0".
            num = jsonNode["num"];
            light_time = jsonNode["light_time"];
            diamond = jsonNode["diamond"];
            id = jsonNode["gift_id"];
            title = jsonNode["title"];
            pic = jsonNode["pic"];
            last_gift_user = jsonNode["last_gift_user"];
            is_collect = num > 0 ? 1 : 2;
            ShowNumInfo(num.ToString());
        }
        HotUtils.LoadSprite(pic, (sprite) =>
        {
            float width = sprite.rect.width;
            float height = sprite.rect.height;
            // A 200×100 sprite gives an aspectRatio of 2. Uncollected tiles are drawn at half
            // alpha.
            imgAspect.aspectRatio = width / height;
            image.sprite = sprite;
            color.a = (is_collect == 1) ? 1 : 0.5f;
            image.color = color;
        });
    }

    protected void ShowNumInfo(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            Utils.SafeActive(numBg, false);
        }
        else
        {
            numText.SetText("x" + info);
            Utils.SafeActive(numBg, true);
        }
    }

    void OnCreate()
    {
        // Child paths "Image", "NumBg" and "NumBg/UIText" must exist in the gift item prefab.
        gameObject = wallItem.InstantiateGiftItem();
        transform = gameObject == null ? null : gameObject.transform as RectTransform;
        image = transform.Find("Image").GetComponent<Image>();
        imgAspect = image.GetComponent<AspectRatioFitter>();
        numBg = transform.Find("NumBg").gameObject;
        numText = transform.Find("NumBg/UIText").GetComponent<UIText>();
        btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
        OnInit();
    }

    protected virtual void OnClick()
    {
        // Fetches details for this gift and opens DlgGiftData with the data, the wall's GiftData
        // lookup and the uid. A failed or empty reply only shows a toast.
        HttpRequestUtil.AsyncGet($"{Const.LE_API_Hall.GetGiftData}&uid={giftWall.uid}&gift_id={id}", (string json) =>
        {
            Debugger.Log("礼物信息：" + json);
            if (string.IsNullOrEmpty(json))
            {
                UIHallUtils.ShowToast("网络异常");
                return;
            }
            var jsonNode = JSONNode.Parse(json);
            if (jsonNode["error"] != 0)
            {
                UIHallUtils.ShowToast(jsonNode["error_msg"]);
                return;
            }
            var data = jsonNode["data"];
            DlgGiftData.ins.Open(null, null, new object[] { data, GetGiftDataFunc, giftWall.uid });
        });
        Debugger.Log("点击礼物：" + id);
    }

    public void Destroy()
    {
        // Removed from the wall item before wallItem is cleared. The GameObject is only
        // deactivated and kept for the next Init.
        GiftWall.RecycleGiftItem(this);
        wallItem.RemoveGiftItem(this);

        wallItem = null;
        giftWall = null;

        jsonNode = null;

        id = 0;
        pic = null;
        title = null;
        is_collect = 0;
        num = 0;

        light_time = 0;
        diamond = 0;

        sort_grade = 0;

        last_gift_user = null;
        Utils.SafeActive(gameObject, false);
    }
}

#endregion 礼物长龙墙
