/*
 * Shows a recycling chat list whose messages live in ChatReceiver. OnUpdateItem picks a pooled
 * template per message type and binds it through a MsgItem controller kept on the pooled item. New
 * messages arrive through the receiver's onReceive event, subscribed in OnEnable and dropped in
 * OnDisable, and either pull the view to the bottom or show the bottom tip. Update runs a
 * two-state scroll mode: Auto follows new messages near the bottom, and Stop applies after the
 * user drags away, with a three-second wait after each drag. A capped texture cache serves
 * downloaded chat images through SetAsyncImage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using IxsaRa;
using SuperScrollView;
using TMPro;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class ChatWindow : MonoBehaviour
{
    private const string danceSvgaUrl =
        "https://dynamics-share.cdn.example/activity/4251208dcbdf7391ad1605b19303e561.svga";

    /// <summary>
    /// Copied into ChatReceiver.maxMsgCount in OnStart, along with onceDelMsgCount below. Changes
    /// made after Start are not pushed again.
    /// </summary>
    [SerializeField] public int showMsgMaxCount = 200;

    [SerializeField] public int onceDelMsgCount = 50;

    [SerializeField] private LoopListView3 loopList;

    [SerializeField] private GameObject bottomTip;
    private UIScrollView bottomTip_ScrollView;
    private SvgaComponent danceSvga;

    /// <summary>
    /// Once the cache is full, SaveTexture2DCache always evicts this many of the most idle
    /// textures. It then keeps evicting while entries have been idle for longer than
    /// textureClearTime seconds.
    /// </summary>
    private int textureClearCount = 10;
    private int textureClearTime = 300;

    public ScrollType scrollType = ScrollType.Auto;

    /// <summary>
    /// Item template names. OnStart sets a pool capacity for each one and OnUpdateItem requests
    /// items by them, so each name must match a template known to loopList.
    /// </summary>
    protected const string ChatWelcomeMsg = "ChatWelcomeMsg";
    protected const string ChatEnterMsg = "ChatEnterMsg";
    protected const string ChatTextMsg = "ChatTextMsg";
    protected const string ChatImageMsg = "ChatImageMsg";
    protected const string ChatOrderSongMsg = "ChatOrderSongMsg";
    protected const string ChatConfessionMsg = "ChatConfessionMsg";
    protected const string ChatMaxLuckyMoneyMsg = "ChatMaxLuckyMoneyMsg";
    protected const string ChatPetExchangeGiftTextMsgOne = "ChatPetExchangeGiftTextMsgOne";
    protected const string ChatWheatMsg = "ChatWheatMsg";
    protected const string ChatTeamMsg = "ChatTeamMsg";
    protected const string ChatWolfInvateMsg = "ChatWolfInvateMsg";
    protected const string ChatGiftBoxMsg = "ChatGiftBoxMsg";


    public const string _defaultNameColorWhenSay = "#8382ff";
    public const string _defaultNameColor = "#5768FF";

    public static Color _maleColor = new Color(218 / 255f, 235 / 255f, 1);
    public static Color _femaleColor = new Color(251 / 255f, 226 / 255f, 234 / 255f);
    public static Color _maleNameAgeColor = new Color(79 / 255f, 158 / 255f, 1f);
    public static Color _femaleNameAgeColor = new Color(1, 132 / 255f, 132 / 255f);


    protected virtual void Start()
    {
        OnStart();
    }

    /// <summary>
    /// Unity runs OnEnable before the first Start, so on the first enable the list is not yet
    /// initialised. Only the event subscription and the scroll reset take effect then. On later
    /// enables the list is resized to the receiver's count, which may have changed while the window
    /// was disabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        AddEvents();

        scrollType = ScrollType.Auto;
        waitAutoTime = 0;

        // Called here for its effect of resetting to Auto and jumping to the end, not as a user
        // click.
        OnBottomTipClick();

        if (loopList.mListViewInited)
        {
            loopList.SetListItemCount(ChatReceiver.instance.msgCount, false, false);
            ScrollToBottom();
        }
    }

    private void OnStart()
    {
        OnInitBottomTip();

        if (loopList == null)
        {
            Debugger.LogError("未找到组件LoopListView3");
        }

        ChatReceiver.instance.maxMsgCount = showMsgMaxCount;
        ChatReceiver.instance.onceDelMsgCount = onceDelMsgCount;

        // Drag callbacks feed the scroll state machine: dragging switches to Stop, and releasing
        // starts the wait that Update counts down.
        loopList.mOnBeginDragAction += OnBeginDrag;
        loopList.mOnDragingAction += OnDrag;
        loopList.mOnEndDragAction += OnEndDrag;

        // The list starts with zero items and is synced with the receiver below; later counts come
        // from OnReceive and OnEnable.
        // Items are created within 200 units of the viewport and recycled beyond 250. The larger
        // recycle distance keeps an item at the edge from being created and recycled repeatedly.
        loopList.AutoUpdateSize = true;
        loopList.InitListView(0, OnUpdateItem,
            new LoopListViewInitParam
            {
                mDistanceForNew0 = 200,
                mDistanceForNew1 = 200,
                mDistanceForRecycle0 = 250,
                mDistanceForRecycle1 = 250
            });

        loopList.SetPoolCapacity(ChatWelcomeMsg, 1);
        loopList.SetPoolCapacity(ChatEnterMsg, 3);
        loopList.SetPoolCapacity(ChatTextMsg, 5);
        loopList.SetPoolCapacity(ChatImageMsg, 3);
        loopList.SetPoolCapacity(ChatOrderSongMsg, 1);
        loopList.SetPoolCapacity(ChatConfessionMsg, 1);
        loopList.SetPoolCapacity(ChatMaxLuckyMoneyMsg, 1);
        loopList.SetPoolCapacity(ChatPetExchangeGiftTextMsgOne, 1);
        loopList.SetPoolCapacity(ChatWheatMsg, 2);
        loopList.SetPoolCapacity(ChatTeamMsg, 2);
        loopList.SetPoolCapacity(ChatWolfInvateMsg, 1);
        loopList.SetPoolCapacity(ChatGiftBoxMsg, 2);

        // Syncs with messages received before this window started, then moves to the newest one.
        loopList.SetListItemCount(ChatReceiver.instance.msgCount, false, false);
        ScrollToBottom();
    }

    /// <summary>
    /// Clicking the tip jumps to the newest message. The tip must contain a UIScrollView and a
    /// child named DanceImage with an SvgaComponent, and it starts hidden.
    /// </summary>
    protected virtual void OnInitBottomTip()
    {
        if (bottomTip != null)
        {
            bottomTip.GetComponent<Button>().onClick.AddListener(OnBottomTipClick);
            bottomTip_ScrollView = bottomTip.GetComponentInChildren<UIScrollView>();
            danceSvga = bottomTip.transform.Find("DanceImage").GetComponent<SvgaComponent>();
            HideBottomTip();
        }
    }


    /// <summary>
    /// Creates the controller for a freshly pooled row. UpWheat and DownWheat share one controller
    /// class, as do the two gift types, just as they share a template in OnUpdateItem. Overrides
    /// must cover every type that OnUpdateItem can produce an item for, because a null result is
    /// dereferenced there.
    /// </summary>
    protected virtual IMsgItem OnCreateMsgItem(ChatMsgType msgType)
    {
        IMsgItem item = null;
        switch (msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                item = new ChatWelcomeMsgItem();
                break;
            case ChatMsgType.Enter:
                item = new ChatEnterMsgItem();
                break;
            case ChatMsgType.Text:
                item = new ChatTextMsgItem();
                break;
            case ChatMsgType.Image:
                item = new ChatImageMsgItem();
                break;
            case ChatMsgType.OrderSong:
                item = new ChatOrderSongMsgItem();
                break;
            case ChatMsgType.Confession:
                item = new ChatConfessionMsgItem();
                break;
            case ChatMsgType.MaxRedPackage:
                item = new ChatMaxRedPackageMsgItem();
                break;
            case ChatMsgType.PetExchangeGift:
                item = new ChatPetExchangeMsgItem();
                break;
            case ChatMsgType.UpWheat:
            case ChatMsgType.DownWheat:
                item = new ChatWheatMsgItem();
                break;
            case ChatMsgType.CreateTeam:
                item = new ChatCreateTeamMsgItem();
                break;
            case ChatMsgType.WolfInvate:
                item = new ChatWolfInvateMsgItem();
                break;
            case ChatMsgType.GiftToOther:
            case ChatMsgType.GiftToSelf:
                item = new ChatGiftToMsgItem();
                break;
        }

        return item;
    }


    /// <summary>
    /// Called by loopList for each index that comes into view. Returns null when the receiver has
    /// no data at that index or the type has no template. A pooled item keeps its controller in
    /// UserObjectData, so the controller is created and initialised only the first time that
    /// instance is handed out; later calls only rebind the data.
    /// </summary>
    protected virtual LoopListViewItem3 OnUpdateItem(LoopListView3 loopList, int index)
    {
        var msgData = ChatReceiver.instance.GetMsgData(index);
        if (msgData == null)
        {
            return null;
        }

        LoopListViewItem3 item = null;
        switch (msgData.msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                item = loopList.NewListViewItem(ChatWelcomeMsg);
                break;
            case ChatMsgType.Enter:
                item = loopList.NewListViewItem(ChatEnterMsg);
                break;
            case ChatMsgType.Text:
                item = loopList.NewListViewItem(ChatTextMsg);
                break;
            case ChatMsgType.Image:
                item = loopList.NewListViewItem(ChatImageMsg);
                break;
            case ChatMsgType.OrderSong:
                item = loopList.NewListViewItem(ChatOrderSongMsg);
                break;
            case ChatMsgType.Confession:
                item = loopList.NewListViewItem(ChatConfessionMsg);
                break;
            case ChatMsgType.MaxRedPackage:
                item = loopList.NewListViewItem(ChatMaxLuckyMoneyMsg);
                break;
            case ChatMsgType.PetExchangeGift:
                item = loopList.NewListViewItem(ChatPetExchangeGiftTextMsgOne);
                break;
            case ChatMsgType.UpWheat:
            case ChatMsgType.DownWheat:
                item = loopList.NewListViewItem(ChatWheatMsg);
                break;
            case ChatMsgType.CreateTeam:
                item = loopList.NewListViewItem(ChatTeamMsg);
                break;
            case ChatMsgType.WolfInvate:
                item = loopList.NewListViewItem(ChatWolfInvateMsg);
                break;
            case ChatMsgType.GiftToOther:
            case ChatMsgType.GiftToSelf:
                item = loopList.NewListViewItem(ChatGiftBoxMsg);
                break;
        }


        if (item != null)
        {
            IMsgItem msgItem = null;
            if (item.UserObjectData == null)
            {
                msgItem = OnCreateMsgItem(msgData.msgType);
                msgItem.Init(this, item);
                item.UserObjectData = msgItem;
            }
            else
            {
                msgItem = item.UserObjectData as IMsgItem;
            }

            // SetMsgData ignores the same MsgData reference, so rebinding an unchanged row does no
            // work.
            msgItem.SetMsgData(msgData);
        }


        if (item != null)
        {
            // Reassigned on every bind. A row whose size changes after it is bound pulls the list
            // back to the bottom while in Auto mode.
            item.OnSizeChanged = OnItemSizeChanged;
        }

        return item;
    }

    public void OnItemSizeChanged()
    {
        if (scrollType == ScrollType.Auto)
        {
            ScrollToBottom();
        }
    }

    /// <summary>
    /// In Stop mode, a new message shows the tip with its animation (type 1) instead of moving the
    /// view.
    /// </summary>
    protected virtual void OnMessageCome(MsgData msgData)
    {
        if (scrollType == ScrollType.Auto)
        {
            ScrollToBottom();
        }
        else
        {
            ShowBottomTip(1);
        }
    }


    #region 滑动功能

    /// <summary>
    /// Seconds left before Update may change scrollType again. Set to 3 when a drag ends, and
    /// cleared by the tip click and on enable.
    /// </summary>
    private float waitAutoTime = 0;


    /// <summary>
    /// Each frame, the tip's visibility is first kept in step with whether the view is near the
    /// bottom, and this part runs even during the post-drag wait. Once the wait has run out, Auto
    /// switches to Stop when the view leaves that range, and Stop switches back to Auto when the
    /// view returns there while the user is not dragging.
    /// </summary>
    protected virtual void Update()
    {
        if (bottomTip.activeSelf)
        {
            if (IsAutoRange())
            {
                HideBottomTip();
            }
        }
        else
        {
            if (!IsAutoRange())
            {
                ShowBottomTip(0);
            }
        }


        if (waitAutoTime > 0)
        {
            waitAutoTime -= Time.deltaTime;
            return;
        }


        switch (scrollType)
        {
            case ScrollType.Auto:
            {
                if (!IsAutoRange())
                {
                    ChangedScrollType(ScrollType.Stop);
                }
            }
                break;

            case ScrollType.Stop:
            {
                if (!loopList.IsDraging)
                {
                    if (IsAutoRange())
                    {
                        ChangedScrollType(ScrollType.Auto);
                    }
                }
            }
                break;
        }
    }

    /// <summary>
    /// Does nothing when the state is unchanged, so the entry actions run once per transition.
    /// Entering Auto hides the tip and scrolls down; entering Stop shows the tip without animation
    /// if the view is away from the bottom.
    /// </summary>
    private void ChangedScrollType(ScrollType scrollType)
    {
        if (this.scrollType == scrollType)
        {
            return;
        }

        this.scrollType = scrollType;

        switch (scrollType)
        {
            case ScrollType.Auto:
                HideBottomTip();
                ScrollToBottom();
                break;
            case ScrollType.Stop:
            {
                if (!IsAutoRange())
                {
                    ShowBottomTip(0);
                }
            }
                break;
        }
    }


    /// <summary>
    /// True when the content is at least as tall as the viewport and the gap between the viewport
    /// bottom and the content bottom is under 500. Example: ContentSize 2000, ViewPortSize 800 and
    /// ContentAnpValue 900 give -800 - (900 - 2000) = 300, which is in range. With ContentAnpValue
    /// 500 the gap is 700, which is not.
    /// </summary>
    protected bool IsAutoRange()
    {
        if (loopList.ContentSize < loopList.ViewPortSize)
        {
            return false;
        }

        var y = GetViewBottomY() - GetContentBottomY();
        return y < 500;
    }

    protected float GetContentBottomY()
    {
        return loopList.ContentAnpValue - loopList.ContentSize;
    }

    protected float GetViewBottomY()
    {
        return -loopList.ViewPortSize;
    }

    protected virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    protected virtual void OnDrag(PointerEventData eventData)
    {
        ChangedScrollType(ScrollType.Stop);
    }

    /// <summary>
    /// Starts the three-second wait during which Update leaves scrollType as Stop, even if the user
    /// lets go near the bottom.
    /// </summary>
    protected virtual void OnEndDrag(PointerEventData eventData)
    {
        waitAutoTime = 3f;
    }

    #endregion

    protected void OnDisable()
    {
        ClearEvents();
    }

    /// <summary>
    /// Destroys every cached texture before the dictionary is cleared and dropped.
    /// </summary>
    protected void OnDestroy()
    {
        loopList = null;
        bottomTip = null;
        bottomTip_ScrollView = null;
        danceSvga = null;


        foreach (var kv in _texture2dDict)
        {
            kv.Value.Destroy();
        }

        _texture2dDict.Clear();
        _texture2dDict = null;
    }

    /// <summary>
    /// Acts only once the list is initialised. Messages that arrive earlier are picked up by the
    /// count sync at the end of OnStart.
    /// </summary>
    protected virtual void OnReceive(MsgData msgData)
    {
        if (loopList.mListViewInited)
        {
            loopList.SetListItemCount(ChatReceiver.instance.msgCount, false, false);
            OnMessageCome(msgData);
        }
    }

    private void AddEvents()
    {
        ChatReceiver.instance.onReceive += OnReceive;
    }

    private void ClearEvents()
    {
        ChatReceiver.instance.onReceive -= OnReceive;
    }


    /// <summary>
    /// Jumps straight to the end with no animated scroll and forces Auto without running
    /// ChangedScrollType's entry actions. If the view is then in range, the next Update hides the
    /// tip.
    /// </summary>
    private void OnBottomTipClick()
    {
        if (loopList.mListViewInited)
        {
            loopList.MovePanelToItemIndex(ChatReceiver.instance.msgCount, 0f);
        }

        waitAutoTime = 0;
        scrollType = ScrollType.Auto;
    }


    /// <summary>
    /// Does nothing while the user drags. With speed 0, the speed is derived from the gap to the
    /// content bottom: a gap under 70 gives 10; otherwise the speed is a tenth of the gap, with
    /// results below 10 replaced by 15 and results above 60 capped at 60. Example: a gap of 300
    /// gives 30, a gap of 80 gives 8 and so 15, and a gap of 1000 gives 60.
    /// </summary>
    public void ScrollToBottom(float speed = 0)
    {
        if (loopList.IsDraging)
        {
            return;
        }

        if (speed == 0)
        {
            var y = GetViewBottomY() - GetContentBottomY();
            if (y < 70)
            {
                speed = 10;
            }
            else
            {
                speed = y * 0.1f;
                if (speed < 10) speed = 15;
                else if (speed > 60) speed = 60;
            }
        }

        loopList.ScrollToBottom(speed, null);
        HideBottomTip();
    }


    #region 红点

    /// <summary>
    /// Resets the tip's inner scroll to 0 and stops the dance animation, so the next show starts
    /// from that state.
    /// </summary>
    private void HideBottomTip()
    {
        if (bottomTip.gameObject.activeSelf)
        {
            bottomTip.gameObject.SetActive(false);
            bottomTip_ScrollView.verticalNormalizedPosition = 0;
            HideBottomTipDanceImageSVGA();
        }
    }

    /// <param name="showType">0不显示动画 1显示动画</param>
    private void ShowBottomTip(int showType)
    {
        // Content must exceed the viewport by at least 300 before the tip can appear.
        if (loopList.ContentSize < loopList.ViewPortSize + 300) //小于一个屏幕不显示回到底部红点
        {
            return;
        }

        if (!bottomTip.gameObject.activeSelf)
        {
            bottomTip.gameObject.SetActive(true);
        }

        // Type 0 shows a static tip with the inner scroll at 0. Type 1 moves the inner scroll to 1
        // and starts the dance animation; OnMessageCome uses it when a message arrives while the
        // view is held.
        switch (showType)
        {
            case 0:
                bottomTip_ScrollView.verticalNormalizedPosition = 0;
                HideBottomTipDanceImageSVGA();
                break;
            case 1:
                bottomTip_ScrollView.verticalNormalizedPosition = 1;
                ShowBottomTipDanceImageSVGA();
                break;
        }
    }

    #endregion

    #region 动效

    private void ShowBottomTipDanceImageSVGA()
    {
        danceSvga.gameObject.SetActive(true);
        // Starts playback only when it is not already running, so repeated messages do not restart
        // the animation.
        if (!danceSvga.IsPlaying())
        {
            danceSvga.PlaySvga(danceSvgaUrl, (List<AttrResponse>)null, 0, null);
        }
    }

    private void HideBottomTipDanceImageSVGA()
    {
        if (danceSvga.IsPlaying())
        {
            danceSvga.Pause();
        }

        danceSvga.gameObject.SetActive(false);
    }

    #endregion

    #region 图片

    /// <summary>
    /// Cache entry for one downloaded texture. It records the texture's size and the time of its
    /// last use, which sets the eviction order.
    /// </summary>
    public class TextureCacheInfo
    {
        public Texture2D texture2D { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        private DateTime lastUseTime;

        public TextureCacheInfo(Texture2D texture2D)
        {
            this.texture2D = texture2D;
            Width = texture2D.width;
            Height = texture2D.height;
            lastUseTime = DateTime.Now;
        }

        /// <summary>
        /// The border arrives as fractions of the texture size and is turned into pixels: on a
        /// 200x100 texture, border.x 0.25 becomes 50 and border.y 0.2 becomes 20. A new sprite is
        /// built on each call. If the target has a HorizontalLayoutGroup, its padding becomes 40%
        /// of the width on each side and half the height at top and bottom, which is 80 and 50 for
        /// that texture.
        /// </summary>
        public void Use(UIImage target, Vector4 border)
        {
            lastUseTime = DateTime.Now;

            border = new Vector4(border.x * Width, border.y * Height,
                border.z * Width, border.w * Height);

            var sprite = Sprite.Create(texture2D, new Rect(0, 0, Width, Height),
                Vector2.one * 0.5f, 100, 0,
                SpriteMeshType.FullRect, border);
            target.sprite = sprite;

            var horizontalGroup = target.GetComponent<HorizontalLayoutGroup>();
            if (horizontalGroup != null)
            {
                var padding = new RectOffset((int)(Width * 0.4f),
                    (int)(Width * 0.4f), Height / 2, Height / 2);
                horizontalGroup.padding = padding;
            }
        }

        /// <summary>
        /// Whole seconds since the entry was created or last used.
        /// </summary>
        public int GetIdleTime()
        {
            return (int)(DateTime.Now - lastUseTime).TotalSeconds;
        }

        public void Destroy()
        {
            DestroyImmediate(texture2D);
        }
    }

    /// <summary>
    /// Once the cache holds this many entries, the next insert triggers eviction.
    /// </summary>
    private const int texturePoolMaxCount = 20;

    private int texturePoolCurCount
    {
        get
        {
            if (_texture2dDict != null)
            {
                return _texture2dDict.Count;
            }

            return 0;
        }
    }

    private Dictionary<string, TextureCacheInfo> _texture2dDict = new Dictionary<string, TextureCacheInfo>(20);

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="border">百分比</param>
    public void SetAsyncImage(string url, UIImage image, Vector4 border, Action callback = null)
    {
        // A cache hit applies the texture and runs the callback at once. A miss defers both until
        // the coroutine finishes, and two misses for the same url before either download finishes
        // start two downloads.
        if (!_texture2dDict.ContainsKey(url))
        {
            StartCoroutine(DownloadAndCacheTexture(url, image, border, callback));
        }
        else
        {
            _texture2dDict[url].Use(image, border);
            callback?.Invoke();
        }
    }


    /// <summary>
    /// Eviction sorts all entries by idle time, most idle first. The first textureClearCount (10)
    /// are always destroyed. After that, entries are destroyed only while they have been idle for
    /// more than textureClearTime (300) seconds, and the first more recent one stops the loop.
    /// Example: with 20 entries, where the 11th and 12th are idle 400 and 350 seconds and the 13th
    /// 120, 8 entries remain before the new one is added.
    /// </summary>
    private TextureCacheInfo SaveTexture2DCache(string url, Texture2D texture2D)
    {
        var info = new TextureCacheInfo(texture2D);
        if (texturePoolCurCount >= texturePoolMaxCount)
        {
            //找到一个清除的
            var needClears = _texture2dDict
                .OrderByDescending(kv => kv.Value.GetIdleTime())
                .Select(kv => kv.Key)
                .ToArray();
            var count = 0;
            foreach (var key in needClears)
            {
                if (count < textureClearCount)
                {
                    _texture2dDict[key].Destroy();
                    _texture2dDict.Remove(key);
                    count++;
                }
                else
                {
                    if (_texture2dDict[key].GetIdleTime() <= textureClearTime)
                    {
                        break;
                    }
                    else
                    {
                        _texture2dDict[key].Destroy();
                        _texture2dDict.Remove(key);
                        count++;
                    }
                }
            }
            Array.Clear(needClears, 0, needClears.Length);

            _texture2dDict[url] = info;
        }
        else
        {
            _texture2dDict[url] = info;
        }

        return info;
    }

    /// <summary>
    /// Tries the download up to three times and keeps only the last error. The callback runs on
    /// both failure and success, so callers waiting on it always continue; on failure the target
    /// image is left unchanged.
    /// </summary>
    private IEnumerator DownloadAndCacheTexture(string url, UIImage target, Vector4 border,
        Action callBack)
    {
        var id = 0;

        Texture2D texture2D = null;
        var error = string.Empty;
        while (id < 3)
        {
            var www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                texture2D = www.texture;
                break;
            }

            error = www.error;
            id++;
        }

        if (texture2D == null)
        {
            Debugger.LogError("DownloadTexture Error:" + error);
            callBack?.Invoke();
        }
        else
        {
            var info = SaveTexture2DCache(url, texture2D);
            info.Use(target, border);
            callBack?.Invoke();
        }
    }

    #endregion

    /// <summary>
    /// Base controller for one chat row, stored in the pooled list item's UserObjectData.
    /// ChatWindow calls Init once per pooled instance and SetMsgData on each bind. Subclasses read
    /// their UI parts in OnInit and render msgData in OnSetData.
    /// </summary>
    public abstract class MsgItem : IMsgItem
    {
        public ChatWindow chatWindow;
        private Material _colorFulMat;

        protected abstract void OnInit();
        protected abstract void OnSetData();

        public RectTransform transform { get; private set; }
        public LoopListViewItem2 owner { get; private set; }
        public UIItem uiItem { get; private set; }
        public MsgData msgData { get; private set; }

        void IMsgItem.Init(ChatWindow chatWindow, LoopListViewItem2 owner)
        {
            this.owner = owner;
            transform = owner.transform as RectTransform;
            uiItem = transform.GetComponent<UIItem>();
            this.chatWindow = chatWindow;
            OnInit();
        }

        void IMsgItem.SetMsgData(MsgData msgData)
        {
            if (ReferenceEquals(this.msgData, msgData))
            {
                return;
            }

            this.msgData = msgData;
            OnSetData();
        }

        /// <summary>
        /// Created on first use for each controller as a copy of the loaded material, so enabling
        /// the colour map does not alter the loaded asset. If loading fails it stays null and is
        /// tried again on the next read.
        /// </summary>
        protected Material colorFulMat
        {
            get
            {
                if (_colorFulMat == null)
                {
                    _colorFulMat = Instantiate(ResourceManager.instance.LoadMaterial("UIDefaultExtra", "UIDefaultExtra", false));
                    if (_colorFulMat != null)
                    {
                        _colorFulMat.SetInteger("_UseColorMap", 1);
                        _colorFulMat.EnableKeyword("_USE_COLORMAP");
                    }
                }

                return _colorFulMat;
            }
        }

        /// <summary>
        /// An empty colour or #666 gives a white name. #ffe14c gives white text with the colourful
        /// material, and any other value is used as the name colour. With usePrefabColor the name
        /// is set without a colour tag, but the material choice still applies.
        /// </summary>
        protected void SetNameEffect(UIText text, string color, string nameStr, bool isSpeak = false, bool usePrefabColor = false)
        {
            var nameColor = isSpeak ? _defaultNameColorWhenSay : _defaultNameColor;
            var useColorful = false;
            if (!string.IsNullOrEmpty(color) && color != "#666")
            {
                if (color == "#ffe14c")
                {
                    nameColor = "#FFFFFF";
                    useColorful = true;
                }
                else
                {
                    nameColor = color;
                }
            }
            else
            {
                nameColor = "#FFFFFF";
            }

            if (usePrefabColor)
            {
                text.SetText(nameStr);
            }
            else
            {
                text.SetText("<color=" + nameColor + ">" + nameStr + "</color>");
            }

            if (useColorful)
            {
                text.material = colorFulMat;
            }
            else
            {
                text.material = null;
            }
        }

        /// <summary>
        /// Expects the info UIItem's related objects in the order vip icon, medal, nickname,
        /// pendant. The medal is updated only while its object is active, and an empty url clears
        /// and disables the matching icon image.
        /// </summary>
        protected void SetMsgUserinfo(UIItem infoUIItem, Userinfo infoData, bool isSpeak, bool showPendant, bool usePrefabColor = false)
        {
            var vipIcon = infoUIItem.relatedGameObject[0];
            var medal = infoUIItem.relatedGameObject[1];
            var nickname = infoUIItem.relatedGameObject[2];
            var pendant = infoUIItem.relatedGameObject[3];

            if (medal.activeSelf)
            {
                if (!string.IsNullOrEmpty(infoData.medal))
                {
                    medal.GetComponent<UIImage>().enabled = true;
                    HttpLoad.inst.LoadGif(infoData.medal, medal.GetComponent<UIImage>(), null, false);
                }
                else
                {
                    medal.GetComponent<UIImage>().sprite = null;
                    medal.GetComponent<UIImage>().enabled = false;
                }
            }

            if (!string.IsNullOrEmpty(infoData.vipicon))
            {
                vipIcon.GetComponent<UIImage>().enabled = true;
                HttpLoad.inst.LoadGif(infoData.vipicon, vipIcon.GetComponent<UIImage>(), null, false);
            }
            else
            {
                vipIcon.GetComponent<UIImage>().sprite = null;
                vipIcon.GetComponent<UIImage>().enabled = false;
            }

            SetNameEffect(nickname.GetComponent<UIText>(), infoData.color, infoData.nickname, isSpeak, usePrefabColor);

            if (showPendant && !string.IsNullOrEmpty(infoData.pendant))
            {
                pendant.SetActive(true);
                // Once loaded, the pendant is sized to a height of 60 while keeping the texture's
                // aspect ratio: a 120x40 texture gives ratio 3 and a width of 180.
                HttpLoad.inst.LoadGif(infoData.pendant, pendant.GetComponent<UIImage>(), () =>
                {
                    pendant.SetActive(true);
                    var image = pendant.GetComponent<UIImage>();
                    var ratio = (float)image.sprite.texture.width / image.sprite.texture.height;
                    var layoutElement = image.transform.GetComponent<LayoutElement>();
                    layoutElement.preferredWidth = ratio * 60f;
                    layoutElement.preferredHeight = 60f;
                }, false);
            }
            else
            {
                pendant.SetActive(false);
            }
        }

        /// <summary>
        /// Largest centred rectangle whose width divided by height equals ratio. Example: a
        /// 1000x500 image with ratio 1 is wider than the ratio, so the crop is 500x500 at x 250, y
        /// 0. With ratio 4 it is 1000x250 at x 0, y 125.
        /// </summary>
        protected void CalculateCropRectangle(float originalWidth, float originalHeight, float ratio,
            out float x, out float y, out float cropWidth, out float cropHeight)
        {
            if (originalWidth / originalHeight > ratio)
            {
                cropHeight = originalHeight;
                cropWidth = cropHeight * ratio;
            }
            else
            {
                cropWidth = originalWidth;
                cropHeight = cropWidth / ratio;
            }

            x = (originalWidth - cropWidth) / 2f;
            y = (originalHeight - cropHeight) / 2f;
        }
    }

    protected interface IMsgItem
    {
        void Init(ChatWindow chatWindow, LoopListViewItem2 owner);
        void SetMsgData(MsgData msgData);
    }

    /// <summary>
    /// Auto keeps the list pinned to new messages. Stop leaves the view where the user left it.
    /// </summary>
    public enum ScrollType
    {
        Auto = 0,
        Stop = 1,
    }
}
