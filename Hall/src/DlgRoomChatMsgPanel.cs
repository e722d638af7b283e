/*
 * Shows a room's chat log in a virtualized scroll view. Event handlers registered in OnEnable turn
 * server payloads into small records in a raw queue. Each frame, PartialUpdate starts at most one
 * coroutine that does three things: it fills a hidden template of the matching kind, waits for
 * that template's finish flag or a 120-frame budget, and stores the measured size in a
 * ChatItemData on a second queue. PartialUpdate then moves at most one measured entry per frame
 * into _chateItemDataList. The DyncScrollView reads that list through count, size, get/recycle and
 * update callbacks, and the same Update*MsgItem methods fill both templates and pooled items. The
 * list is capped at 100 entries. A bottom tip appears when the user drags back through a long log.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameCode.Scripts.Manager;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using LayoutRebuilder = UnityEngine.UI.LayoutRebuilder;
using Object = UnityEngine.Object;

/// <summary>
/// The drag interfaces feed two things: _isDrag, which blocks the scroll coroutines, and
/// _swipeDistance, which ShowBottomTip tests. The class depends on a DyncScrollView on the same
/// GameObject and on template children under its parent.
/// </summary>
public class DlgRoomChatMsgPanel : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum ChatMsgType
    {
        //进场消息
        Enter,
        //文本消息
        Text,
        //图片消息
        Image,
        //上麦
        UpWheat,
        //下麦
        DownWheat,
        //送礼给别人
        GiftToOther,
        //送礼给自己
        GiftToSelf,
        //组队
        CreateTeam,
        //欢迎语
        WelcomingSpeech,
        //点歌
        OrderSong,
        //红包王
        MaxRedPackage,
        //邀约
        WolfInvate,
        /// <summary>
        /// Count is not the number of kinds, because PetExchangeGift and Confession come after it.
        /// InnerAddChateItemData gives this value to entries that must not be enqueued, so an entry
        /// typed Count never reaches the list.
        /// </summary>
        Count,
        //宠物兑换奖励
        PetExchangeGift,
        // 告白
        Confession,
    }

    /// <summary>
    /// One row of the scroll list. Only the payload field matching msgType is filled. size is
    /// measured from a template before the row enters _chateItemDataList, and ItemSize hands it to
    /// the scroll view unchanged.
    /// </summary>
    public class ChatItemData
    {
        public ChatMsgType msgType;
        
        public Selrevio.Proto.ChatEnterMsgResponseData enterData;
        public Selrevio.Proto.WolfInvateDataResponse wolfInvateData;
        public Selrevio.Proto.TextMsgResponseData textMsgData;
        public Selrevio.Proto.ImageMsgResponseData imageMsgResponseData;
        public Selrevio.Proto.UpWheatMsgResponseData upWheatMsgResponseData;
        public Selrevio.Proto.DownWheatMsgResponseData downWheatMsgResponseData;
        public Selrevio.Proto.ShowGiftResponse giftToOtherMsgData;
        public Selrevio.Proto.SelfOpenBoxMsgData selfOpenBoxMsgData;
        public Selrevio.Proto.ChatCreateTeamMsgData createTeamData;
        public Selrevio.Proto.LuckyMoneyMaxData maxRedPackageData;
        public Selrevio.Proto.OrderSongMsg orderSongMsgData;//点歌数据
        public PetExchangeGiftResponse petExchangeGiftResponse;

        public Selrevio.ConfessionData confessionData;

        public string welcomingSpeechStr;
        /// <summary>
        /// For GiftToOther this indexes touserinfo; for GiftToSelf it indexes giftinfo. Because of
        /// this, one gift payload expands into several rows that share the same payload object.
        /// </summary>
        public int multiMsgIndex;
        /// <summary>
        /// Only GiftToSelf uses this. It indexes giftinfo[multiMsgIndex].users, giving one row per
        /// (gift, user) pair.
        /// </summary>
        public int multiMsgIndexMore; // 开宝箱多层礼物下标
        /// <summary>
        /// Copied from curCardIndex when the confession row is measured. UpdateConfessionMsgItem
        /// takes it modulo the number of cards to pick which card and label to show.
        /// </summary>
        public int cardIndex;

        /// <summary>
        /// Width and height read from the filled template (or fixed values for team and invite
        /// rows). Row heights in the scroll view come only from here, not from the pooled item's
        /// own layout.
        /// </summary>
        public Vector2 size;
    }

    /// <summary>
    /// 消息体集合
    /// 用于刷新显示
    /// </summary>
    RectTransform[] _msgItems;

    const string _defaultNameColorWhenSay = "#8382ff";
    const string _defaultNameColor = "#5768FF";

    UIText _fps;

    //显示聊天内容
    Dictionary<int, Texture2D> _texture2dDict = new Dictionary<int, Texture2D>();

    private Dictionary<RectTransform, ChatMsgData> itemDatas = new Dictionary<RectTransform, ChatMsgData>();

    /// <summary>
    /// The two background colours and the two text colours below are used only by
    /// UpdateCreateTeamMsgItem. A sex value of 1 picks the first colour of each pair, and any other
    /// value picks the second.
    /// </summary>
    private static Color _maleColor = new Color(0.85490197f, 0.92156863f, 1f, 1f);
    private static Color _femaleColor = new Color(0.9843137f, 0.8862745f, 0.91764706f, 1f);
    private static Color _maleNameAgeColor = new Color(0.30980393f, 0.61960787f, 1f, 1f);
    private static Color _femaleNameAgeColor = new Color(1f, 0.5176471f, 0.5176471f, 1f);

    //拖拽
    bool _isDrag = false;

    float deltaTime = 0.0f;

    GameObject _bottomTip;
    
    Vector2 _dragBeginPosition;
    /// <summary>
    /// Sum of vertical pointer movement in the current drag, reset to zero at drag end. Moving the
    /// finger down makes it negative, and ShowBottomTip needs it below -50.
    /// </summary>
    float _swipeDistance = 0f;
    /// <summary>
    /// Set by the first message that arrives while the tip is visible, so the tip's scroll jump and
    /// animation start once. It is cleared whenever the tip is hidden or clicked.
    /// </summary>
    private bool _messageIsComing;

    Vector2 _scrollTextOriginalPosition;
    Vector2 _DanceImageOriginalPosition;
    private Sequence _shakeSequence;

    /// <summary>
    /// Incremented once for each entry moved into the list by PartialUpdate. ShowBottomTip requires
    /// at least 6 before the tip can appear.
    /// </summary>
    private int _messageCount;

    UIScrollView bottomTip_ScrollView;
    Sprite placeholder;

    float lastContentHeight;

    /// <summary>
    /// Runs before OnEnable, which calls _scrollView.UpdateData. The scroll view callbacks and the
    /// item list therefore have to be set up here first.
    /// </summary>
    void Awake()
    {
        _scrollView = gameObject.transform.GetComponent<DyncScrollView>();
        OnInitDyScrollView();
    }

    /// <summary>
    /// Adds a click listener, sets the tip's inner scroll to position 0 and starts the tip hidden.
    /// ShowBottomTip, HideBottomTip and OnBottomTipClick read _bottomTip without a null check, so
    /// this has to be called with a non-null object before drags or bottom scrolls complete.
    /// </summary>
    public void SetBottomTipObject(GameObject bottomTipTrans)
    {
        if (bottomTipTrans != null)
        {
            _bottomTip = bottomTipTrans;
            _bottomTip.GetComponent<Button>().onClick.AddListener(OnBottomTipClick);
            bottomTip_ScrollView = _bottomTip.GetComponentInChildren<UIScrollView>();
            bottomTip_ScrollView.verticalNormalizedPosition = 0f;
            _bottomTip.gameObject.SetActive(false);
            HideBottomTipDanceImageSVGA();
        }
    }

    /// <summary>
    /// The animation is started only when it isn't already playing. A run of incoming messages
    /// therefore leaves a running animation alone instead of restarting it.
    /// </summary>
    void ShowBottomTipDanceImageSVGA()
    {
        var danceImage = _bottomTip.transform.Find("DanceImage").GetComponent<SvgaComponent>();
        danceImage.gameObject.SetActive(true);
        if (!danceImage.IsPlaying())
        {
            danceImage.PlaySvga("https://media.example/activity/4251208dcbdf7391ad1605b19303e561.svga", null);
        }
    }

    /// <summary>
    /// Pauses before deactivating, so a later ShowBottomTipDanceImageSVGA call sees IsPlaying false
    /// and starts the animation again.
    /// </summary>
    void HideBottomTipDanceImageSVGA()
    {
        var danceImage = _bottomTip.transform.Find("DanceImage").GetComponent<SvgaComponent>();
        if(danceImage.IsPlaying())
            danceImage.Pause();
        danceImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the tip first, then starts the smooth scroll. When that scroll finishes it calls
    /// HideBottomTip, which does nothing because the tip is already inactive.
    /// </summary>
    void OnBottomTipClick()
    {
        _bottomTip.gameObject.SetActive(false);
        ScrollToBottom();
        bottomTip_ScrollView.verticalNormalizedPosition = 0f;
        HideBottomTipDanceImageSVGA();
        _messageIsComing = false;
    }

    /// <summary>
    /// Acts only while the tip is active. PartialUpdate and SmoothScroll can call it repeatedly
    /// without resetting the tip's scroll or pausing the animation again.
    /// </summary>
    void HideBottomTip()
    {
        if (_bottomTip.gameObject.activeSelf)
        {
            _bottomTip.gameObject.SetActive(false);
            _messageIsComing = false;
            bottomTip_ScrollView.verticalNormalizedPosition = 0f;
            HideBottomTipDanceImageSVGA();
        }
    }

    /// <summary>
    /// All three conditions must hold. Example: with 6 entries shown, dragging the finger down by a
    /// total of 60 pixels makes _swipeDistance -60 and shows the tip. At 5 entries, or a 40-pixel
    /// drag, it stays hidden.
    /// </summary>
    void ShowBottomTip()
    {
        if (_swipeDistance < -50f && _messageCount >= 6 && !_bottomTip.gameObject.activeSelf)
        {
            _bottomTip.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called once per entry added to the list. Only the first call while the tip is visible moves
    /// the tip's inner scroll to position 1 and plays the animation. Later calls only count, until
    /// hiding the tip clears _messageIsComing.
    /// </summary>
    void OnMessageCome()
    {
        _messageCount++;
        if (!_messageIsComing && _bottomTip != null && _bottomTip.gameObject.activeSelf)
        {
            _messageIsComing = true;
            bottomTip_ScrollView.verticalNormalizedPosition = 1f;
            ShowBottomTipDanceImageSVGA();
        }
    }
    
    /// <summary>
    /// Drops both pending queues and stops the measuring coroutine. The busy flag is cleared
    /// because a stopped coroutine never reaches its own reset, and without this
    /// HandleAddItemDataStructsQueue would stay blocked after re-enable. _chateItemDataList is
    /// kept, so rows already shown come back on re-enable.
    /// </summary>
    void OnDisable()
    {
        _chatItemDataQueue.Clear();
         _chatAddItemDataStructsQueue?.Clear();
         if (_addChateItemCoroutine != null)
         {
             StopCoroutine(_addChateItemCoroutine);
         }

         _isInnerAddChateItemData = false;
        // Only pooled-item wrappers are removed; template wrappers stay because the templates are
        // reused for measuring. ToList copies the keys first, because removing entries while
        // enumerating Keys would throw.
        itemDatas?.Keys.Where(k => !IsTemplateItem(k)).ToList().ForEach(k => itemDatas.Remove(k));
        // Each DelEvent here pairs with an AddEvent in OnEnable by the same name and handler. A
        // name changed in one list and not the other leaves a handler registered or missing.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_ENTER", AddChatEnterMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_TEXT", AddChatTextMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_IMAGE", AddChatImageMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_LUCKYMONEY_MSG", AddChatMaxPackageMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_WELCOME_MSG", AddWelcomMsgData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_ORDERSONG_MSG", AddOrderSongMsgData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_UP_WHEAT", AddUpChatWheatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_DOWN_WHEAT", AddDownChatWheatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_GIFT_TO_OTHER", AddChatGiftToOtherMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_GIFT_TO_SELF", AddChatGiftToSelfMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_CREATE_TEAM", AddChatCreateTeamMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHAT_WOLF_INVATE_MSG", AddChatWolfInvateMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_HAT_PET_EXCHANGE_GIFT", AddPetExchangeMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_CONFESSION", AddChatConfessionMsg);
    }

    /// <summary>
    /// Clears the busy and drag flags so queued messages can be measured and the following
    /// ScrollToBottom isn't skipped. UpdateData lets the scroll view re-read the rows kept across
    /// the disable.
    /// </summary>
    void OnEnable()
    {
        _isInnerAddChateItemData = false;
        _isDrag = false;  
        _scrollView.UpdateData();
        ScrollToBottom();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_ENTER", AddChatEnterMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_TEXT", AddChatTextMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_IMAGE", AddChatImageMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_LUCKYMONEY_MSG", AddChatMaxPackageMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_WELCOME_MSG", AddWelcomMsgData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_ORDERSONG_MSG", AddOrderSongMsgData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_UP_WHEAT", AddUpChatWheatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_DOWN_WHEAT", AddDownChatWheatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_GIFT_TO_OTHER", AddChatGiftToOtherMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_GIFT_TO_SELF", AddChatGiftToSelfMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_CREATE_TEAM", AddChatCreateTeamMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHAT_WOLF_INVATE_MSG", AddChatWolfInvateMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_HAT_PET_EXCHANGE_GIFT", AddPetExchangeMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_CONFESSION", AddChatConfessionMsg);
    }

    /// <summary>
    /// Releases the queues, the list and the material instance.
    /// </summary>
    void OnDestroy()
    {
        ClearDyncScrollViewData();
    }

    /// <summary>
    /// relatedGameObject must hold at least four entries, in the order level icon, medal, name
    /// text, pendant. isSpeak and usePrefabColor are passed through to SetNameEffect. showPendant
    /// false hides the pendant even when the user has one.
    /// </summary>
    void SetMsgUserinfo(UIItem infoUIItem, Selrevio.Proto.Userinfo infoData
        , bool isSpeak, bool showPendant, bool usePrefabColor = false)
    {
        GameObject Level = infoUIItem.relatedGameObject[0];
        GameObject medal = infoUIItem.relatedGameObject[1];
        GameObject roleName = infoUIItem.relatedGameObject[2];
        GameObject Pendant = infoUIItem.relatedGameObject[3];

        // The medal slot is shown when the user has a medal and hidden otherwise.
        if (medal != null)
        {
            if (!string.IsNullOrEmpty(infoData.medal))
            {
                medal.SetActive(true);
                HttpLoad.inst.LoadGif(
                    infoData.medal,
                    medal.GetComponent<UIImage>(), null);
            }
            else
            {
                medal.GetComponent<UIImage>().sprite = null;
                medal.SetActive(false);
            }
        }

        // With no VIP icon, the image component is disabled and its sprite cleared, while the
        // level GameObject itself stays active.
        if (!string.IsNullOrEmpty(infoData.vipicon))
        {
            Level.GetComponent<UIImage>().enabled = true;
            HttpLoad.inst.LoadGif(
                infoData.vipicon,
                Level.GetComponent<UIImage>(), null);
        }
        else
        {
            Level.GetComponent<UIImage>().sprite = null;
            Level.GetComponent<UIImage>().enabled = false;
        }

        SetNameEffect(roleName.GetComponent<UIText>(), infoData.color
            , infoData.nickname, isSpeak, usePrefabColor);
        // The pendant is resized in the load callback to a height of 60 that keeps the texture's
        // aspect. Example: a 120x40 texture gives a rate of 3, so the preferred size becomes
        // 180x60.
        if (showPendant == true && !string.IsNullOrEmpty(infoData.pendant))
        {
            Pendant.SetActive(true);
            HttpLoad.inst.LoadGif(
                infoData.pendant,
                Pendant.GetComponent<UIImage>(),
                () =>
                {
                    Pendant.SetActive(true);

                    var uiImage = Pendant.GetComponent<UIImage>();
                    var imgRate =
                        (float)uiImage.sprite.texture.width /
                        uiImage.sprite.texture.height;
                    var layEle = uiImage.transform.GetComponent<LayoutElement>();
                    layEle.preferredWidth = imgRate * 60;
                    layEle.preferredHeight = 60;
                });
        }
        else
        {
            Pendant.SetActive(false);
        }
    }

    /// <summary>
    /// Stopping _scrollCo keeps a running smooth scroll from fighting the user's drag. The start
    /// position is the base for the per-event deltas in OnDrag.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDrag = true;
        if (_scrollCo != null) StopCoroutine(_scrollCo);
        _dragBeginPosition = eventData.position;
    }

    /// <summary>
    /// Resetting the distance means each drag is judged on its own against the -50 threshold.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        _isDrag = false;
        _swipeDistance = 0f;
    }

    /// <summary>
    /// The start position moves forward on every event, so the sum equals the total vertical travel
    /// of this drag. Example: deltas of -20, -25 and -10 add up to -55, which lets ShowBottomTip
    /// fire once 6 entries exist.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        _isDrag = true;
        //0的位置是消息最底部
        var position = eventData.position;
        var swipeVector = position - _dragBeginPosition;
        _dragBeginPosition = position;
        _swipeDistance += swipeVector.y;
        ShowBottomTip();
    }

    /// <summary>
    /// Textures are cached in _texture2dDict under the URL's string hash. The first request for a
    /// URL downloads it; later requests reuse the stored texture. border is given as fractions of
    /// the texture size; both paths convert it to pixels and build a sliced sprite.
    /// </summary>
    public void SetAsyncImage(string url, UIImage image
        , Vector4 border, System.Action callback)
    {
        if (!_texture2dDict.ContainsKey(url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, image, border, callback));
        }
        else
        {
            StartCoroutine(LoadLocalImage(url, image, border, callback));
        }
    }

    /// <summary>
    /// The border fractions become pixels here. Example: 0.45 on every side of a 200x100 texture
    /// gives (90, 45, 90, 45). If the image has a HorizontalLayoutGroup, its padding becomes 40% of
    /// the width on the left and right and half the height on the top and bottom: 80 and 50 for the
    /// same texture.
    /// </summary>
    IEnumerator DownloadImage(string url, UIImage image
        , Vector4 border, System.Action callback)
    {
        var www = new WWW(url);
        yield return www;

        var texture2d = www.texture;
        _texture2dDict[url.GetHashCode()] = texture2d;
        var local_texture2d = _texture2dDict[url.GetHashCode()];
        Vector4 new_border = new Vector4(
            border.x * local_texture2d.width
            , border.y * local_texture2d.height
            , border.z * local_texture2d.width
            , border.w * local_texture2d.height
        );
        // Pivot at the centre, 100 pixels per unit, no extrude, full-rect mesh. The mesh must be
        // full-rect for the slicing border to apply.
        var mysprite = Sprite.Create(
            local_texture2d
            , new Rect(
                0
                , 0
                , local_texture2d.width
                , local_texture2d.height)
            , Vector2.one / 2, 100
            , 0
            , SpriteMeshType.FullRect
            , new_border);
        image.sprite = mysprite;
        var horizontalGroup = image.transform.GetComponent<HorizontalLayoutGroup>();
        if (horizontalGroup != null)
        {
            var padding = new RectOffset(
                (int) (local_texture2d.width * 0.4f)
                , (int) (local_texture2d.width * 0.4f)
                , local_texture2d.height / 2
                , local_texture2d.height / 2
            );
            horizontalGroup.padding = padding;
        }

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Waits one frame before using the cached texture, so the callback always runs after the
    /// caller returns, as it does on the download path. The rest mirrors DownloadImage, except that
    /// the mesh type is Tight.
    /// </summary>
    IEnumerator LoadLocalImage(string url, UIImage image, Vector4 border
        , System.Action callback)
    {
        yield return null;

        var texture2d = _texture2dDict[url.GetHashCode()];
        border = new Vector4(
            border.x * texture2d.width
            , border.y * texture2d.height
            , border.z * texture2d.width
            , border.w * texture2d.height
        );
        var sprite = Sprite.Create(
            texture2d
            , new Rect(0, 0
                , texture2d.width
                , texture2d.height)
            , Vector2.one / 2
            , 100
            , 0
            , SpriteMeshType.Tight
            , border);
        image.sprite = sprite;
        var horizontalGroup = image.transform.GetComponent<HorizontalLayoutGroup>();
        if (horizontalGroup != null)
        {
            var padding = new RectOffset(
                (int) (texture2d.width * 0.4f)
                , (int) (texture2d.width * 0.4f)
                , texture2d.height / 2
                , texture2d.height / 2
            );
            horizontalGroup.padding = padding;
        }
        if (callback != null)
            callback();
    }

    void Update()
    {
        PartialUpdate();
    }

    /// <summary>
    /// One handle is shared by both scroll directions and by OnBeginDrag. Starting either scroll
    /// stops whichever one is running.
    /// </summary>
    Coroutine _scrollCo;

    /// <summary>
    /// The previous scroll is stopped even while dragging, so a drag cancels pending auto-scroll
    /// and nothing new starts until the drag ends.
    /// </summary>
    void ScrollToTop()
    {
        if (_scrollCo != null) StopCoroutine(_scrollCo);
        if (_isDrag) return;
        _scrollCo = StartCoroutine(SmoothScrollToTop(5f));
    }

    /// <summary>
    /// Same rule as ScrollToTop: it stops the current scroll, and starts nothing while _isDrag is
    /// set. PartialUpdate and OnBottomTipClick rely on this.
    /// </summary>
    public void ScrollToBottom()
    {
        if (_scrollCo != null) StopCoroutine(_scrollCo);
        if (_isDrag) return;
        _scrollCo = StartCoroutine(SmoothScroll(5f));
    }

    /// <summary>
    /// Waits one frame so the scroll view can apply a content change made in the same frame. Each
    /// frame it moves y a deltaTime*speed share of the way to 0. At 60 fps and speed 5 that is
    /// about 8% of the remaining distance per frame. It snaps to 0 once y is at most 0.01, then
    /// hides the bottom tip.
    /// </summary>
    IEnumerator SmoothScroll(float scrollSpeed)
    {
        if (_scrollView != null)
        {
            yield return null;
            while (_scrollView.normalizedPosition.y > 0.01f)
            {
                float velocity = Mathf.Lerp(_scrollView.normalizedPosition.y, 0f,
                    Time.deltaTime * scrollSpeed);

                _scrollView.normalizedPosition = new Vector2(
                    _scrollView.normalizedPosition.x,
                    velocity
                );
                yield return null;
            }

            _scrollView.normalizedPosition = new Vector2(
                _scrollView.normalizedPosition.x,
                0f
            );

            HideBottomTip();
        }
    }
    
    /// <summary>
    /// Mirrors SmoothScroll toward 1 and snaps once y reaches 0.99. It doesn't touch the bottom
    /// tip.
    /// </summary>
    IEnumerator SmoothScrollToTop(float scrollSpeed)
    {
        if (_scrollView != null)
        {
            yield return null;
            while (_scrollView.normalizedPosition.y < 0.99f)
            {
                float velocity = Mathf.Lerp(_scrollView.normalizedPosition.y, 1f,
                    Time.deltaTime * scrollSpeed);

                _scrollView.normalizedPosition = new Vector2(
                    _scrollView.normalizedPosition.x,
                    velocity
                );
                yield return null;
            }

            _scrollView.normalizedPosition = new Vector2(
                _scrollView.normalizedPosition.x,
                1f
            );
        }
    }
    static List<string> files = null;

    #region  聊天信息文本处理并连接表情图集
    Material _colorFulMat;
    /// <summary>
    /// Created lazily as a copy of the loaded material, so setting _UseColorMap and the keyword
    /// doesn't change the shared asset. ClearDyncScrollViewData destroys the copy.
    /// </summary>
    Material colorFulMat
    {
        get
        {
            if (_colorFulMat == null)
            {
                _colorFulMat = Object.Instantiate(ResourceManager.instance.LoadMaterial("UIDefaultExtra", "UIDefaultExtra", false));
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
    /// If the text has no font, one is loaded by fontIndex from a ResModuleUtility on a parent.
    /// Colour rule: an empty colour or "#666" gives white; one specific value gives white text plus
    /// the colour-map material; any other value is used as given. With usePrefabColor the name is
    /// set without a colour tag, so the prefab's colour shows.
    /// </summary>
    public void SetNameEffect(UIText text, string color, string nameStr, bool isSpeak, bool usePrefabColor = false)
	{
		if (text.font == null)
		{
			var font = GetComponentInParent<ResModuleUtility>().LoadFont(text.fontIndex);
			text.font = font;
		}

		var finalColor = isSpeak ? _defaultNameColorWhenSay : _defaultNameColor;
		var spread = false;
		
		if (!string.IsNullOrEmpty(color) && color != "#666")
		{
			if (color == "#ffe14c")
			{
				finalColor = "#FFFFFF";
				spread = true;
			}
			else
			{
				finalColor = color;
			}
		}
		else
		{
			finalColor = "#FFFFFF";
		}

		if (usePrefabColor)
		{
			text.SetText(nameStr);
		}
		else
		{
			text.SetText($"<color={finalColor}>{nameStr}</color>");
		}

		// Only the special colour gets the shared colour-map material. Every other call sets the
		// material back to null, so a reused pooled text doesn't keep the effect from an earlier
		// name.
		if (spread)
		{
            text.material = colorFulMat;
        }
        else
        {
            text.material = null;
        }
    }
    #endregion

    /// <summary>
    /// Used after a row's content changes, so its RectTransform size is correct in the same frame.
    /// </summary>
    public void ForceRebuildLayoutImmediate(RectTransform rt)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
    }

    #region  滚动列表控件相关,支持无限列表
    //支持滚动列表 无限列表
    private List<ChatItemData> _chateItemDataList;
    /// <summary>
    /// Rows the scroll view shows, where list index equals scroll index. PartialUpdate removes the
    /// oldest row, one per frame, while the count is above this value. Example: a 101st row is
    /// trimmed back to 100 on the next frame.
    /// </summary>
    private const int MaxMsgShowCount = 100;

    private DyncScrollView _scrollView;

    /// <summary>
    /// Each template is a hidden item of one kind. InnerAddChateItemData fills it and then reads
    /// its rect to size a new row. Each *Finish flag is cleared before the fill and set by the fill
    /// method, sometimes only inside an async callback. The flags are shared, so only one
    /// measurement may run at a time.
    /// </summary>
    private bool _enterTemplateFinish;
    private RectTransform _enterMsgTemplate;
    private bool _txtTemplateFinish;
    private RectTransform _textMsgTemplate;
    private UITextMeshPro _textMsgTemplate_TextMeshPro;
    private bool _redtxtTemplateFinish;
    private RectTransform _redTextMsgTemplate;
    private UIText _redTextMsgTemplate_UIText;
    private bool _giftTemplateFinish;
    private RectTransform _giftMsgTemplate;
    private RectTransform[] _giftMsgTemplate_childs;
    private CustomHorizontalLayoutGroup2 _giftMsgTemplate_group;
    private bool _imgTemplateFinish;
    private RectTransform _imageMsgTemplate;
    private RectTransform _orderSongTemplate;
    private bool _petExchangeGifttxtTemplateFinish;
    private RectTransform _petExchangeGiftTextMsgTemplate;
    private bool _confessionTemplateFinish;
    private RectTransform _confessionMsgTemplate;
    private bool _wheatMsgTemplateFinish;
    private RectTransform _wheatMsgTemplate;

    private void ClearDyncScrollViewData()
    {
        _isInnerAddChateItemData = false;
        _chatItemDataQueue.Clear();
        _chatItemDataQueue = null;
        _chatAddItemDataStructsQueue?.Clear();
        _chatAddItemDataStructsQueue = null;
        if (_addChateItemCoroutine != null)
        {
            StopCoroutine(_addChateItemCoroutine);
        }

        _chateItemDataList.Clear();
        _chateItemDataList = null;
        itemDatas?.Clear();
        if (_colorFulMat != null)
        {
            Object.Destroy(colorFulMat);
            _colorFulMat = null;
        }
    }

    /// <summary>
    /// Each pool is looked up by name with an initial count and prefab name. Up and down wheat rows
    /// share one pool, and both gift kinds share the gift box pool. ItemGetFunc and
    /// ItemRecycleFunc2 must pick the same pool for a kind.
    /// </summary>
    private SimpleGameObjectPool _enterMsgItemPool;
    private SimpleGameObjectPool _textMsgItemPool;
    private SimpleGameObjectPool _imgMsgItemPool;
    private SimpleGameObjectPool _wheatMsgItemPool;
    private SimpleGameObjectPool _giftBoxMsgItemPool;
    private SimpleGameObjectPool _createTeamMsgItemPool;
    private SimpleGameObjectPool _welcomeMsgItemPool;
    private SimpleGameObjectPool _orderSongMsgItemPool;
    private SimpleGameObjectPool _confessionMsgItemPool;
    private SimpleGameObjectPool _maxRedPackagePool;
    private SimpleGameObjectPool _wolfInvateMsgPool;

    private SimpleGameObjectPool _petExchangeGiftPool;//兑换消息池

    /// <summary>
    /// Increases by one for each confession measured, so consecutive confession rows cycle through
    /// the available cards.
    /// </summary>
    private int curCardIndex = 0;

    /// <summary>
    /// Order matters. Pools and templates exist before the scroll view callbacks are set, and the
    /// callbacks are set before UpdateData queries the count. The welcome row is queued last,
    /// through a timer.
    /// </summary>
    private void OnInitDyScrollView()
    {
        _enterMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Enter_Item_Pool", 5,  "ChatEnterMsg");
        _textMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Text_Item_Pool", 5,  "ChatTextMsg");
        _imgMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Image_Item_Pool", 5,  "ChatImageMsg");
        _wheatMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Wheat_Item_Pool", 5,  "ChatWheatMsg");
        _giftBoxMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Gift_Item_Pool", 5,  "ChatGiftBoxMsg");
        _createTeamMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Team_Item_Pool", 5,  "ChatTeamMsg");
        _welcomeMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Welcome_Item_Pool", 2,  "ChatWelcomeMsg");
        _orderSongMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("OrderSong_Item_Pool", 2,  "ChatOrderSongMsg");
        _confessionMsgItemPool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("Confession_Item_Pool", 2,  "ChatConfessionMsg");
        
        _maxRedPackagePool =
            SimpleGameObjectPool.GetSimpleGameObjectPool("_maxRedPackagePool", 2,  "ChatMaxLuckyMoneyMsg");
        _wolfInvateMsgPool = SimpleGameObjectPool.GetSimpleGameObjectPool("_wolfInvateMsgPool", 2,  "ChatWolfInvateMsg");
        
        _petExchangeGiftPool = SimpleGameObjectPool.GetSimpleGameObjectPool("Pet_Exchange_Item_Pool", 10,  "ChatPetExchangeGiftTextMsgOne");//兑换消息池

        // Preallocates for the display cap. The list can still briefly hold one more row until
        // PartialUpdate trims it.
        int ms=MaxMsgShowCount;
        _chateItemDataList = new List<ChatItemData>(ms);

        _scrollView = gameObject.transform.GetComponent<DyncScrollView>();

        //文本类型
        _textMsgTemplate = transform.parent.Find("TextMsgTemplate").rectTransform();
        // The text child at index 2 of the text template is cached. Welcome rows are measured from
        // this child alone.
        _textMsgTemplate_TextMeshPro = _textMsgTemplate.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UITextMeshPro>();
        itemDatas[_textMsgTemplate] = new TextMsgItem().Init(_textMsgTemplate);
        
        //礼物消息
        _giftMsgTemplate = transform.parent.Find("GiftBoxMsgTemplate").rectTransform();
        itemDatas[_giftMsgTemplate] = new GiftToMsgItem().Init(_giftMsgTemplate);
        _giftMsgTemplate_childs = _giftMsgTemplate.GetComponentsInChildren<RectTransform>();
        _giftMsgTemplate_group = _giftMsgTemplate.GetComponentInChildren<CustomHorizontalLayoutGroup2>();
        
        //图片消息
        _imageMsgTemplate = transform.parent.Find("ChatImageMsgTemplate").rectTransform();
        itemDatas[_imageMsgTemplate] = new ImageMsgItem().Init(_imageMsgTemplate);

        //超大红包消息
        _redTextMsgTemplate = transform.parent.Find("ChatMaxLuckyMoneyMsgTemplate").rectTransform();
        // The red-package template gets no wrapper in itemDatas. It is measured through its first
        // child's UIText directly, and IsTemplateItem leaves it out.
        _redTextMsgTemplate_UIText = _redTextMsgTemplate.GetChild(0).GetComponent<UIText>();
        
        //点歌消息
        _orderSongTemplate = transform.parent.Find("ChatOrderSongMsgTemplate").rectTransform();
        itemDatas[_orderSongTemplate] = new OrderSongMsgItem().Init(_orderSongTemplate);
        
        //宠物兑换奖励消息
        _petExchangeGiftTextMsgTemplate = transform.parent.Find("ChatPetExchangeGiftTextMsgOne").rectTransform();
        itemDatas[_petExchangeGiftTextMsgTemplate] = new PetExchangeMsgItem().Init(_petExchangeGiftTextMsgTemplate);
        
        // Enter, confession and wheat templates may be missing under the parent. In that case the
        // prefab is loaded and instantiated so measuring still has a template.
        if (transform.parent.Find("EnterMsgTemplate") != null)
        {
            //进入消息
            _enterMsgTemplate = transform.parent.Find("EnterMsgTemplate").rectTransform();
        }
        else
        {   //模板不存在时从资源加载
            _enterMsgTemplate = TryLoadNoTemplatePrefab("ChatEnterMsg");
        }
        itemDatas[_enterMsgTemplate] = new EnterMsgItem().Init(_enterMsgTemplate);

        if (transform.parent.Find("ConfessionMsgTemplate") != null)
        {
            _confessionMsgTemplate = transform.parent.Find("ConfessionMsgTemplate").rectTransform();
        }
        else
        {
            _confessionMsgTemplate = TryLoadNoTemplatePrefab("ChatConfessionMsg");
        }
        itemDatas[_confessionMsgTemplate] = new ConfessionMsgItem().Init(_confessionMsgTemplate);
        
        if (transform.parent.Find("ChatWheatMsgTemplate") != null)
        {
            _wheatMsgTemplate = transform.parent.Find("ChatWheatMsgTemplate").rectTransform();
        }
        else
        {
            _wheatMsgTemplate = TryLoadNoTemplatePrefab("ChatWheatMsg");
        }
        itemDatas[_wheatMsgTemplate] = new DownOrUpWheatMsgItem().Init(_wheatMsgTemplate);

        
        // The scroll view pulls everything through these callbacks. The count lambda reads the
        // list at call time, so rows added or trimmed later are seen after UpdateData.
        _scrollView.SetUpdateFunc(UpdateItemFunc);
        _scrollView.SetItemSizeFunc(ItemSize);
        _scrollView.SetItemCountFunc(() => { return _chateItemDataList.Count; });
        _scrollView.SetItemGetAndRecycleFunc(ItemGetFunc, ItemRecycleFunc2);
        _scrollView.UpdateData();
        
        //欢迎消息
        TimerManager.Instance.CreateTimer(TimerType.UPDATEATIME, false, 0.033f, () =>
        {
            AddWelcomMsgData(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Desc);
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetChatRoomChat();
        });
    }

    /// <summary>
    /// The instance is parented next to the other templates and placed at anchored position (2000,
    /// 2000), away from the chat area, while it serves as a template.
    /// </summary>
    private RectTransform TryLoadNoTemplatePrefab(string prefabName)
    {
        var prefab = GameObject.Instantiate(ResourceManager.instance.LoadAsset<GameObject>(prefabName, 2, prefabName), transform.parent);
        prefab.transform.rectTransform().anchoredPosition = new Vector2(2000, 2000);
        return prefab.transform.rectTransform();
    }
    
    /// <summary>
    /// isTemplate true makes the image-load callback set _imgTemplateFinish. Index 0 is passed
    /// because UpdateImageMsgItem doesn't use it.
    /// </summary>
    private void UpdateImageMsgTemplate(Selrevio.Proto.ImageMsgResponseData imageMsgResponseData)
    {
        UpdateImageMsgItem(_imageMsgTemplate.transform.rectTransform(), imageMsgResponseData, 0, true);
    }
    
    private void UpdateEnterMsgTemplate(Selrevio.Proto.ChatEnterMsgResponseData textMsgData)
    {
        UpdateEnterMsgItem(_enterMsgTemplate, textMsgData);
    }

    /// <summary>
    /// The finish flag is set synchronously, because only the text decides this template's size.
    /// </summary>
    private void UpdateRedPackageMsgTemplate(Selrevio.Proto.LuckyMoneyMaxData textMsgData)
    {
        var desc = GetRedPacageDesc(textMsgData);
        UpdateUiTextTemplte(_redTextMsgTemplate_UIText, desc);
        _redtxtTemplateFinish = true;
    }

    private void UpdateUiTextTemplte(UIText text, string desc)
    {
        text.SetText(desc);
    }
    /// <summary>
    /// Uses the default font size of 30 and width of 500, the same as the pooled rows filled later
    /// by InnerUpdateItem.
    /// </summary>
    private void UpdateTextMsgTemplate(Selrevio.Proto.TextMsgResponseData textMsgData, int fontSize = 30, int limitWidth = 500)
    {
        UpdateTextMsgItem(_textMsgTemplate.transform.rectTransform(), textMsgData, fontSize, limitWidth, true);
    }

    private void UpdatePetExchangeGiftTextMsgTemplate(PetExchangeGiftResponse textMsgData, int fontSize = 30, int limitWidth = 500)
    {
        UpdatePetExchangeGiftTextMsgItem(_petExchangeGiftTextMsgTemplate.transform.rectTransform(), textMsgData, fontSize, limitWidth, true);
    }

    /// <summary>
    /// Routes to the recipient-gift or opened-box fill with isTemplate true; only these two kinds
    /// are handled.
    /// </summary>
    private void UpdateGiftMsgTemplate(RectTransform rectTrf, ChatItemData data, int multiMsgIndex, int multiMsgIndexMore = 0)
    {
        if (data.msgType == ChatMsgType.GiftToOther)
        {
            UpdateGiftToOtherMsgItem(rectTrf, data.giftToOtherMsgData, multiMsgIndex, true);
        }
        else if (data.msgType == ChatMsgType.GiftToSelf)
        {
            UpdateGiftToSelfMsgItem(rectTrf, data.selfOpenBoxMsgData, multiMsgIndex, true, multiMsgIndexMore);
        }
    }

    /// <summary>
    /// Welcome rows have no template of their own. They are measured by setting their text into the
    /// text template's cached TMP child.
    /// </summary>
    private void SetTextMsgTemplateText(string text, int fontSize, int limitWidth)
    {
        UpdateTextMsgItem(_textMsgTemplate_TextMeshPro, text, fontSize, limitWidth);
    }

    private void UpdateOrderSongTemplate(Selrevio.Proto.OrderSongMsg enterData)
    {
        UpdateOrderSongMsgItem(_orderSongTemplate, enterData);
    }

    /// <summary>
    /// Returns null when the transform has no wrapper or the wrapper is of another type. Most
    /// callers dereference the result at once, so every transform passed in must first be
    /// registered by OnInitDyScrollView or ItemGetFunc.
    /// </summary>
    private T GetChatMsgData<T>(RectTransform trans) where T : ChatMsgData
    {
        itemDatas.TryGetValue(trans, out ChatMsgData chatMsgData);
        if (chatMsgData == null)
            return null;
        if(chatMsgData is T)
            return chatMsgData as T;
        return null;
    }

    /// <summary>
    /// The red-package template isn't listed because it never gets a wrapper.
    /// </summary>
    private bool IsTemplateItem(RectTransform trf)
    {
        return trf == _textMsgTemplate || trf == _giftMsgTemplate || trf == _imageMsgTemplate
            || trf == _orderSongTemplate || trf == _petExchangeGiftTextMsgTemplate
            || trf == _enterMsgTemplate || trf == _confessionMsgTemplate || trf == _wheatMsgTemplate;
    }
    
    /// <summary>
    /// Takes an object from the pool of the row's kind. A wrapper is created only the first time
    /// that object is seen, so a recycled object keeps its wrapper and cached references. A kind
    /// with no case leaves item null and returns null.
    /// </summary>
    public RectTransform ItemGetFunc(int index)
    {
        var itemData = _chateItemDataList[index];
        RectTransform item = null;
        ChatMsgData itemInfo = null;
        switch (itemData.msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                item = _welcomeMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new WelcomMsgItem().Init(item);
                break;
            case ChatMsgType.OrderSong:
                item = _orderSongMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new OrderSongMsgItem().Init(item);
                break;
            case ChatMsgType.Enter:
                item = _enterMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new EnterMsgItem().Init(item);
                break;
            case ChatMsgType.Confession:
                item = _confessionMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new ConfessionMsgItem().Init(item);
                break;
            case ChatMsgType.Text:
                item = _textMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new TextMsgItem().Init(item);
                break;
            case ChatMsgType.MaxRedPackage:
                item = _maxRedPackagePool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new MaxRedPackageMsgItem().Init(item);
                break;
            case ChatMsgType.Image:
                item = _imgMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new ImageMsgItem().Init(item);
                break;
            case ChatMsgType.DownWheat:
                item = _wheatMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new DownOrUpWheatMsgItem().Init(item);
                break;
            case ChatMsgType.UpWheat:
                item = _wheatMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new DownOrUpWheatMsgItem().Init(item);
                break;
            case ChatMsgType.CreateTeam:
                item = _createTeamMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new CreateTeamMsgItem().Init(item);
                break;
            case ChatMsgType.GiftToOther:
                item = _giftBoxMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new GiftToMsgItem().Init(item);
                break;
            case ChatMsgType.GiftToSelf:
                item = _giftBoxMsgItemPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo = new GiftToMsgItem().Init(item);
                break;
            case ChatMsgType.WolfInvate:
                item = _wolfInvateMsgPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo= new WolfInvateMsgItem().Init(item);
                break;
            case ChatMsgType.PetExchangeGift:
                item = _petExchangeGiftPool.GetObjectFromPool().transform.rectTransform();
                if (!itemDatas.ContainsKey(item))
                    itemInfo= new PetExchangeMsgItem().Init(item);
                break;
        }

        // The wrapper is stored only when newly created, keyed by the pooled object's
        // RectTransform.
        if (itemInfo != null && item != null)
            itemDatas[item] = itemInfo;
        
        return item;
    }

    /// <summary>
    /// Finds the pool from the list row at index, so it must be called while that row is still in
    /// the list. In PartialUpdate, RemoveIndex(0) runs before RemoveAt(0). Kinds with no pool are
    /// destroyed.
    /// </summary>
    public void ItemRecycleFunc2(int index, RectTransform itemTrf)
    {
        var item = _chateItemDataList[index];

        switch (item.msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                _welcomeMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.OrderSong:
                _orderSongMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.Enter:
                _enterMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.Confession:
                _confessionMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.Text:
                _textMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.MaxRedPackage:
                _maxRedPackagePool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.Image:
                _imgMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.DownWheat:
                _wheatMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.UpWheat:
                _wheatMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.CreateTeam:
                _createTeamMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.GiftToOther:
                _giftBoxMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.GiftToSelf:
                _giftBoxMsgItemPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.WolfInvate:
                _wolfInvateMsgPool.RecycleGameObject(itemTrf);
                break;
            case ChatMsgType.PetExchangeGift:
                _petExchangeGiftPool.RecycleGameObject(itemTrf);
                break;
            default:
                Object.Destroy(itemTrf.gameObject);
                break;
        }
    }
    
    public void ItemRecycleFunc(int index, RectTransform itemTrf)
    {
        Object.Destroy(itemTrf.gameObject);
    }

    /// <summary>
    /// Runs once per frame from Update in a fixed order: trim, start a measurement, then show one
    /// measured row. A burst of N messages therefore appears over at least N frames. Auto-scroll
    /// happens only when the scroll view reports the new last row as its bottom index.
    /// </summary>
    private void PartialUpdate()
    {
        if (_chateItemDataList.Count > MaxMsgShowCount)
        {
            // Only one row is removed per frame. A list that grew several past 100 shrinks back
            // one row per frame.
            _scrollView.RemoveIndex(0);
            _chateItemDataList.RemoveAt(0);
            _scrollView?.UpdateData();
        }

        HandleAddItemDataStructsQueue();
        
        // The queue is null only after ClearDyncScrollViewData, so this stops work on a destroyed
        // panel.
        if (_chatItemDataQueue == null)
            return;
        
        if (_chatItemDataQueue.Count > 0 && _chatItemDataQueue.TryDequeue(out ChatItemData item))
        {
            OnMessageCome();
            _chateItemDataList.Add(item);
            _scrollView?.UpdateData();
            if (_scrollView.GetBottomIndex() == _chateItemDataList.Count - 1)
                ScrollToBottom();
        }

        // A normalized y below 0 means the view is pulled past the bottom, so the user has reached
        // the newest row and the tip is no longer needed.
        if (_scrollView.normalizedPosition.y < 0f)
        {
            HideBottomTip();
        }
    }
    
    /// <summary>
    /// Handle of the running InnerAddChateItemData, kept so OnDisable and ClearDyncScrollViewData
    /// can stop it.
    /// </summary>
    private Coroutine _addChateItemCoroutine;
    //用队列来解耦计算后结果尺寸，和显示绑定，可强制为UI显示设定序列(在不阻塞服务器消息收取时)
    private Queue<ChatItemData> _chatItemDataQueue = new Queue<ChatItemData>();
    
    /// <summary>
    /// Raw message as it arrives: kind, payload object and the two gift indices. It is kept until a
    /// template is free to measure it.
    /// </summary>
    private struct MsgItemDataStruct
    {
        public ChatMsgType msgType;
        public object data;
        public int multiMsgIndex;
        public int multiMsgIndexMore;
    }

    /// <summary>
    /// Created on first use by AddChateItemData. Set to null by ClearDyncScrollViewData, which
    /// makes HandleAddItemDataStructsQueue do nothing.
    /// </summary>
    private Queue<MsgItemDataStruct> _chatAddItemDataStructsQueue;

    /// <summary>
    /// Every event handler ends here. It only enqueues, so handlers return without touching
    /// templates or layout, and the original order of messages is kept.
    /// </summary>
    void AddChateItemData(ChatMsgType msgType, object data,
        int multiMsgIndex = 0, int multiMsgIndexMore = 0)
    {
        _chatAddItemDataStructsQueue ??= new Queue<MsgItemDataStruct>();
        _chatAddItemDataStructsQueue.Enqueue(
            new MsgItemDataStruct()
            {
                msgType = msgType,
                data = data,
                multiMsgIndex = multiMsgIndex,
                multiMsgIndexMore = multiMsgIndexMore,
            });
    }

    /// <summary>
    /// True while a measurement coroutine runs. The templates and their finish flags are shared, so
    /// two measurements at once would overwrite each other's content.
    /// </summary>
    private bool _isInnerAddChateItemData = false;
    /// <summary>
    /// Upper bound, in frames, on waiting for a template's finish flag. Once it runs out the size
    /// is read anyway. The enter kind doesn't use it.
    /// </summary>
    private const int MaxTemplateResLoadingFrameCount = 120;

    /// <summary>
    /// Starts at most one coroutine per call, and only when none is running.
    /// </summary>
    void HandleAddItemDataStructsQueue()
    {
        if (_chatAddItemDataStructsQueue == null)
            return;
        if (_chatAddItemDataStructsQueue.Count > 0 && !_isInnerAddChateItemData &&
            _chatAddItemDataStructsQueue.TryDequeue(out MsgItemDataStruct item))
        {
            _addChateItemCoroutine =
                StartCoroutine(InnerAddChateItemData(item.msgType, item.data, item.multiMsgIndex, item.multiMsgIndexMore));
        }
    }

    /// <summary>
    /// For each kind this fills the matching template, waits until its finish flag is set or the
    /// budget ends, lets layout settle for a frame or more, then copies the template's size into a
    /// new ChatItemData. Widths and extra height vary by kind. Team and invite rows get fixed sizes
    /// without a template.
    /// </summary>
    IEnumerator InnerAddChateItemData(ChatMsgType msgType, object data,
        int multiMsgIndex = 0, int multiMsgIndexMore = 0)
    {
        _chateItemDataList ??= new List<ChatItemData>();
        _chatItemDataQueue ??= new Queue<ChatItemData>();
        _isInnerAddChateItemData = true;
        // Shared budget for the image, wheat, opened-box and confession cases. Only one case runs
        // per call, so they don't eat into each other.
        int tmpFrameCount = MaxTemplateResLoadingFrameCount;
        switch (msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                ChatItemData welcomingSpeechItem = new ChatItemData();
                welcomingSpeechItem.msgType = msgType;
                welcomingSpeechItem.welcomingSpeechStr = data as string;
                // Font size 26 and width 630 must match UpdateWelcomeMsgItem. One frame lets TMP
                // lay the text out, then 20 is added to its height.
                SetTextMsgTemplateText(welcomingSpeechItem.welcomingSpeechStr, 26, 630);
                yield return Yielders.EndOfFrame;
                welcomingSpeechItem.size = GetTextMsgTemplateTextSize() + new Vector2(0, 20);
                _chatItemDataQueue.Enqueue(welcomingSpeechItem);
                break;
            case ChatMsgType.Enter:
                var tmpEnterMsgItem = new ChatItemData();
                tmpEnterMsgItem.msgType = msgType;
                tmpEnterMsgItem.enterData = data as Selrevio.Proto.ChatEnterMsgResponseData;
                // This wait has no frame limit. It ends only when the async UpdateEnterMsgItem
                // reaches its last line.
                _enterTemplateFinish = false;
                UpdateEnterMsgTemplate(tmpEnterMsgItem.enterData);
                while (!_enterTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                tmpEnterMsgItem.size = GetEnterMsgTemplateSize() + new Vector2(0, 20);
                if (tmpEnterMsgItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpEnterMsgItem);
                }
                break;
            case ChatMsgType.MaxRedPackage:
                var tmpMaxRedPackagetextMsgItem = new ChatItemData();
                tmpMaxRedPackagetextMsgItem.msgType = msgType;
                tmpMaxRedPackagetextMsgItem.maxRedPackageData = data as Selrevio.Proto.LuckyMoneyMaxData;
                _redtxtTemplateFinish = false;
                UpdateRedPackageMsgTemplate( tmpMaxRedPackagetextMsgItem.maxRedPackageData);
                var tmpRedFrameCount = MaxTemplateResLoadingFrameCount;
                // The flag is already set synchronously, so the loop exits at once. The extra
                // frame lets layout run before the height is read. Width is fixed at 700 and 20 is
                // added to the height.
                while (tmpRedFrameCount-- > 0 && !_redtxtTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                yield return Yielders.EndOfFrame;
                tmpMaxRedPackagetextMsgItem.size =
                    new Vector2(700, _redTextMsgTemplate.rect.size.y + 20);
                if (tmpMaxRedPackagetextMsgItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpMaxRedPackagetextMsgItem);
                }
                break;
            case ChatMsgType.Text:
                var tmpTextMsgItem = new ChatItemData();
                tmpTextMsgItem.msgType = msgType;
                tmpTextMsgItem.textMsgData = data as Selrevio.Proto.TextMsgResponseData;
                // The flag is set synchronously with the default bubble, or in the image callback
                // with a custom bubble. If neither happens, the size is read after 120 frames.
                _txtTemplateFinish = false;
                UpdateTextMsgTemplate(tmpTextMsgItem.textMsgData);
                var tmpTextFrameCount = MaxTemplateResLoadingFrameCount;
                while (tmpTextFrameCount-- > 0 && !_txtTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                yield return Yielders.EndOfFrame;
                tmpTextMsgItem.size = _textMsgTemplate.rect.size;
                if (tmpTextMsgItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpTextMsgItem);
                }
                break;

            case ChatMsgType.Image:
                var tmpImageMsgItem = new ChatItemData();
                tmpImageMsgItem.msgType = msgType;
                tmpImageMsgItem.imageMsgResponseData = data as Selrevio.Proto.ImageMsgResponseData;
                _imgTemplateFinish = false;
                UpdateImageMsgTemplate(tmpImageMsgItem.imageMsgResponseData);
                // The flag is set only in the image-load callback. With an empty image URL no load
                // starts, so the loop runs the full budget.
                while (tmpFrameCount-- > 0 && !_imgTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                yield return Yielders.EndOfFrame;
                tmpImageMsgItem.size = _imageMsgTemplate.rect.size;
                if (tmpImageMsgItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpImageMsgItem);
                }
                break;
            case ChatMsgType.DownWheat:
                var tmpDownWheatItem = new ChatItemData();
                tmpDownWheatItem.msgType = msgType;
                tmpDownWheatItem.downWheatMsgResponseData = data as Selrevio.Proto.DownWheatMsgResponseData;
                _wheatMsgTemplateFinish = false;
                // The wheat fill sets the flag synchronously. Unlike most cases, the size is read
                // without an extra frame.
                UpdateDownWheatMsgTemplate(tmpDownWheatItem.downWheatMsgResponseData);
                while (tmpFrameCount-- > 0 && !_wheatMsgTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                tmpDownWheatItem.size = _wheatMsgTemplate.rect.size;
                if (tmpDownWheatItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpDownWheatItem);
                }
                break;
            case ChatMsgType.UpWheat:
                var tmpUpWheatItem = new ChatItemData();
                tmpUpWheatItem.msgType = msgType;
                tmpUpWheatItem.upWheatMsgResponseData = data as Selrevio.Proto.UpWheatMsgResponseData;
                _wheatMsgTemplateFinish = false;
                UpdateUpWheatMsgTemplate(tmpUpWheatItem.upWheatMsgResponseData);
                while (tmpFrameCount-- > 0 && !_wheatMsgTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                tmpUpWheatItem.size = _wheatMsgTemplate.rect.size;
                if (tmpUpWheatItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpUpWheatItem);
                }
                break;
            case ChatMsgType.CreateTeam:
                var tmpCreateTeamItem = new ChatItemData();
                tmpCreateTeamItem.msgType = msgType;
                tmpCreateTeamItem.createTeamData = data as Selrevio.Proto.ChatCreateTeamMsgData;
                // Team rows need no measuring. The fixed 535x228 has to match the team prefab.
                tmpCreateTeamItem.size = new Vector2(535, 228);
                if (tmpCreateTeamItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpCreateTeamItem);
                }
                break;
            case ChatMsgType.WolfInvate:
                var tmpWolfInvateItem = new ChatItemData();
                tmpWolfInvateItem.msgType = msgType;
                tmpWolfInvateItem.wolfInvateData = data as Selrevio.Proto.WolfInvateDataResponse;
                // Same as team rows: invite rows use a fixed 535x470 with no template.
                tmpWolfInvateItem.size = new Vector2(535, 470);
                if (tmpWolfInvateItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpWolfInvateItem);
                }

                break;
            case ChatMsgType.GiftToOther:
                // The flag is set when the recipient's user lookup calls back. After that, the
                // root and every child RectTransform are rebuilt, and the custom layout group is
                // enabled a frame later before the size is read.
                _giftTemplateFinish = false;
                var giftToOtherItem = new ChatItemData();
                giftToOtherItem.msgType = msgType;
                giftToOtherItem.giftToOtherMsgData = data as Selrevio.Proto.ShowGiftResponse;
                giftToOtherItem.multiMsgIndex = multiMsgIndex;
                UpdateGiftMsgTemplate(_giftMsgTemplate, giftToOtherItem, multiMsgIndex, multiMsgIndexMore);
                int tmpGiftOtherFrameCount = MaxTemplateResLoadingFrameCount;
                while (tmpGiftOtherFrameCount-- > 0 && !_giftTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                yield return Yielders.EndOfFrame;
                LayoutRebuilder.ForceRebuildLayoutImmediate(_giftMsgTemplate);
                if (_giftMsgTemplate_childs != null && _giftMsgTemplate_childs.Length > 0)
                {
                    for (int j = 0; j < _giftMsgTemplate_childs.Length; j++)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(_giftMsgTemplate_childs[j]);
                    }
                }
                yield return Yielders.EndOfFrame;
                if (_giftMsgTemplate_group != null)
                {
                    // The group is enabled only after the forced rebuilds, and its result is given
                    // one more frame before measuring.
                    _giftMsgTemplate_group.enabled = true;
                }

                yield return Yielders.EndOfFrame;
                giftToOtherItem.size = _giftMsgTemplate.rect.size;
                if (giftToOtherItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(giftToOtherItem);
                }
                break;
            case ChatMsgType.GiftToSelf:
                _giftTemplateFinish = false;
                var giftToSelfItem = new ChatItemData();
                giftToSelfItem.msgType = msgType;
                giftToSelfItem.selfOpenBoxMsgData = data as Selrevio.Proto.SelfOpenBoxMsgData;
                giftToSelfItem.multiMsgIndex = multiMsgIndex;
                giftToSelfItem.multiMsgIndexMore = multiMsgIndexMore;
                UpdateGiftMsgTemplate(_giftMsgTemplate, giftToSelfItem, multiMsgIndex, multiMsgIndexMore);
                // The flag is set only when the box count is above 0 and the gift has users. For
                // self 0 that happens in the lookup callback; for self 1 it happens synchronously.
                // Otherwise the loop runs the full budget.
                while(tmpFrameCount-- > 0 && !_giftTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                yield return Yielders.EndOfFrame;
                LayoutRebuilder.ForceRebuildLayoutImmediate(_giftMsgTemplate);
                if (_giftMsgTemplate_childs != null && _giftMsgTemplate_childs.Length > 0)
                {
                    for (int j = 0; j < _giftMsgTemplate_childs.Length; j++)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(_giftMsgTemplate_childs[j]);
                    }
                }
                yield return Yielders.EndOfFrame;
                // Reads the layout group from the template's wrapper, unlike the recipient case,
                // which uses the group cached in OnInitDyScrollView.
                var tmpLayoutGroup2 = GetChatMsgData<GiftToMsgItem>(_giftMsgTemplate)?.layoutGroup2;
                if (tmpLayoutGroup2 != null)
                {
                    tmpLayoutGroup2.enabled = true;
                }

                yield return Yielders.EndOfFrame;
                giftToSelfItem.size = _giftMsgTemplate.rect.size;
                if (giftToSelfItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(giftToSelfItem);
                }
                break;
            case ChatMsgType.OrderSong:
                var tmpOrderItem = new ChatItemData();
                tmpOrderItem.msgType = msgType;
                tmpOrderItem.orderSongMsgData = data as Selrevio.Proto.OrderSongMsg;
                // The fill is synchronous and has no finish flag; one frame of layout is allowed
                // before the height is read. Width is fixed at 700.
                UpdateOrderSongTemplate(tmpOrderItem.orderSongMsgData);
                yield return Yielders.EndOfFrame;
                tmpOrderItem.size = new Vector2(700, _orderSongTemplate.rect.height);
                if (tmpOrderItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpOrderItem);
                }
                break;
            case ChatMsgType.Confession:
                var tmpItem = new ChatItemData();
                tmpItem.msgType = msgType;
                tmpItem.confessionData = data as Selrevio.ConfessionData;
                // The card is chosen when the row is measured, not when it is shown, so a reused
                // pooled item shows the same card as its measurement.
                tmpItem.cardIndex = curCardIndex;
                curCardIndex++;
                _confessionTemplateFinish = false;
                UpdateConfessionTemplate(tmpItem);
                // The flag is set at the start of the user lookup callback, even when no user is
                // found.
                while (tmpFrameCount-- > 0 && !_confessionTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                // Width is fixed at 700, and 20 is added to the template height.
                tmpItem.size = new Vector2(700, _confessionMsgTemplate.rect.height + 20);
                if (tmpItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpItem);
                }
                break;
            case ChatMsgType.PetExchangeGift:
                var tmpPetExchangeGiftMsgItem = new ChatItemData();
                tmpPetExchangeGiftMsgItem.msgType = msgType;
                tmpPetExchangeGiftMsgItem.petExchangeGiftResponse = data as PetExchangeGiftResponse;
                _petExchangeGifttxtTemplateFinish = false;
                UpdatePetExchangeGiftTextMsgTemplate(tmpPetExchangeGiftMsgItem.petExchangeGiftResponse);
                var tmpPetExchangeTextFrameCount = MaxTemplateResLoadingFrameCount;
                while (tmpPetExchangeTextFrameCount-- > 0 && !_petExchangeGifttxtTemplateFinish)
                {
                    yield return Yielders.EndOfFrame;
                }
                // UpdatePetExchangeGiftTextMsgItem sets the flag synchronously, so the loop exits
                // at once.
                yield return Yielders.EndOfFrame;
                // The root and each group listed in the wrapper's layoutRects are rebuilt before the size
                // is read, one frame later.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_petExchangeGiftTextMsgTemplate);
                var tmpPetExchangeLayoutGroup1 = GetChatMsgData<PetExchangeMsgItem>(_petExchangeGiftTextMsgTemplate)?.layoutRects;
                if (tmpPetExchangeLayoutGroup1 != null && tmpPetExchangeLayoutGroup1.Length>0)
                {
                    for (int j = 0; j < tmpPetExchangeLayoutGroup1.Length; j++)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(tmpPetExchangeLayoutGroup1[j]);
                    }
                }

                yield return Yielders.EndOfFrame;
                tmpPetExchangeGiftMsgItem.size = _petExchangeGiftTextMsgTemplate.rect.size;
                Debugger.Log("PetExchangeGift:"+ tmpPetExchangeGiftMsgItem.size);
                if (tmpPetExchangeGiftMsgItem.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpPetExchangeGiftMsgItem);
                }
                break;
            // Only Count reaches this case. The item it builds is typed Count and fails the check
            // below, so such a payload adds no row.
            default:
                var tmpChatItemData = new ChatItemData();
                tmpChatItemData.msgType = ChatMsgType.Count;
                tmpChatItemData.size = new Vector2(700, 100);
                if (tmpChatItemData.msgType != ChatMsgType.Count)
                {
                    _chatItemDataQueue.Enqueue(tmpChatItemData);
                }
                break;
        }

        // Releases the templates for the next queued message.
        _isInnerAddChateItemData = false;
    }

    /// <summary>
    /// Resets scale to one, then fills the pooled item from the row at index.
    /// </summary>
    private void UpdateItemFunc(int index, RectTransform rectTransform)
    {
        rectTransform.localScale = Vector3.one;
        InnerUpdateItem(rectTransform, index);
    }

    void InnerUpdateItem(RectTransform rectTransform, int index)
    {
        var item = _chateItemDataList[index];
        // Writes the row's height after a "__H__" marker in the GameObject name, for example
        // "X__H__148". Keeping only the part before the first marker stops suffixes from piling up
        // on reused objects.
        var nameSplits = rectTransform.gameObject.name.Split("__H__");
        rectTransform.gameObject.name = $"{nameSplits[0]}__H__{(int) item.size.y}";
        // Each case calls the same fill used for the template, this time without isTemplate, so
        // the shown row matches the measured one. Image loads and long-press data are set only on
        // this path.
        switch (item.msgType)
        {
            case ChatMsgType.WelcomingSpeech:
                UpdateWelcomeMsgItem(rectTransform, item.welcomingSpeechStr, 26, 630);
                break;
            case ChatMsgType.Enter:
                UpdateEnterMsgItem(rectTransform, item.enterData);
                break;
            case ChatMsgType.OrderSong:
                UpdateOrderSongMsgItem(rectTransform, item.orderSongMsgData);
                break;
            case ChatMsgType.Confession:
                UpdateConfessionMsgItem(rectTransform, item);
                break;
            case ChatMsgType.MaxRedPackage:
                UpdateMaxRedPackageMsgItem( rectTransform, item.maxRedPackageData);
                break;
            case ChatMsgType.Text:
                UpdateTextMsgItem(rectTransform, item.textMsgData);
                break;
            case ChatMsgType.PetExchangeGift:
                UpdatePetExchangeGiftTextMsgItem(rectTransform, item.petExchangeGiftResponse);
                break;
            case ChatMsgType.Image:
                UpdateImageMsgItem(rectTransform, item.imageMsgResponseData, index);
                break;
            case ChatMsgType.DownWheat:
                UpdateDownWheatMsgItem(rectTransform, item.downWheatMsgResponseData);
                break;
            case ChatMsgType.UpWheat:
                UpdateUpWheatMsgItem(rectTransform, item.upWheatMsgResponseData);
                break;
            case ChatMsgType.CreateTeam:
                UpdateCreateTeamMsgItem(rectTransform, item.createTeamData);
                break;
            case ChatMsgType.WolfInvate:
                UpdateWolfInvateMsgItem(rectTransform, item.wolfInvateData);
                break;
            case ChatMsgType.GiftToOther:
                UpdateGiftToOtherMsgItem(rectTransform, item.giftToOtherMsgData, item.multiMsgIndex);
                break;
            case ChatMsgType.GiftToSelf:
                UpdateGiftToSelfMsgItem(rectTransform, item.selfOpenBoxMsgData, item.multiMsgIndex, false, item.multiMsgIndexMore);
                break;
        }
    }
    #endregion

    void CalTextSize(string text, Font font, int fontSize, FontStyle style)
    {
        var emojiKeys = Regex.Matches(text, @"\[[^\[\]]{1,4}\]");
        var emojiMapping = EmojiHelper.TextToNameMapping;
        var tmpText = text;
        var emojiCount = 0;
        foreach (Match e in emojiKeys)
        {
            if(emojiMapping.TryGetValue(e.Groups[1].Value, out string emojiName))
            {
                tmpText = tmpText.Replace(e.Groups[1].Value, "");
                emojiCount++;
            }
        }
        font.RequestCharactersInTexture(text, fontSize, FontStyle.Normal);
        float totalWidth = 0;
        float maxY = 0;
        CharacterInfo charInfo;
        for (int i = 0; i < text.Length; i++)
        {
            font.GetCharacterInfo(text[i], out charInfo, fontSize);
            totalWidth += charInfo.advance;
            maxY = Mathf.Max(maxY, charInfo.maxY);
        }
        totalWidth += 32 * emojiCount;
    }

    /// <summary>
    /// The scroll view gets row heights only from the measured sizes, never from the pooled item.
    /// </summary>
    private Vector2 ItemSize(int index)
    {
        return _chateItemDataList[index].size;
    }
    
    #region  文本聊天信息
    
    /// <summary>
    /// The payload is expected to be a string; any other object becomes null through the cast
    /// during measuring.
    /// </summary>
    void AddWelcomMsgData(object b = null)
    {
        AddChateItemData(ChatMsgType.WelcomingSpeech, b);
    }

    /// <summary>
    /// Narrows the width by 230 in room type 40, as the measuring path does, so the shown row wraps
    /// at the same width it was measured at.
    /// </summary>
    private void UpdateWelcomeMsgItem(RectTransform rtrf, string str, int fontsize, int limitWidth)
    {
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 230;
        Debugger.Log("USE WELCOM");
        var item = GetChatMsgData<WelcomMsgItem>(rtrf);
        
        item.msgText.fontSize = fontsize;
        item.msgText.controlWidth = limitWidth;
        item.msgText.SetText(str);
    }

    /// <summary>
    /// 进入消息请求数据
    /// </summary>
    void AddChatEnterMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.Enter, b);
    }
    
    /// <summary>
    /// 超大红包
    /// </summary>
    void AddChatMaxPackageMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.MaxRedPackage, b);
    }


    //宠物兑换活动奖励消息
    void AddPetExchangeMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.PetExchangeGift, b);
    }
    
    /// <summary>
    /// The nickname is replaced by a fixed word when the claimer is the local user. The claimer's
    /// colour is used unless it is empty or "#666"; the sender's colour is always the default. best
    /// equal to 1 adds the amount and unit to the sentence.
    /// </summary>
    private string GetRedPacageDesc(Selrevio.Proto.LuckyMoneyMaxData enterData)
    {
        string str = "";
        string nickname = enterData.nickname;
        if (enterData.userinfo.uid == Selrevio.Const.Store.userData.uid)
        {
            nickname = "你";
        }

        string from = enterData.from;
        string nicknameColor = "#8382FF";
        string fromColor = "#8382FF";
        if (!string.IsNullOrEmpty(enterData.userinfo.color) && enterData.userinfo.color != "#666")
        {
            nicknameColor = enterData.userinfo.color;
        }

        if (enterData.best == 1)
        {
            str = string.Format("<color={0}>{1}</color>领取了<color={2}>{3}</color>的红包{4}{5},成为人气王",
                nicknameColor, nickname, fromColor, from, enterData.diamond, enterData.unit);
        }
        else
        {
            str = $"<color={nicknameColor}>{nickname}</color>领取了<color={fromColor}>{from}</color>的红包";
        }

        return str;
    }
    
    /// <summary>
    /// Rebuilds the row's layout right away, so the pooled item's size is correct in the frame it
    /// is filled.
    /// </summary>
    private void UpdateMaxRedPackageMsgItem(RectTransform rtrf, Selrevio.Proto.LuckyMoneyMaxData enterData, bool isTemplate = false)
    {
        var item = GetChatMsgData<MaxRedPackageMsgItem>(rtrf);

        var str = GetRedPacageDesc(enterData);

        item.text.SetText(str);
        ForceRebuildLayoutImmediate(rtrf);
    }

    /// <summary>
    /// async void so that the two short awaits can separate the name update, the custom layout pass
    /// and the finish flag. Measuring polls _enterTemplateFinish and reads the template size only
    /// after the layout pass has run. Room type 40 uses a width limit of 440 instead of 600.
    /// </summary>
    private async void UpdateEnterMsgItem(RectTransform rtrf, Selrevio.Proto.ChatEnterMsgResponseData enterData)
    {
        var item = GetChatMsgData<EnterMsgItem>(rtrf);

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            item.layoutGroup2.maxWidth = 440;
        }
        else
            item.layoutGroup2.maxWidth = 600;

        if (item.msgBoxBtn != null)
            item.msgBoxBtn.value = enterData.uid;

        if (!string.IsNullOrEmpty(enterData.vipicon))
        {
            HttpLoad.inst.LoadGif(
                enterData.vipicon,
                item.vipLevel.GetComponent<UIImage>(), null);
        }

        var finalColor = _defaultNameColor;
        // Appends a marker to the name for the local user's own enter message.
        var nickRoot = Utils.GetPureName(enterData.nickname);
        if (!string.IsNullOrEmpty(enterData.color) &&
            enterData.color != "#666")
        {
            finalColor = enterData.color;
        }

        if (enterData.uid == Selrevio.Const.Store.userData.uid)
        {
            nickRoot += "(我)";
        }
        // finalColor always holds a value here that isn't "#666". Example: with an empty user
        // colour it is "#5768FF", and SetNameEffect shows the name in that colour.
        SetNameEffect(item.nameText, finalColor, nickRoot, false);
        
        await Task.Delay(1);
        item.layoutGroup2?.CustomCalLayoutHorizontalAndLayoutVertical();
        
        await Task.Delay(1);
        _enterTemplateFinish = true;
    }

    private Vector2 GetEnterMsgTemplateSize()
    {
        return _enterMsgTemplate.rect.size;
    }
    
    void AddChatTextMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.Text, b);
    }

    /// <summary>
    /// Room type 40 narrows the width by 180, so 500 becomes 320. Long-press data and the click uid
    /// are set only on shown rows. The template flag is set after the bubble image is applied, or
    /// at once for the default bubble.
    /// </summary>
    private void UpdateTextMsgItem(RectTransform rtrf, Selrevio.Proto.TextMsgResponseData data, int fontSize = 30, int limitWidth = 500, bool isTemplate = false)
    {
        var item = GetChatMsgData<TextMsgItem>(rtrf);

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 180;
        if (!isTemplate && item.msgBoxBtn != null)
        {
            item.msgBoxBtn.btnParam = new MsgTextLongPressHandlerData()
            {
                Uid = data.userinfo.uid,
                NickName = data.userinfo.nickname,
                Msg = data.message
            };
            item.msgBoxBtn.IsUILongPress = true;
            item.msgBoxBtn.value = data.userinfo.uid;
        }

        item.msgUITmp.controlWidth = limitWidth;
        item.msgUITmp.fontSize = fontSize;
        SetMsgUserinfo(item.userInfoUIItem, data.userinfo, true, true);

        // The bubble settings come from JSON. An empty bg keeps the previous sprite, and for a
        // template the flag is left unset, so measuring waits the full budget. A parse error is
        // logged and the text is still set below.
        if (data.userinfo.bubble == 1 && data.userinfo.bubble_app != null)
        {
            try
            {
                var app =Newtonsoft.Json.JsonConvert. DeserializeObject<BubbleApp>(data.userinfo.bubble_app.ToString());
                
                if (!string.IsNullOrEmpty(app.bg))
                {
                    var bg = HttpMgr.ReplacePath(app.bg);
                    // The border is 45% of the image on each side, which DownloadImage or
                    // LoadLocalImage turns into pixels together with padding.
                    this.SetAsyncImage(bg,
                        item.msgBg,
                        new Vector4(0.45f, 0.45f, 0.45f,
                            0.45f),
                        () =>
                        {
                            if(isTemplate)
                                _txtTemplateFinish = true;
                        });
                }

                if (app != null &&
                    ColorUtility.TryParseHtmlString(app.text_color,
                        out Color color))
                {
                    item.msgUITmp.color = color;
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("devlog:"+e.ToString());
            }
        }
        else
        {
            // The default bubble resets the sprite, the colour and a 30-pixel padding on every
            // side. This undoes what an earlier custom bubble did to the same pooled item.
            item.msgBg.SetSprite("chat_default_bg");
            item.msgUITmp.color = Color.white;
            if (item.horizontalLayoutGroup != null)
            {
                var padding = new RectOffset(
                    30
                    , 30
                    , 30
                    , 30
                );
                item.horizontalLayoutGroup.padding = padding;
            }
            if(isTemplate)
                _txtTemplateFinish = true;
        }

        // Emoji codes in the message are converted to TMP sprite markup before display.
        item.msgUITmp.SetText(EmojiHelper.ReplaceEmojiToTMPText(data.message));
    }

    /// <summary>
    /// Room type 40 narrows the width by 180. When gift parses as an integer, the sentence adds a
    /// label before the number: a gift of "50" with giftNum 2 reads that label followed by "50×2".
    /// The layout is rebuilt and the line layout enabled before the flag is set.
    /// </summary>
    private void UpdatePetExchangeGiftTextMsgItem(RectTransform rtrf, PetExchangeGiftResponse data, int fontSize = 30, int limitWidth = 500, bool isTemplate = false)
    {
        var item = GetChatMsgData<PetExchangeMsgItem>(rtrf);

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 180;
        if (!isTemplate && item.msgBoxBtn != null)
            item.msgBoxBtn.value = data.userInfo.uid;

        item.msgUITmp.controlWidth = limitWidth;
        item.msgUITmp.fontSize = fontSize;
        SetMsgUserinfo(item.userInfoUIItem, data.userInfo, true, true);
        var content = $"领取 <color=#8382ff>{data.taskName}</color> 获得<color=#8382ff>{data.gift}×{data.giftNum}</color>";
        
        if (int.TryParse(data.gift, out var _))
        {
           content = $"领取 <color=#8382ff>{data.taskName}</color> 获得<color=#8382ff>贡献值{data.gift}×{data.giftNum}</color>";
        }
        item.msgUITmp.SetText(content);
        ForceRebuildLayoutImmediate(rtrf);
        if (item.layoutRects != null && item.layoutRects.Length > 0)
        {
            for (int i = 0; i < item.layoutRects.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item.layoutRects[i]);
            }
        }

        if (item.lineLayout != null)
        {
            item.lineLayout.enabled = true;
        }
        
        _petExchangeGifttxtTemplateFinish = true;
    }

    /// <summary>
    /// Reaches the text through the UIItem's related object at index 2, the same index the text
    /// template uses.
    /// </summary>
    private void UpdateTextMsgItem(RectTransform rtrf, string textStr, int fontSize = 30, int limitWidth = 500)
    {
        var item = rtrf.GetComponent<UIItem>();
        var textMeshPro = item.relatedGameObject[2].GetComponent<UITextMeshPro>();
        UpdateTextMsgItem(textMeshPro, textStr, fontSize, limitWidth);
    }

    /// <summary>
    /// Shared by welcome measuring; it sets the size, the width and the text with emoji markup.
    /// </summary>
    private void UpdateTextMsgItem(UITextMeshPro textMeshPro, string textStr, int fontSize = 30, int limitWidth = 500)
    {
        // The width is narrowed after the caller passes it in: the welcome template's 630 becomes
        // 400 in room type 40.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
            limitWidth -= 230;
        textMeshPro.fontSize = fontSize;
        textMeshPro.controlWidth = limitWidth;
        textMeshPro.SetText(EmojiHelper.ReplaceEmojiToTMPText(textStr));
    }

    /// <summary>
    /// Measures only the text child, not the whole row. The welcome case adds 20 to the height
    /// itself.
    /// </summary>
    private Vector2 GetTextMsgTemplateTextSize()
    {
        var uiItem = _textMsgTemplate.gameObject.GetComponent<UIItem>();
        var tmpText = uiItem.relatedGameObject[2].GetComponent<UITextMeshPro>();
        return tmpText.rectTransform().rect.size;
    }

    #endregion

    #region  图片信息

    void AddChatImageMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.Image, b);
    }

    /// <summary>
    /// Starts each fill at 240x240. When the image loads, the height becomes 240 divided by the
    /// absolute ratio, capped at 360, and an empty or 0 ratio counts as 1. Example: ratio 2 gives a
    /// height of 120; ratio 0.5 would give 480, capped to 360. Templates set _imgTemplateFinish in
    /// the same callback.
    /// </summary>
    private void UpdateImageMsgItem(RectTransform rtrf, Selrevio.Proto.ImageMsgResponseData imageMsgResponseData, int index, bool isTemplate = false)
    {
        ImageMsgItem msgItem = GetChatMsgData<ImageMsgItem>(rtrf);
        if(msgItem.msgBoxBtn != null)
            msgItem.msgBoxBtn.value =imageMsgResponseData.userinfo.uid;
        SetMsgUserinfo(msgItem.userInfoUIItem, imageMsgResponseData.userinfo, true, true);

        msgItem.imgBtn.url = imageMsgResponseData.image;
        msgItem.imgBtn.btnParam = new MsgImageLongPressHandlerData
        {
            Uid = imageMsgResponseData.userinfo.uid,
            NickName = imageMsgResponseData.userinfo.nickname,
            Url = imageMsgResponseData.image
        };
        msgItem.imgBtn.IsUILongPress = true;

        msgItem.layoutElement.preferredWidth = 240;
        msgItem.layoutElement.preferredHeight = 240;

        float maxHeight = 360.0f;
        if (!string.IsNullOrEmpty(imageMsgResponseData.image))
        {
            HttpLoad.inst.LoadGif(
                imageMsgResponseData.image,
                msgItem.msgUIImage,
                () =>
                {
                    var ratio = Convert.ToSingle(string.IsNullOrEmpty(imageMsgResponseData.ratio) ? "1" : imageMsgResponseData.ratio);
                    if (ratio == 0)
                    {
                        ratio = 1;
                    }

                    ratio = Mathf.Abs(ratio);
                    float height = 240 / ratio;
                    height = Mathf.Min(maxHeight, height);
                    msgItem.layoutElement.preferredHeight = height;

                    // scale is the shown width over height, for example 240/120 = 2. The texture
                    // is cropped when its own aspect differs from this by more than 0.01.
                    float scale = 240 / height;
                    float imgRate = (float) msgItem.msgUIImage.sprite.texture.width / msgItem.msgUIImage.sprite.texture.height;
                    // Only materials with an _AspectRatio property get the values, so plain image
                    // materials are left as they are.
                    if (msgItem.msgUIImage.material != null && scale != 1 && msgItem.msgUIImage.material.HasProperty("_AspectRatio"))
                    {
                        // 可以在此处处理特效相关的材质
                        msgItem.SetMatValue(scale, 14.4f / height);
                    }

                    if (Mathf.Abs(scale - imgRate) > 0.01f)
                    {
                        CalculateCropRectangle(msgItem.msgUIImage.sprite.texture.width, msgItem.msgUIImage.sprite.texture.height, scale,
                            out var x, out var y, out var cropWidth, out var cropHeight);
                        Sprite sprite = Sprite.Create(msgItem.msgUIImage.sprite.texture,
                                new Rect(x, y, cropWidth, cropHeight), new Vector2(0.5f, 0.5f));
                        msgItem.msgUIImage.sprite = sprite;
                    }
                    
                    if(isTemplate)
                        _imgTemplateFinish = true;
                },
                false);
        }

    }

    /// <summary>
    /// Centred crop to the aspect ratio (width over height). Example: a 1000x500 texture with ratio
    /// 1 is too wide, so the crop keeps a height of 500 and a width of 500, at x 250 and y 0.
    /// </summary>
    private void CalculateCropRectangle(float originalWidth, float originalHeight,float ratio
    ,out float x, out float y, out float cropWidth,out float cropHeight)
    {
        // 计算裁剪后的尺寸
        if (originalWidth / originalHeight > ratio)
        {
            // 原始图像相对于期望比例来说太宽，需要在宽度上进行裁剪
            cropHeight = originalHeight;
            cropWidth = cropHeight * ratio;
        }
        else
        {
            // 原始图像相对于期望比例来说太高，需要在高度上进行裁剪
            cropWidth = originalWidth;
            cropHeight = cropWidth / ratio;
        }

        // 计算裁剪框架的位置
        x = (originalWidth - cropWidth) / 2;
        y = (originalHeight - cropHeight) / 2;
    }

    #endregion


    #region  玩家上麦
    private void AddUpChatWheatMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.UpWheat, b);
    }

    /// <summary>
    /// The up template is filled through the same method as pooled up rows.
    /// </summary>
    private void UpdateUpWheatMsgTemplate(Selrevio.Proto.UpWheatMsgResponseData data)
    {
        UpdateUpWheatMsgItem(_wheatMsgTemplate.transform.rectTransform(), data);
    }

    /// <summary>
    /// Room type 40 fixes the row at 430x60. Status 0 shows the up marker and status 1 the down
    /// marker; any other status hides both. The wheat template flag is set synchronously at the
    /// end.
    /// </summary>
    private void UpdateUpWheatMsgItem(RectTransform rtrf, Selrevio.Proto.UpWheatMsgResponseData data)
    {
        var item = GetChatMsgData<DownOrUpWheatMsgItem>(rtrf);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            rtrf.sizeDelta = new Vector2(430, 60);
        }
        rtrf.gameObject.SetActive(true);
        if (item.msgBoxBtn != null)
            item.msgBoxBtn.value = data.userinfo.uid;
        SetMsgUserinfo(item.userInfoUIItem, data.userinfo, true, true);

        Utils.SafeActive(item.up, data.status == 0);
        Utils.SafeActive(item.down, data.status == 1);
        item.layout.AdjustLayout();
        

        LayoutRebuilder.ForceRebuildLayoutImmediate(rtrf);
        _wheatMsgTemplateFinish = true;
    }

    #endregion

    #region  玩家下麦

    private void AddDownChatWheatMsg(object b = null)
    {
        AddChateItemData(ChatMsgType.DownWheat, b);
    }

    /// <summary>
    /// The down template shares the wheat template with up messages.
    /// </summary>
    private void UpdateDownWheatMsgTemplate(Selrevio.Proto.DownWheatMsgResponseData data)
    {
        UpdateDownWheatMsgItem(_wheatMsgTemplate.transform.rectTransform(), data);
    }

    /// <summary>
    /// Always shows the down marker. Like the up fill, it sets the shared wheat flag synchronously.
    /// </summary>
    private void UpdateDownWheatMsgItem(RectTransform rtrf, Selrevio.Proto.DownWheatMsgResponseData data)
    {
        var item = GetChatMsgData<DownOrUpWheatMsgItem>(rtrf);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            rtrf.sizeDelta = new Vector2(430, 60);
        }
        SetMsgUserinfo(item.userInfoUIItem, data.userinfo, true, true);

        Utils.SafeActive(item.up, false);
        Utils.SafeActive(item.down, true);
        item.layout.AdjustLayout();


        LayoutRebuilder.ForceRebuildLayoutImmediate(rtrf);
        _wheatMsgTemplateFinish = true;
    }

    #endregion

    #region  送礼和开礼物

    /// <summary>
    /// A box count of exactly 1 adds no row. Otherwise each recipient gets its own row, with its
    /// index in touserinfo. Example: 3 recipients give rows with indices 0, 1 and 2.
    /// </summary>
    private void AddChatGiftToOtherMsg(object b = null)
    {
        var data = b as Selrevio.Proto.ShowGiftResponse;
        if(data.boxnum == 1)
            return;
        if (data.touserinfo == null || data.touserinfo.Count < 1)
            return;
        for (int i = 0; i < data.touserinfo.Count; i++)
        {
            AddChateItemData(ChatMsgType.GiftToOther, b, i);
        }
    }
    
    /// <summary>
    /// In room type 40 the layout width is capped at 335. A box count above 0 chooses which action
    /// word is shown and turns on the box and count. Templates skip the image loads, and the
    /// recipient name comes from a cached user lookup.
    /// </summary>
    private void UpdateGiftToOtherMsgItem(RectTransform rtrf, Selrevio.Proto.ShowGiftResponse data, int multiMsgIndex, bool isTemplate = false)
    {
        if (data.touserinfo == null || data.touserinfo.Count < 1)
            return;
        var msgItem = GetChatMsgData<GiftToMsgItem>(rtrf);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            msgItem.layoutGroup2.maxWidth = 335;
        }
            var touserinfo = data.touserinfo[multiMsgIndex];
        if (msgItem.msgBoxBtn != null)
            msgItem.msgBoxBtn.value = data.userinfo.uid;
        bool isBoxGet = data.boxnum > 0;
        if (!isTemplate)
        {   //赠送or打赏头像VIP Lv
            HttpLoad.inst.LoadGif(data.userinfo.vipicon, msgItem.vipImg, null);
        }
        SetNameEffect(msgItem.nameText, data.userinfo.color, data.userinfo.name, false);
        msgItem.actText.SetText(isBoxGet ? "赠送" : "打赏");
        msgItem.toUser.SetActive(true);
        // The template counts as finished when the recipient lookup calls back.
        IxsaRa.Singleton<TW_PlayerMod>.Inst.GetUserInfoByUidByCatche(
            touserinfo.userid, (userData) =>
            {
                if (msgItem.toUser != null && msgItem.toUser.activeSelf)
                {
                    if (!string.IsNullOrEmpty(touserinfo.color) &&
                        touserinfo.color != "#666")
                    {
                        msgItem.toUserText.SetText("<color=" +
                                                   touserinfo.color
                                                   + ">" + userData.name +
                                                   "</color>");
                    }
                    else
                    {
                        msgItem.toUserText.SetText(
                            "<color=#5768FF>" + userData.name + "</color>");
                    }
                }
                if(isTemplate)
                    _giftTemplateFinish = true;
            });
        if (isBoxGet)
        {   //收到礼物是否有宝箱
            msgItem.box.SetActive(true);
            msgItem.boxNum.SetActive(true);
            if (!isTemplate)
            {
                // With no box_icon, one of three fixed images is chosen by boxname, and unmatched
                // names keep the first.
                if (string.IsNullOrEmpty(data.box_icon))
                {
                    var boxImage =
                        "https://img.example/uploads/play2/gift/6369331703490408.png";
                    switch (data.boxname)
                    {
                        case "银宝箱":
                            boxImage =
                                "https://img.example/uploads/play2/gift/1129701703490425.png";
                            break;
                        case "紫晶":
                            boxImage =
                                "https://img.example/uploads/play2/gift/8386781703490442.png";
                            break;
                        default:
                            break;
                    }

                    HttpLoad.inst.LoadGif(boxImage, msgItem.boxImg, () =>
                    {
                    });
                }
                else
                {
                    HttpLoad.inst.LoadGif(
                        data.box_icon, msgItem.boxImg, () => { });
                }
            }
            // Shows the box count as "x" plus the number, for example "x3".
            msgItem.boxNumText.SetText($"x{data.boxnum}");
        }
        else
        {
            msgItem.box.SetActive(false);
            msgItem.boxNum.SetActive(false);
        }

        if (!isTemplate)
        {
            HttpLoad.inst.LoadGif(data.pathpic, msgItem.giftImg, () =>
            {
            });
        }
        msgItem.giftNumText.SetText($"x{data.count}");
        msgItem.getText.SetActive(isBoxGet);
    }

    /// <summary>
    /// 根据物体,获取物体下所有组件含有 UnityEngine.UI.LayoutGroup的 物体
    /// </summary>
    /// <param name="trans">对象物体</param>
    /// <param name="transList">寄存对象,用于获取结果</param>
    /// <returns>transList 返回的是在trans下面所有组件带有UnityEngine.UI.LayoutGroup的物体</returns>
    public static List<Transform> GetAllChildsByComponent(Transform trans, List<Transform> transList = null)
    {
        // Depth-first walk that adds every descendant below trans with a LayoutGroup; trans itself
        // is not checked. The same list is passed down the recursion so all matches collect in one
        // place.
        if (transList == null) { transList = new List<Transform>(); } // 判断传进的List是否为空（递归调用需要）
        if (null != trans)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform t = trans.GetChild(i);
                if (null != t.GetComponent<UnityEngine.UI.LayoutGroup>())
                {
                    transList.Add(t); //遍历每一个下级物体判断是否有组件，有则加入到List中
                }
                GetAllChildsByComponent(t, transList);
            }
        }

        return transList;
    }

    /// <summary>
    /// One row for each (gift, user) pair. Example: two gifts with 3 users and 1 user give four
    /// rows with indices (0,0), (0,1), (0,2) and (1,0).
    /// </summary>
    private void AddChatGiftToSelfMsg(object b = null)
    {
        var data = b as Selrevio.Proto.SelfOpenBoxMsgData;
        if (data.giftinfo == null || data.giftinfo.Count < 1)
            return;

        for (int i = 0; i < data.giftinfo.Count; i++)
        {
            for (int j = 0; j < data.giftinfo[i].users.Count; j++)
            {
                AddChateItemData(ChatMsgType.GiftToSelf, b, i, j);
            }
        }
    }
    
    /// <summary>
    /// In room type 40 the layout width is capped at 335. The recipient part and action word depend
    /// on self: 0 shows a recipient and one word, and other values hide it and use another word.
    /// The per-user count and the template flag are set only when the box count is above 0 and the
    /// gift has users.
    /// </summary>
    private void UpdateGiftToSelfMsgItem(RectTransform rtrf, Selrevio.Proto.SelfOpenBoxMsgData data, int multiMsgIndex, bool isTemplate = false, int multiMsgIndexMore = 0)
    {
        if (data.giftinfo == null || data.giftinfo.Count < 1)
            return;
        var msgItem = GetChatMsgData<GiftToMsgItem>(rtrf);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            msgItem.layoutGroup2.maxWidth = 335;
        }
            var touserinfo = data.giftinfo[multiMsgIndex];
        if (msgItem.msgBoxBtn != null)
            msgItem.msgBoxBtn.value = data.userinfo.uid;

        msgItem.toUser.SetActive(data.self == 0);

        bool isBoxGet = data.boxnum > 0;
        if (!isTemplate)
        {   //赠送or打赏头像VIP Lv
            HttpLoad.inst.LoadGif(data.userinfo.vipicon, msgItem.vipImg, null);
        }

        SetNameEffect(msgItem.nameText, data.userinfo.color, data.userinfo.name, false);
        msgItem.actText.SetText(data.self == 0 ? "赠送" : "打开");
        msgItem.getText.SetActive(isBoxGet);
        if (isBoxGet)
        {   //收到礼物是否有宝箱
            msgItem.box.SetActive(true);
            msgItem.boxNum.SetActive(true);
            if (!isTemplate)
            {
                if (!string.IsNullOrEmpty(data.box_icon))
                {
                    var boxImage = data.box_icon;
                    HttpLoad.inst.LoadGif(
                        boxImage, msgItem.boxImg, null);
                }
            }
            msgItem.boxNumText.SetText($"x{data.boxnum}");
        }
        else
        {
            msgItem.box.SetActive(false);
            msgItem.boxNum.SetActive(false);
        }

        if (!isTemplate)
        {
            HttpLoad.inst.LoadGif(touserinfo.giftpic, msgItem.giftImg, null);
        }

        if (isBoxGet)
        {   //开到礼物,自己开和接收给别人而开出来的礼物的用户头像文本差异化显示
            if (data.self == 0 && touserinfo.users.Count > 0)
            {
                // multiMsgIndexMore picks which user of this gift the row is about; its count is
                // shown before the async name lookup fills the recipient.
                var finduser = touserinfo.users[multiMsgIndexMore];

                msgItem.giftNumText.SetText($"x{finduser.num}");
                IxsaRa.Singleton<TW_PlayerMod>.Inst.GetUserInfoByUidByCatche(
                    finduser.uid, userData =>
                    {
                        if (msgItem.toUser != null && msgItem.toUser.activeSelf)
                        {
                            if (!string.IsNullOrEmpty(userData.color) &&
                                userData.color != "#666")
                            {
                                msgItem.toUserText.SetText("<color=" +
                                                           userData.color + ">" +
                                                           userData.nickname
                                                           + "</color>");
                            }
                            else
                            {
                                msgItem.toUserText.SetText(
                                    "<color=#5768FF>" + userData.nickname +
                                    "</color>");
                            }
                        }
                        if(isTemplate)
                            _giftTemplateFinish = true;
                    });
            }
            else if (data.self == 1 && touserinfo.users.Count > 0)
            {
                var finduser = touserinfo.users[multiMsgIndexMore];

                msgItem.giftNumText.SetText($"x{finduser.num}");
                if(isTemplate)
                    _giftTemplateFinish = true;
            }
        }
    }

    #endregion

    #region 组队信息

    private void AddChatCreateTeamMsg(object b)
    {
        AddChateItemData(ChatMsgType.CreateTeam, b);
    }
    
    private void AddChatWolfInvateMsg(object b)
    {
        AddChateItemData(ChatMsgType.WolfInvate, b);
    }
    
    /// <summary>
    /// A null payload is logged and the item is left untouched. The click value is the invite's fid
    /// rather than a user id.
    /// </summary>
    private void UpdateWolfInvateMsgItem(RectTransform rtrf, Selrevio.Proto.WolfInvateDataResponse invateData)
    {
        if (invateData == null)
        {
            Debugger.LogError("invateData == null");
            return;
        }

        var item = GetChatMsgData<WolfInvateMsgItem>(rtrf);
        if (item.msgBoxBtn != null)
            item.msgBoxBtn.value = invateData.fid;

        SetMsgUserinfo(item.userInfoUIItem, invateData.userinfo, false, true);
        item.u_teamInfoText.SetText(invateData.numstr);
    }

    /// <summary>
    /// The user block is filled twice: once for the message header, and once for the leader card
    /// with no pendant and the prefab's name colour. Example: areaname "A", an empty level name and
    /// fleetnum 5 give "A-1/5" plus a unit.
    /// </summary>
    private void UpdateCreateTeamMsgItem(RectTransform rtrf, Selrevio.Proto.ChatCreateTeamMsgData createTeamData)
    {
        var item = GetChatMsgData<CreateTeamMsgItem>(rtrf);
        if (item.msgBoxBtn != null)
            item.msgBoxBtn.value = createTeamData.userinfo.uid;

        SetMsgUserinfo(item.userInfoUIItem, createTeamData.userinfo, false, true);
        SetMsgUserinfo(item.teamLeaderUIItem, createTeamData.userinfo, true, false
            , true);

        HttpLoad.inst.LoadGif(createTeamData.userinfo.avatar, item.u_leaderHeadIcon, null);

        if (string.IsNullOrEmpty(createTeamData.teaminfo.levelname))
        {
            item.u_teamInfoText.SetText(
                $"{createTeamData.teaminfo.areaname}-1/{createTeamData.teaminfo.fleetnum}人");
        }
        else
        {
            item.u_teamInfoText.SetText(
                $"{createTeamData.teaminfo.areaname}-{createTeamData.teaminfo.levelname}-1/{createTeamData.teaminfo.fleetnum}人");
        }

        item.u_teamDescText.SetText(createTeamData.teaminfo.desc);
        item.u_btnJion.value =
            Convert.ToInt32(createTeamData.teaminfo.fid);
        // Sex 1 picks the first gender sprite and colour pair; any other parsed value picks the
        // second.
        int sex = Convert.ToInt32(createTeamData.userinfo.sex);
        item.genderImage.SetSprite(sex == 1 ? "Icon_Sex1" : "Icon_Sex2");
        item.age.SetText(createTeamData.userinfo.age.ToString());
        item.ageImg.color = sex == 1 ? _maleColor : _femaleColor;
        item.age.color = sex == 1 ? _maleNameAgeColor : _femaleNameAgeColor;
    }

    #endregion

    #region 点歌

    void AddOrderSongMsgData(object b = null)
    {
        AddChateItemData(ChatMsgType.OrderSong, b);
    }

    /// <summary>
    /// Sets a one-line sentence with the user's nickname, the singer name and the song name in
    /// colour tags.
    /// </summary>
    private void UpdateOrderSongMsgItem(RectTransform rtrf, Selrevio.Proto.OrderSongMsg enterData)
    {
        var item = GetChatMsgData<OrderSongMsgItem>(rtrf);

        if (!string.IsNullOrEmpty(enterData.userinfo.vipicon))
        {
            HttpLoad.inst.LoadGif(
                enterData.userinfo.vipicon, item.vipLevel.GetComponent<UIImage>(), null);
        }

        item.text.SetText(
            $"{enterData.userinfo.nickname}：我想听<color=#5768FF>{enterData.singer_nickname}</color>唱的<color=Green>[{enterData.song_name}]</color>");
    }

    #endregion

    #region 聊天图片

    /// <summary>
    /// Ignores any payload that isn't a string and opens the image viewer with the URL and an empty
    /// extension.
    /// </summary>
    public void OnImageMsgShow(int a, object b)
    {
        var setImageData = b as string;
        if (setImageData == null)
            return;
        ShowImageData data = new ShowImageData
        {
            Url = setImageData,
            FileExtension = "",
        };
        DlgShowImage._ins.Open(null, null, data);
    }

    /// <summary>
    /// Opens the handler only when it isn't already open, so a repeated hold doesn't open it a
    /// second time.
    /// </summary>
    public void OnImageLongPressHold(int a, object b)
    {
        if (b == null)
            return;
        if (!DlgMsgImageLongPressHandler._ins.m_OnOpen)
            DlgMsgImageLongPressHandler._ins.Open(null, null, b);
    }

    /// <summary>
    /// 点击头像打开个人信息
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnMsgClick(int a, object b)
    {
        // Negative ids and the local user's own id don't open a profile.
        int userid = Convert.ToInt32(b);
        //排除无头像的用户UID
        if (userid < 0) return;
        if (userid == Selrevio.Const.Store.userData.uid) return;
        DlgPlayerInfo._ins.Open(null, null,userid);
    }
    #endregion
    
    #region 长按处理函数
    
    /// <summary>
    /// Same guard as the image long press: a null payload or an already open handler does nothing.
    /// </summary>
    public void OnTextMsgLongPressHold(int a, object b)
    {
        if (b == null)
            return;
        if (!DlgMsgTextLongPressHandler._ins.m_OnOpen)
            DlgMsgTextLongPressHandler._ins.Open(null, null, b);
    }

    #endregion

    #region 表白

    private void AddChatConfessionMsg(object b)
    {
        AddChateItemData(ChatMsgType.Confession, b);
    }

    private void UpdateConfessionTemplate(ChatItemData enterData)
    {
        UpdateConfessionMsgItem(_confessionMsgTemplate, enterData);
    }

    /// <summary>
    /// The name is first set from the payload, then replaced in the lookup callback, which also
    /// sets the template flag before its null check. In room type 40 the card is resized to 410x220
    /// and scaled to 0.64.
    /// </summary>
    private void UpdateConfessionMsgItem(RectTransform rtrf, ChatItemData data)
    {
        var item = GetChatMsgData<ConfessionMsgItem>(rtrf);
        var c = data.confessionData;
        item.nameItemText.text = c.ByName;
        IxsaRa.Singleton<TW_PlayerMod>.Inst.GetUserInfoByUidByCatche(
            c.ByUid, uInfo =>
            {
                _confessionTemplateFinish = true;
                if (uInfo == null)
                {
                    return;
                }
                
                if (!string.IsNullOrEmpty(uInfo.vipicon))
                {
                    HttpLoad.inst.LoadGif(
                        uInfo.vipicon, item.vipLevel, null);
                }

                SetNameEffect(item.nameItemText,
                    uInfo.color, uInfo.nickname, false);

                if (!string.IsNullOrEmpty(uInfo.medal))
                {
                    item.medalObj.gameObject.SetActive(true);
                    HttpLoad.inst.LoadGif(
                        uInfo.medal, item.medalObj, null);
                }
                else
                {
                    item.medalObj.sprite = null;
                    item.medalObj.gameObject.SetActive(false);
                }
            });

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid == 40)
        {
            (item.cardItem.transform as RectTransform).sizeDelta =
                new Vector2(410, 220);
            (item.cardItem.transform as RectTransform).localScale =
                Vector3.one * 0.64f;
        }

        // Chooses the card by cycling. Example: with 3 cards and cardIndex 7 the index is 1, so
        // only the second card and label are active.
        var index = data.cardIndex % item.cards.Count;
        for (int i = 0; i < item.cards.Count; i++)
        {
            item.cards[i].SetActive(index == i);
        }

        for (int i = 0; i < item.labels.Count; i++)
        {
            item.labels[i].SetActive(index == i);
        }

        // Related objects 2 and 3 are shown only for a non-zero Top or ConfessionGlobal value.
        item.cardItem.relatedGameObject[2].SetActive(c.Top != 0);
        item.cardItem.relatedGameObject[3].SetActive(c.ConfessionGlobal != 0);
        // Each avatar frame's parent image is enabled only once its avatar has loaded.
        HttpLoad.inst.LoadGif(
            c.ByAvatar,
            item.headLeft,
            () => { item.headLeft_ParentImg.enabled = true; });
        item.card_text5.text = c.ByName;
        HttpLoad.inst.LoadGif(
            c.ToAvatar,
            item.headRight,
            () => { item.headRight_ParentImg.enabled = true; });
        item.card_text7.text = c.ToName;
        // A null Days value is shown as empty.
        item.card_text8.text = c.Days ?? "";
        item.card_text9.text = c.Content;
        // Rebuilds the layout right away so the confession template's height can be read.
        ForceRebuildLayoutImmediate(rtrf);
    }

    #endregion
}
