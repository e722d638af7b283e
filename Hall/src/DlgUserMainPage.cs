/*
 * Runs a user's home page dialog, for either the signed-in user or someone else. Open reads whose
 * page it is and builds the ordered top tag list. OnShow fetches the home page data, and in its
 * callback InitTypeList creates one toggle and one page per tag, with the gift wall tag split into
 * two sub-pages. Every page switch reaches OnPageChange, which maps the page index back to a tag
 * identity through the shared dictionaries, keeps the top and sub toggles in step, and loads that
 * page's content. The profile and guardian pages fetch their data only while their cached field is
 * still null, and Clear resets those fields and all mappings so the next show starts fresh.
 */
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using Newtonsoft.Json;
using Cysharp.Threading.Tasks;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Selrevio.Proto;
using static Selrevio.Const.Store;
using System.Linq;
using TMPro;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using GameCode.Scripts.Manager;

public class DlgUserMainPage : DlgBase
{
    /// <summary>
    /// One shared instance, created when the class loads; callers open and close the dialog through
    /// it, the same way this class reaches DlgChatRoom, DlgBottom and the other dialogs.
    /// </summary>
    public static DlgUserMainPage _ins = new DlgUserMainPage();
    
    /// <summary>
    /// Top-level tags in display order, rebuilt on every Open; a tag's position here decides which
    /// page index its page gets in InitTypeList.
    /// </summary>
    private List<MidPageTagResponse> typeArray = new List<MidPageTagResponse>(); 
    /// <summary>
    /// Page index to every toggle that must show as selected when that page is shown. The gift
    /// wall's top toggle ends up in the sets of both gift pages, while each sub toggle sits only in
    /// the set of its own page.
    /// </summary>
    private Dictionary<int, HashSet<UIToggle>> typeToggleDict = new Dictionary<int, HashSet<UIToggle>>();
    
    //子类型特殊处理
    private List<GameObject> m_PageList = new();
    /// <summary>
    /// Filled by SetGameTypeUI in the same order as nUserMainData.skill, so one index from a skill
    /// button selects both the row here and the skill data.
    /// </summary>
    private List<GameObject> item_gametype_List = new();   //游戏技能列表
    
    //页面索引-》类型
    private Dictionary<int, int> identity_pageIndexDict = new Dictionary<int, int>();
    /// <summary>
    /// Reverse of identity_pageIndexDict, written only by CreatePage, so it holds just the
    /// identities that own a page (0, 1, 100 and 101), never 2; identity_pageIndexDict also maps 2
    /// to the page of its first sub tag.
    /// </summary>
    private Dictionary<int, int> pageIndex_identityDict = new Dictionary<int, int>();
    /// <summary>
    /// Caches GetSubTypes results per top type, null entries included, so each type's sub tags are
    /// built and mapped only once until Clear.
    /// </summary>
    private Dictionary<int, List<MidPageTagResponse>> subTypesDict = new Dictionary<int, List<MidPageTagResponse>>();
    
    //子类型对应的父类型
    private Dictionary<int, int> identity_typeId_Dict = new Dictionary<int, int>();
    /// <summary>
    /// Parent type of the previously shown page; -1 never matches a real type, so the first
    /// OnPageChange after Clear always rebuilds the sub tag strip.
    /// </summary>
    private int lastTypeId = -1;
    
    private UserMainPageController _midPageController;
    /// <summary>
    /// Home page header data; null means not yet loaded, and OnShow uses that to decide whether to
    /// fetch and build the pages.
    /// </summary>
    private UserHomePageData nUserHomePageData;
    /// <summary>
    /// Guardian list, loaded the first time the guardian page is shown and kept until Clear.
    /// </summary>
    private RootUserMainPatronData nRootUserMainPatronData;
    /// <summary>
    /// Profile details for the profile page; several handlers read it, so they only work after
    /// UpdateInformationData or a refresh callback has filled it.
    /// </summary>
    private UserMainData nUserMainData;
    
    //view
    private int _currentPageIndex;
    /// <summary>
    /// Parent for the page objects that CreatePage instantiates.
    /// </summary>
    private GameObject _midPageContent;
    private PageMgr _pageView;
    /// <summary>
    /// Index into nUserMainData.skill of the selected skill, read by voice playback and by its
    /// timer.
    /// </summary>
    private int _currentGameTypeIndex = 0;

    /// <summary>
    /// Countdown timer for the skill voice clip; created in startPlay and removed when the count
    /// reaches zero, on a skill or voice click, or in Clear.
    /// </summary>
    private GmTimer m_Timer = null; 
    /// <summary>
    /// Starts at the clip's speech_durtion and is shown with a '' suffix. 0 means no clip is
    /// counting down, and OnGameVolumeClick also treats a value equal to the full duration as idle.
    /// </summary>
    private int m_ApplayTime = 0;     //游戏声音时间
    
    private UIScrollView scroll;
    private ScrollerContentPosChild scrollAlignContainer;

    /// <summary>
    /// Group list for the profile page, fetched once until Clear.
    /// </summary>
    private List<UserMainGroupDatum> _groupList;
    /// <summary>
    /// Transform of the page now shown, set in PageToByData and used by the refresh callbacks.
    /// </summary>
    private Transform currentPage = null;
    private int userId = 0;
    /// <summary>
    /// Besides deciding whether closing restores the bottom bar, a value of 1 also makes the end of
    /// a voice clip unmute remote audio.
    /// </summary>
    private int UserMainType = 0;//0-查看资料，1-跳转弹窗
    private CommonAvatarUI commonAvatarUI;
    /// <summary>
    /// Follow state behind the left button: OnLeftButtonClick follows on Attent or AttentBack and
    /// unfollows otherwise. It is set by OnAttent events and by a follow success, and reset to
    /// Attent in Clear.
    /// </summary>
    private AttentState _attentState;
    private UIRawImage uirawImage;
    /// <summary>
    /// Sort control, shown only on the two gift wall pages.
    /// </summary>
    private Dropdown sortDropdown;
    /// <summary>
    /// Shown only on other users' pages.
    /// </summary>
    private GameObject moreBtn;

    /// <summary>
    /// Page index shown first, taken from pa[2] in Open and clamped to 0; it is a page index, not a
    /// tag id.
    /// </summary>
    protected int defaultIndex = 0;
    
    //创建的页面index 
    private int create_pageIndex = 0;
    /// <summary>
    /// Holds the parent type of the current page, so both gift sub-pages give 2.
    /// </summary>
    private int typeId = 0; //当前页面种类
    
    //礼物所属类型
    private const int allGiftTypeId = 100;    //全部礼物
    /// <summary>
    /// Sub tag ids for the gift wall pages, set above the top tag ids 0 to 3 so that both kinds can
    /// share the identity dictionaries without clashing.
    /// </summary>
    private const int suitGiftTypeId = 101;   //全部套装
    //礼物墙
    private GiftWall allGiftWall;
    /// <summary>
    /// Both gift walls are created and given the user id in InitTypeList; they stay unset until
    /// that runs.
    /// </summary>
    private GiftWall suitGiftWall;
    
    
    

    
    public void OnChildScrollViewBeginDrag(PointerEventData eventData)
    {
        // Passes a drag start from a nested scroll area to the outer scroll view, so a drag that
        // begins inside a page moves the outer view; the Drag and EndDrag forwarders below finish
        // the same gesture.
        scroll.OnBeginDrag(eventData);
    }

    public void OnChildScrollViewDrag(PointerEventData eventData)
    {
        scroll.OnDrag(eventData);
    }

    public void OnChildScrollViewEndDrag(PointerEventData eventData)
    {
        scroll.OnEndDrag(eventData);
    }

    public bool ScrollIsTop()
    {
        // True when the outer view's vertical position is within 0.01 of 0, so 0.008 counts and
        // 0.02 does not; ScrollIsBottom applies the same tolerance around 1.
        return (Mathf.Abs(scroll.verticalNormalizedPosition - 0f) <= 0.01f);
    }

    public bool ScrollIsBottom()
    {
        return (Mathf.Abs(scroll.verticalNormalizedPosition - 1f) <= 0.01f);
    }

  
    /// <summary>
    /// Param is an object array: pa[0] is a user id, where 0 or less means the signed-in user;
    /// pa[1] is UserMainType; an optional pa[2] is the default page index. Both pa[0] and pa[1] are
    /// read, so the array needs at least two elements. A null pa[0] keeps the current userId, which
    /// is 0 after Clear. A null param opens the signed-in user's own page.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.CloseGiftAni();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOW_MY_AVATAR", 0);
        
        if (param != null)
        {
            object[] pa = param as object[];
            if (pa[0] != null)
            {
                int id = Convert.ToInt32(pa[0]);
                if (id > 0)
                {
                    userId = id;
                }
                else
                {
                    userId = Store.userData.uid;
                }
            }

            if (pa[1] != null)
            {
                UserMainType = Convert.ToInt32(pa[1]);
            }

            // With no third element the default page falls back to 0, and a negative value is
            // clamped to 0 as well.
            if (pa.Length >= 3)
            {
                defaultIndex = Convert.ToInt32(pa[2]);
                if (defaultIndex < 0)
                {
                    defaultIndex = 0;
                }
            }
            else
            {
                defaultIndex = 0;
            }
        }
        else
        {
            userId = userData.uid;
            UserMainType = 0;
            defaultIndex = 0;
        }
        
        //初始化type数组
        typeArray.Clear();
        
        //先判断资料跟IOS的守护顺序
        MidPageTagResponse typeModel_0 = new MidPageTagResponse();
        typeModel_0.name = "资料";
        typeModel_0.id = 0;

        MidPageTagResponse typeModel_1 = new MidPageTagResponse();
        typeModel_1.name = "守护神";
        typeModel_1.id = 1;
        
        MidPageTagResponse typeModel_2 = new MidPageTagResponse();
        typeModel_2.name = "礼物墙";
        typeModel_2.id = 2;

        MidPageTagResponse typeModel_3 = new MidPageTagResponse();
        typeModel_3.name = "动态";
        typeModel_3.id = 3;

        //追加类型
        if (userId == Store.userData.uid)
        {
            // The owner's page orders profile, guardian and gift wall; another user's page orders
            // guardian, gift wall and profile. Page indexes follow this order, so defaultIndex 0
            // opens the profile on one's own page and the guardian page for others.
            typeArray.Add(typeModel_0);
            typeArray.Add(typeModel_1);
            typeArray.Add(typeModel_2);
        }
        else
        {
            typeArray.Add(typeModel_1);
            typeArray.Add(typeModel_2);
            typeArray.Add(typeModel_0);
        }

        // The bottom bar is closed while this dialog is up, and OnCloseButtonClick reopens it when
        // UserMainType is 0. The name is pushed on the UI stack after loading, which makes this
        // dialog the top one.
        DlgBottom._ins.Close();
        LoadPrefab("DlgUserMainPage", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    //获得子级TagData
    public List<MidPageTagResponse> GetSubTypes(int type)
    {
        // A cached result comes back at once, including a cached null, since TryGetValue succeeds
        // on a null entry. Only type 2 builds a list: the two gift wall sub tags.
        List<MidPageTagResponse> subList = null;
        if (subTypesDict.TryGetValue(type, out subList))
        {
            return subList;
        }
        //加载全部礼物数据
        if (type == 2)
        {
            List<MidPageTagResponse> subDataList = new List<MidPageTagResponse>();
            subDataList.Add(new MidPageTagResponse()
            {
                name = "全部",
                id = allGiftTypeId
            });
            subDataList.Add(new MidPageTagResponse()
            {
                name = "套装",
                id = suitGiftTypeId
            });
            subList = subDataList;
        }

        if (subList != null && subList.Count > 0)
        {
            //映射typeId
            foreach (var item in subList)
            {
                // Records each sub tag's parent so that GetTypeIdByTypeIdentity can map it back;
                // after GetSubTypes(2), both 100 and 101 map to 2.
                int subType = System.Convert.ToInt32(item.id);
                identity_typeId_Dict[subType] = type;
            }
        }
        
        //先为null
        subTypesDict[type] = subList;
        // By this point the result, null for every type but 2, is stored in subTypesDict, so later
        // calls for the same type return from the cache.
        return subList;
    }

    /// <summary>
    /// Resets everything the page builds so the next show starts fresh. Setting nUserHomePageData
    /// to null makes OnShow fetch and rebuild the pages, and setting create_pageIndex to 0 lets the
    /// new pages start from index 0.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        userId = 0;
        m_PageList.Clear();
        _pageView.pageLst.Clear();
        nUserHomePageData = null;
        nUserMainData = null;
        nRootUserMainPatronData = null;
        currentPage = null;
        _currentGameTypeIndex = 0;
        _currentPageIndex = 0;
        m_ApplayTime = 0;
        // Removing the timer keeps a voice countdown from ticking on after the dialog is gone.
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        _groupList = null;
        _attentState = AttentState.Attent;
     
        create_pageIndex = 0;
        identity_pageIndexDict.Clear();
        pageIndex_identityDict.Clear();
        typeToggleDict.Clear();
        subTypesDict.Clear();
        identity_typeId_Dict.Clear();
        lastTypeId = -1;
        typeId = 0;
    }

    /// <summary>
    /// The slots in relatedGameObject are fixed by the prefab: slot 20 is skipped, and slot 21
    /// supplies both the scroll view and its alignment helper. The event ids wired here must match
    /// ids set elsewhere: 4000 and 3000 are the controlIDs that SetTypeItemData gives top and sub
    /// toggles, 3003 is the add label item from SetLabelUI, and 3001 buttons carry a skill index as
    /// their value.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var relatedGameObject = m_Dlg.relatedGameObject;
        _midPageController = relatedGameObject[0].GetComponent<UserMainPageController>(); //左边容器
        //0.组件
        m_Cmp["Head"] = relatedGameObject[1].GetComponent<UIImage>();
        m_Cmp["Name"] = relatedGameObject[2].GetComponent<UIText>();
        m_Cmp["Male"] = relatedGameObject[3].GetComponent<UIImage>();
        m_Cmp["Gender"] = relatedGameObject[4].GetComponent<UIImage>();
        m_Cmp["Age"] = relatedGameObject[5].GetComponent<UIText>();
        m_Cmp["Vip"] = relatedGameObject[6].GetComponent<UIImage>();
        m_Cmp["Id"] = relatedGameObject[7].GetComponent<UIText>();
        m_Cmp["Fensi"] = relatedGameObject[8].GetComponent<UIText>();
        m_Cmp["Dianzan"] = relatedGameObject[9].GetComponent<UIText>();
        m_Cmp["UserSign"] = relatedGameObject[10].GetComponent<UITextMeshPro>();
        m_Cmp["LeftButton"] = relatedGameObject[11].GetComponent<UIImage>();
        m_Cmp["RightButton"] = relatedGameObject[12].GetComponent<UIImage>();
        m_Cmp["LeftButtonText"] = relatedGameObject[13].GetComponent<UIText>();
        m_Cmp["RightButtonText"] = relatedGameObject[14].GetComponent<UIText>();
        m_Cmp["TypeItem"] = relatedGameObject[15];
        m_Cmp["TypeContent"] = relatedGameObject[16];
        m_Cmp["Page_InfoListItem"] = relatedGameObject[17];
        _midPageContent = relatedGameObject[18]; //内容容器
        _pageView = relatedGameObject[19].GetComponent<PageMgr>();
        scrollAlignContainer =relatedGameObject[21].GetComponent<ScrollerContentPosChild>();
        scroll = relatedGameObject[21].GetComponent<UIScrollView>();
        m_Cmp["Page_PatronListItem"] = relatedGameObject[22];
        
        m_Cmp["UIImage_Banner"] = relatedGameObject[23].GetComponent<UIImage>();
        m_Cmp["UIItem_Banner"] = relatedGameObject[24];
        commonAvatarUI = relatedGameObject[25].GetComponent<CommonAvatarUI>();
        uirawImage =relatedGameObject[26].GetComponent<UIRawImage>();

        m_Cmp["GiftWallPrefab"] = relatedGameObject[27];
        m_Cmp["SubTypeContent"] = relatedGameObject[28];
        
        sortDropdown = relatedGameObject[29].GetComponent<Dropdown>();
        m_Cmp["UIImage_Bottom"] = relatedGameObject[30];
        moreBtn = relatedGameObject[31];
        //1.事件监听
        SetEvent((int)UIEvent.Click, -1, OnCloseButtonClick);
        SetEvent((int)UIEvent.Click, 3, OnMoreButtonClick);
        // Page change events are registered under control id 101, the same number as
        // suitGiftTypeId; the handler expects a two-element array holding the page index and the
        // page Transform.
        SetEvent((int)UIEvent.Page_Change, suitGiftTypeId, OnPageChange);//页面改变监听
        SetEvent((int)UIEvent.Click, 1000, OnPhotoButtonClick);
        SetEvent((int)UIEvent.Click, 1001, OnSignButtonClick);
        SetEvent((int)UIEvent.Click, 1002, OnLeftButtonClick);
        SetEvent((int)UIEvent.Click, 1003, OnRightButtonClick);
        SetEvent((int)UIEvent.Toggle_Change, 4000, OnToggleTypeClick);//type类型切换
        SetEvent((int)UIEvent.Toggle_Change, 3000, OnSubToggleTypeClick);//子type类型切换
        SetEvent((int)UIEvent.Click, 3001, OnGameTypeClick);
        SetEvent((int)UIEvent.Click, 3002, OnGameVolumeClick);
        SetEvent((int)UIEvent.Click, 3003, OnAddLabelClick);
        SetEvent((int)UIEvent.Click, 2001, OnGetNobilityTitleUrl);
        SetEvent((int)UIEvent.Click, 2002, OnHowToUpLevelUrl);
        SetEvent((int)UIEvent.Click, 5001, OnWriteButtonClick);//编辑简介
        //2.排序监听
        sortDropdown.onValueChanged.AddListener(OnSortDropdownValueChanged);
        //初始化左右容器
        relatedGameObject[12].SetActive(userId != userData.uid);
        relatedGameObject[13].GetComponent<UIText>().SetText(userId == userData.uid ? "编辑资料" : "关注");
        relatedGameObject[14].GetComponent<UIText>().SetText(userId == userData.uid ? "发布动态" : "私信");
    }
    
    //排序监听
    protected void OnSortDropdownValueChanged(int value)
    {
        // The dropdown value goes to the gift wall of the page now shown and is dropped on any
        // other page; OnPageChange only shows the dropdown on the two gift pages.
        int identity = GetTypeIdentityByPageIndex(_currentPageIndex);
        if (identity == allGiftTypeId)
        {
            allGiftWall.SortValueChanged(value);
        }
        else if (identity == suitGiftTypeId)
        {
            suitGiftWall.SortValueChanged(value);
        }
    }
    
    private void OnRightButtonClick(int a, object b)
    {
        // On one's own page this only logs. On another user's page it opens a private chat with
        // the array 0, userId, 1 and an empty close callback.
        if (userId == userData.uid)
        {
            //发布动态
            Debugger.LogError("发布动态");
            return;
        }
        
        //点击私信跳转单聊
        object[] userInfo_15344 = new object[3];
        userInfo_15344[0] = 0;
        userInfo_15344[1] = userId;
        userInfo_15344[2] = 1;
        DlgPrivateMsg._ins.Open(() =>
        {
            
        },null, userInfo_15344);
    }
    
    private void OnWriteButtonClick(int a, object b)
    {
        if (userId != userData.uid)
        {
            return;
        }
       
        DlgInfoEdit._ins.Open(null, null, 1);
   }
    
    
    private void OnLeftButtonClick(int a, object b)
    {
        // On one's own page this opens the info editor. Otherwise it follows when the state is
        // Attent or AttentBack and unfollows when it is Attented. The request returns its body as
        // a string within the same call, so the button updates right after. A non-zero error
        // leaves state and button unchanged and shows no message.
        if (userId == userData.uid)
        {
            DlgInfoEdit._ins.Open(null, null, 1);
            return;
        }
        if (_attentState == AttentState.Attent || _attentState == AttentState.AttentBack)
        {
            RootResponse _JsonRoot = JsonConvert.DeserializeObject<RootResponse>(HttpRequestUtil.GET(string.Format(LE_API_Hall.AddAttention, userId), ""));
             Debugger.Log("AddAttention:" + _JsonRoot.error.ToString());
             if (_JsonRoot.error == 0)
             {
                 UIHallUtils.ShowToast("关注成功");
                 ((Image)Tp<UIImage>.Get(m_Cmp["LeftButton"])).color =new Color32(69,121,255,120);
                 Tp<UIText>.Get(m_Cmp["LeftButtonText"]).SetText("已关注");
                 _attentState = AttentState.Attented;
             }
        }
        else
        {
            // A successful unfollow does not change the button here; it shows a toast and asks
            // TW_NimMod for the user's main info again.
            RootResponse _JsonRoot = JsonConvert.DeserializeObject<RootResponse>(HttpRequestUtil.GET(string.Format(LE_API_Hall.CancelAttention, userId), ""));
            if (_JsonRoot.error == 0)
            {
                UIHallUtils.ShowToast("取消关注成功");
                TW_NimMod.Inst.GetTeacherMainInfo(userId.ToString(), TW_PlayerMod.Inst.m_SelfUserInfo.uid.ToString());
            }
        }
    }

    private void OnHowToUpLevelUrl(int a, object b)
    {
        RALBETOR.OpenWebView(LE_API_Hall.HowToUpLevel, "", 3);
    }
    
    private void OnGetNobilityTitleUrl(int a, object b)
    {
        RALBETOR.OpenWebView(RALBETOR.GetNobilityTitleUrl(), "", 0);
    }

    private void OnPhotoButtonClick(int a, object b)
    {
        // The guard keeps a second photo viewer from opening, or one before the photos have come.
        // Passing the current banner index starts the viewer on the same photo.
        if (!DlgUserMainPhotoPage._ins.m_OnOpen && nUserHomePageData != null)
        {
            DlgUserMainPhotoPage._ins.Open(null, null, new object[] { nUserHomePageData.image_photo, _midPageController.flickSnap._currentJumpIndex });
        }
    }

    private void OnAddLabelClick(int a, object b)
    {
        // Only the page owner may add labels; the editor reports back to OnLabelEditCallback.
        if (userId != userData.uid)
        {
            return;
        }
        DlgLabelItemEdit._ins.Open(null, null, new LabelItemEditInfo()
        {
            callback = OnLabelEditCallback
        });
    }

    private void OnLabelEditCallback(bool update, int value)
    {
        if (!update)
        {
            return;
        }

        // Page index 0 is the profile page only on one's own page, which is the only case where
        // the label editor can open. The profile data is fetched again, and only the labels are
        // redrawn before the layout is rebuilt.
        if (_currentPageIndex == 0 && currentPage != null)
        {   
            TW_MyMod.Inst.GetUserHomePageInformation(userId,data =>
            {
                nUserMainData = data;
                var item = currentPage.GetComponent<UIItem>().relatedGameObject;
                SetLabelUI(item[13], item[25]);
                RebuildAllLayout(item[0].GetComponent<RectTransform>());
            });
        }
    }


    //切换主界面类型
    private void OnToggleTypeClick(int a, object b)
    {
        // b is the toggle's value, which InitTypeList sets to a page index, so this local typeId
        // is a page index and leaves the field of the same name untouched. InitTypeList also calls
        // this directly with defaultIndex.
        int typeId = System.Convert.ToInt32(b);
        _pageView.Page2Index(typeId);
    }

    //切换主界面子类型
    private void OnSubToggleTypeClick(int a, object b)
    {
        // Sub toggles carry the page index of their sub tag, assigned in RefreshSubTypeUI, so they
        // move the page view in the same way.
        int typeId = System.Convert.ToInt32(b);
        _pageView.Page2Index(typeId);
    }
    
    
    
    //创建类型item
    private UIToggle CreateTypeItem(bool isSubType,MidPageTagResponse tagData)
    {
        // SetTypeItemData labels and parents the new item at once and returns its toggle.
        GameObject item = GameObject.Instantiate(m_Cmp["TypeItem"] as GameObject); return SetTypeItemData(isSubType,item, tagData);
    }

    
    //设置类型item数据
    private UIToggle SetTypeItemData(bool isSubType,GameObject typeItem,MidPageTagResponse tagData)
    {
        // Also used to relabel reused sub toggles in RefreshSubTypeUI. The same name goes into
        // three text slots, the controlID routes clicks to the 3000 or 4000 handler, and joining
        // the parent's ToggleGroup keeps one toggle on per strip. Scale is reset to one after
        // reparenting.
        var mineItem = typeItem.GetComponent<UIItem>().relatedGameObject;//点击条上的东西
        var mineToggle = mineItem[0].GetComponent<UIToggle>();
        mineItem[0].GetComponent<UIText>().text = tagData.name;
        mineItem[1].GetComponent<UIText>().text = tagData.name;
        mineItem[2].GetComponent<UIText>().text = tagData.name;
        mineToggle.controlID = isSubType ? 3000 : 4000;
        
        Transform parent = (isSubType ? (m_Cmp["SubTypeContent"] as GameObject) :(m_Cmp["TypeContent"] as GameObject)).transform;
        typeItem.transform.SetParent(parent);

        var toggleGroup = parent.GetComponent<ToggleGroup>();
        mineToggle.group = toggleGroup;
        typeItem.transform.localScale = Vector3.one;
        mineToggle.SetMode();
        
        return mineToggle;
    }
    
    //创建页面
    private GameObject CreatePage(int typeIdentity)
    {
        // Only identities 0, 1, 100 and 101 get a page, and 100 and 101 share the gift wall
        // prefab. Any other id, such as 2, returns null before create_pageIndex moves, so page
        // indexes have no gaps. Each page takes the current create_pageIndex in both the page view
        // and pageIndex_identityDict, then the counter goes up by one. On one's own page this
        // gives profile 0, guardian 1, all gifts 2 and suits 3.
        GameObject prefab = null;
        switch (typeIdentity)
        {
            case 0:
                prefab = m_Cmp["Page_InfoListItem"] as GameObject;
                break;
            case 1:
                prefab = m_Cmp["Page_PatronListItem"] as GameObject;
                break;
            case suitGiftTypeId:
                case allGiftTypeId:        //预制体
                prefab = m_Cmp["GiftWallPrefab"] as GameObject;
                break;
        }

        if (prefab == null)
        {
            return null;
        }
        GameObject mineItem = GameObject.Instantiate(prefab, _midPageContent.transform);
        mineItem.transform.localScale = Vector3.one;
        m_PageList.Add(mineItem);
        
        //添加
        _pageView.AddChild(create_pageIndex,mineItem.transform);
        
        //页面索引-》类型
        pageIndex_identityDict[create_pageIndex] = typeIdentity;
        create_pageIndex++;
        return mineItem;
    }
    
    
    //关联类型及页面索引
    private void LinkToggle(int pageIndex, UIToggle toggle)
    {
        // A HashSet holds each toggle once per page, so relinking the same sub toggle on every
        // visit in RefreshSubTypeUI does not grow the set.
        Debugger.Log("LINK: page:" + pageIndex + "  Tog:" + toggle.value);
        HashSet<UIToggle> toggleSet;
        typeToggleDict.TryGetValue(pageIndex, out toggleSet);
        if (toggleSet == null)
        {
            toggleSet = new HashSet<UIToggle>();
            typeToggleDict[pageIndex] = toggleSet;
        }
        toggleSet.Add(toggle);
    }
    
    //填充类型列表
    private void InitTypeList()
    {
        // create_pageIndex is not reset here, so a rebuild relies on Clear having set it to 0.
        // Trace for another user's page: guardian gets page 0; the gift wall toggle gets value 1,
        // 100 maps to page 1 and 101 to page 2, and that toggle is linked to both; profile gets
        // page 3.
        typeToggleDict.Clear();
        identity_pageIndexDict.Clear();
        pageIndex_identityDict.Clear();
        
        for (int i = 0; i < typeArray.Count; i++)
        {
            MidPageTagResponse type = typeArray[i];
            UIToggle _toggle = CreateTypeItem(false, type);
            // The first toggle starts on whatever defaultIndex is; OnPageChange later turns on the
            // toggles linked to the page actually shown.
            _toggle.isOn = i == 0;
            
            int typeIdentity = Convert.ToInt32(type.id);
            identity_pageIndexDict[typeIdentity] = create_pageIndex;
            
            //设置索引
            _toggle.value = this.create_pageIndex; 

            List<MidPageTagResponse> subList = GetSubTypes(typeIdentity);
            // A tag without sub tags links its toggle and creates a single page under its own
            // identity.
            if (subList == null || subList.Count == 0)
            {
                //没有子分页
                LinkToggle(create_pageIndex, _toggle);//建立相关联关系
                CreatePage(typeIdentity);
                continue;
            }
            foreach (var subTag in subList)
            {
                // The top toggle is linked to every sub page, so it stays selected whichever gift
                // page is shown. The top identity was mapped above to the first sub page, which is
                // also where its value points.
                LinkToggle(create_pageIndex, _toggle);//建立相关联关系
                int subIdentity = Convert.ToInt32(subTag.id);
                identity_pageIndexDict[subIdentity] = create_pageIndex;
        
                //礼物墙的子分页
                switch (subIdentity)
                {
                    // Each gift wall is created and given its filter and user id right away,
                    // unlike the profile and guardian pages, which load when first shown.
                    case allGiftTypeId:
                        allGiftWall = CreatePage(subIdentity).GetComponent<GiftWall>();
                        allGiftWall.Init(GiftWall.SelectType.All, userId);
                        break;
                    case suitGiftTypeId:
                        suitGiftWall = CreatePage(subIdentity).GetComponent<GiftWall>();
                        suitGiftWall.Init(GiftWall.SelectType.Suit, userId);
                        break;
                }
            }
        }
        // defaultIndex is used as a page index, so the page it opens depends on the tag order set
        // in Open.
        OnToggleTypeClick(4000, defaultIndex); //默认--资料
    }
    
    
    private void OnSignButtonClick(int a, object b)
    {
        // Only the owner may edit the description, and only once the home data has arrived; while
        // a change is under review (is_apply_desc is 1), a toast is shown instead.
        if(userId != userData.uid || nUserHomePageData == null)
        {
            return;
        }

        if (nUserHomePageData != null && nUserHomePageData.is_apply_desc == 1)
        {
            UIHallUtils.ShowToast("个人资料审核中");
            return;
        }
        
        SingleItemEditInfo sieInfo = new SingleItemEditInfo
        {
            title = "个人简介",
            curValue = nUserHomePageData.desc,
            placeHolder = "修改个人简介",
            label = "用一句话介绍下自己吧，限制30字以内",
            fullSize = true,
            valueType = SinglePropertyValueType.String
        };
        if (sieInfo != null)
        {
            // The editor reports back through OnEditCallback with an update flag, an id and the
            // new text.
            sieInfo.operateId = (int)SingleItemEditType.EditPersonalDesc;
            sieInfo.callback = OnEditCallback;
            DlgSingleItemEdit._ins.Open(null, null, sieInfo);
        }  
    }
    
     private void OnEditCallback(bool update, int id, string value)
    {
        if (!update)
        {
            return;
        }

        // With id 8, the description is shown at once with a review prefix and the edit sprite;
        // any other id still sends the "desc" key. The server callback sets is_apply_desc to 1
        // before it looks at b, so further edits stay blocked until fresh data is loaded, and only
        // a failure shows the returned message.
        string key = "desc";
        if (id == 8)
        {
            key = "desc";
            nUserHomePageData.desc = "(审核中)" + value;
            Tp<UITextMeshPro>.Get(m_Cmp["UserSign"]).SetText(nUserHomePageData.desc + " <sprite name=\"usemain_bi\">");
        }
        
        TW_MyMod.Inst.UpdateUserInfo(key, value, (bool b, string s) =>
        {
            nUserHomePageData.is_apply_desc = 1;
            if (b)
            {
                return;
            }
            UIHallUtils.ShowToast(s);
        }); 
    }
    
    private void OnCloseButtonClick(int a, object b)
    {
        // Closing restores the bottom bar only for UserMainType 0 and sends UI_SHOW_MY_AVATAR with
        // 1, pairing the 0 that Open sends. OnEsc routes here too.
        Close();
        if (UserMainType == 0)
        {
            DlgBottom._ins.Open(null, null, null);
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOW_MY_AVATAR", 1);
    }
    
    private void OnMoreButtonClick(int a, object b)
    {
        // The more panel receives 2 and the user id.
        DlgMorePanel.Ins.Open(null, null,new object[]{2,userId});
    }

    protected override void OnEsc()
    {
        OnCloseButtonClick(0,null);
    }
    
    private void OnEditInfoMationCallback(object obj)
    {
        // Runs on the REFRENSH_USERMAIN_INFOMATION event while page index 0 is shown. It refetches
        // the profile data and redraws the labels and the job, constellation and interest lines,
        // but not the skills, charm or groups.
        if (_currentPageIndex == 0 && currentPage != null)
        {   
            TW_MyMod.Inst.GetUserHomePageInformation(userId,data =>
            {
                nUserMainData = data;
                var item = currentPage.GetComponent<UIItem>().relatedGameObject;
                SetLabelUI(item[13], item[25]);
                SetUserInfoUI();
                RebuildAllLayout(item[0].GetComponent<RectTransform>());
            });
         }
    }
    //监听关注事件
    private void OnAttent(object obj)
    {
        // The event carries a user id and a follow state, and events for other users are ignored.
        // A state of 1 means followed (button dimmed to alpha 120), 2 means follow back and 0
        // means not followed; any other value changes nothing.
        if (obj == null)
        {
            return;
        }
        object[] param = obj as object[];
        int uid = Convert.ToInt32(param[0]);
        int atent = Convert.ToInt32(param[1]);
        if (uid != userId)
        {
            return;
        }
        if (atent == 1)
        {
            _attentState = AttentState.Attented;
            ((Image)Tp<UIImage>.Get(m_Cmp["LeftButton"])).color =new Color32(69,121,255,120);
            Tp<UIText>.Get(m_Cmp["LeftButtonText"]).SetText("已关注");
        }
        else if (atent == 2)
        {
            _attentState = AttentState.AttentBack;
            ((Image)Tp<UIImage>.Get(m_Cmp["LeftButton"])).color =new Color32(69,121,255,255);
            Tp<UIText>.Get(m_Cmp["LeftButtonText"]).SetText("回关");
        }
        else if (atent == 0)
        {
            _attentState = AttentState.Attent;
            ((Image)Tp<UIImage>.Get(m_Cmp["LeftButton"])).color =new Color32(69,121,255,255);
            Tp<UIText>.Get(m_Cmp["LeftButtonText"]).SetText("关注");
        }
        
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // These removals pair with the AddEvent calls in OnShow, so showing the dialog again does
        // not register the handlers twice.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshAttentState", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRENSH_USERMAIN_INFOMATION", OnEditInfoMationCallback);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The more button appears only on other users' pages.
        moreBtn.SafeActive(userId != userData.uid);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshAttentState", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRENSH_USERMAIN_INFOMATION", OnEditInfoMationCallback);
        // Data is fetched only when nUserHomePageData is null, which is the case on the first show
        // after Clear; later shows keep the pages already built.
        if (nUserHomePageData == null)
        {
            m_PageList.Clear();
            _pageView.pageLst.Clear();
            TW_MyMod.Inst.GetUserHomePage(userId, (UserHomePageData) =>
            {
                nUserHomePageData = UserHomePageData;
                
                // With more than one photo, the flicking banner takes them and the static banner
                // is hidden. Otherwise the first photo fills the static banner, so image_photo
                // must hold at least one entry.
                if (nUserHomePageData.image_photo.Count > 1)           //banner数据
                {
                    (m_Cmp["UIItem_Banner"] as GameObject).SetActive(false);
                    _midPageController.SetNavId(nUserHomePageData.image_photo);
                }
                else
                {
                    (m_Cmp["UIItem_Banner"] as GameObject).SetActive(true);
                    LoadPhoto(nUserHomePageData.image_photo[0], Tp<UIImage>.Get(m_Cmp["UIImage_Banner"]));
                }
                SetMainDataUI();
                // The toggles and pages are built only here, inside the callback, so there is
                // nothing to switch to until the home data arrives. SetMainDataUI runs first
                // because pages shown later also read nUserHomePageData.
                InitTypeList();//初始化类型
            });

            // The avatar image stays hidden until the avatar component reports that it has loaded.
            uirawImage.gameObject.SetActive(false);
            //头像
            TW_RoomMod.Inst.SetPlayerInfoCache(userId, str =>
            {
                commonAvatarUI.SetData(userId, str,uirawImage, () =>
                {
                    uirawImage.gameObject.SetActive(true);
                });
            });
            if (userId != userData.uid)
            {
                TW_NimMod.Inst.GetTeacherMainInfo(userId.ToString(), Store.userData.uid.ToString());
            }
        }
    }

    private void LoadPhoto(string data, UIImage image1)
    {
        // Scales the loaded image so that it covers at least 750 by 600 while keeping its shape,
        // using the larger of the two ratios. For a 1000 by 400 image the ratios are 0.75 and 1.5,
        // so it becomes 1500 by 600.
        float minWidth = 750f;
        float minHeight = 600f;
        HttpLoad.inst.LoadGif(data,image1,() =>
        {
            //调整大小
            float width = image1.sprite.texture.width;
            float height = image1.sprite.texture.height;
            float wRatio = minWidth / width;
            float hRatio = minHeight / height;
            float targetRatio = Mathf.Max(wRatio, hRatio);
            image1.GetComponent<RectTransform>().sizeDelta = new Vector2(width * targetRatio, height * targetRatio);
        },false);
    }

    private void OnPageChange(int a, object b)
    {
        // The page index leads to its identity and then to its parent type. The sub tag strip, the
        // linked toggles, the sort dropdown and the page data follow in that order. lastTypeId is
        // written last, so RefreshSubTypeUI compares against the previous page.
        object[] param = b as object[];
        int pageIndex = (int)param[0];
        Transform page = param[1] as Transform;

        int typeIdentity = GetTypeIdentityByPageIndex(pageIndex);
        typeId = GetTypeIdByTypeIdentity(typeIdentity);
        
        RefreshSubTypeUI(typeId,pageIndex);
        
        //切换type只影响到页面相关的，如果点击了type里的子type，自动点击了对应页面相关联的type
        HashSet<UIToggle> typeToggles = GetTypeTogglesByPageIndex(pageIndex);
        // Turning on every linked toggle keeps the top strip in step when a sub toggle changes the
        // page; showing page 2 on another user's page turns on both the gift wall toggle and the
        // suit toggle. Inactive toggles, such as hidden spare sub toggles, are skipped.
        if (typeToggles != null && typeToggles.Count > 0)
        {
            foreach (var toggle in typeToggles)
            {
                if (toggle == null)
                {
                    continue;
                }
                if(!toggle.gameObject.activeInHierarchy)
                {
                    continue;
                }
                toggle.isOn = true;
            }
        }
        
        //只有礼物墙有排序功能
        sortDropdown.SafeActive(typeIdentity == allGiftTypeId || typeIdentity == suitGiftTypeId);
        
        PageToByData(pageIndex, page);
        lastTypeId = typeId;
    }

    //刷新子类型UI
    private void RefreshSubTypeUI(int typeId, int pageId)
    {
        // Moving between the two gift pages keeps typeId at 2, so the strip is not rebuilt, and
        // the toggle loop in OnPageChange moves the selection on its own.
        if (lastTypeId == typeId)
        {
            return;
        }
        
        List<MidPageTagResponse> subList = GetSubTypes(typeId);
        
        Transform parent = (m_Cmp["SubTypeContent"] as GameObject).transform;
        // With no sub tags, as on the profile or guardian page, the strip is hidden.
        int num = subList == null ? 0 : subList.Count;
        //刷新
        if (num == 0)
        {
            parent.SafeActive(false);
            return;
        }
        
        //减少Instantiate 与 Destroy 操作
        for (int i = 0; i < num; i++)
        {
            UIToggle toggle;
            // Existing children are relabelled and reused before new ones are made; children
            // beyond the list length are hidden below rather than destroyed.
            if (i < parent.childCount)
            {
                Transform child = parent.GetChild(i);
                toggle = SetTypeItemData(true, child.gameObject, subList[i]);
            }
            else
            {
                toggle = CreateTypeItem(true,subList[i]);
            }
            
            //索引值
            int subTypeIdentity = System.Convert.ToInt32(subList[i].id);
            // The toggle's value becomes its sub tag's page index, so a click goes to that page,
            // and only the toggle whose page equals pageId is switched on. Arriving at page 1 on
            // another user's page, 100 maps to 1 and 101 to 2, so the all-gifts toggle starts on.
            toggle.value = GetPageIndexByTypeIdentity(subTypeIdentity);
            LinkToggle(toggle.value, toggle);//建立关联
            
            //undity只有一个isOn值
            var isOn = toggle.value == pageId;
            toggle.isOn = isOn;
        }

        if (parent.childCount > num)
        {
            for (int i = num; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                child.SafeActive(false);
            }
        }

        parent.SafeActive(true);
    }

    private void PageToByData(int index,Transform page)
    {
        // The index and Transform are saved before the identity check, even for an unknown page,
        // because the sort handler and the refresh callbacks read them.
        _currentPageIndex = index;
        currentPage = page;
        int typeIdentity = GetTypeIdentityByPageIndex(index);
        if (typeIdentity == -1)
        {
            return;
        } 
        switch (typeIdentity)
        {
            // The bottom bar shows on the profile and guardian pages and hides on the gift walls.
            // Profile and guardian data load once, while a gift wall's Open runs on every visit.
            case 0:
                (m_Cmp["UIImage_Bottom"] as GameObject).SafeActive(true);
                UpdateInformationData(page);
                break;
            case 1:
                (m_Cmp["UIImage_Bottom"] as GameObject).SafeActive(true);
                UpdatePatronList(page);
                break;
            case allGiftTypeId:
                (m_Cmp["UIImage_Bottom"] as GameObject).SafeActive(false);
                Debugger.Log("更新全部的礼物");
                UpdateGiftWall(allGiftWall);
                break;
            case suitGiftTypeId:
                (m_Cmp["UIImage_Bottom"] as GameObject).SafeActive(false);
                Debugger.Log("更新套装的礼物");
                UpdateGiftWall(suitGiftWall);
                break;
        }
    }
    
    //更新礼物墙
    private void UpdateGiftWall(GiftWall giftWall)
    {
        Debugger.Log("更新礼物墙");
        giftWall.Open();
    }
    
    
    private void UpdatePatronList(Transform page)
    {
        // The list is fetched only while nRootUserMainPatronData is null; coming back to the page
        // later leaves the UI already filled as it is.
        if (nRootUserMainPatronData == null)
        {
            TW_MyMod.Inst.GetUserEuDemon(userId,(RootUserMainPatronData data) =>
            {
                nRootUserMainPatronData = data;
                var item = page.GetComponent<UIItem>().relatedGameObject;
                SetPatronUI(item);
            });
        }
    }
    
    private void SetPatronUI(GameObject[] item)
    {
        
        var Name = item[5].GetComponent<UIText>();
        var Greed =  item[6].GetComponent<UIText>();
        var Contribution = item[7].GetComponent<UIText>();
        var button = item[12].GetComponent<UIText>();
        // The first entry is the top guardian, shown in the main slot; an empty list shows the
        // placeholder text in its place. The other side of the card always shows the page owner.
        if (nRootUserMainPatronData.data.Count > 0)
        {
            item[2].SetActive(false);
            item[3].SetActive(true);
            item[8].SetActive(false);
            HttpLoad.inst.LoadGifForAvatar(nRootUserMainPatronData.data[0].avatar,
                item[3].GetComponent<UIImage>());
            Name.SetText(nRootUserMainPatronData.data[0].name.SubString(5));
            Contribution.SetText(nRootUserMainPatronData.data[0].score);
        }
        else
        {
            item[2].SetActive(true);
            item[3].SetActive(false);
            item[8].SetActive(true);
            Name.SetText("虚位以待");
            Contribution.SetText("");
        }

        Greed.SetText(nUserHomePageData.nick_name);
        HttpLoad.inst.LoadGifForAvatar(nUserHomePageData.user_photo, item[4].GetComponent<UIImage>());
        // The rank list appears only when there is more than one guardian, since entry 0 is
        // already shown above.
        item[9].SetActive(nRootUserMainPatronData.data.Count>1);
        //启动一个排行榜
        if (nRootUserMainPatronData.data.Count > 1)
        {
            SetPatronRankUI(item[10], item[11]);
        }

        RebuildAllLayout(item[0].GetComponent<RectTransform>());
    }

    private void SetPatronRankUI(GameObject parent, GameObject child)
    {
        // At most 20 entries are used and the loop starts at 1, so the rows carry ranks 2 to num;
        // 25 guardians give rows for ranks 2 to 20. Ranks 2 and 3 get their own background sprite,
        // and later ranks share the _0 sprite.
        var num = nRootUserMainPatronData.data.Count > 20 ? 20 : nRootUserMainPatronData.data.Count;
        //循环创建
        for (int i = 1; i < num; i++)
        {
            if (i <= 19)    //多余20个的过滤掉
            {
                int rank = i + 1;
                GameObject item = GameObject.Instantiate(child);
                var mineItem = item.GetComponent<UIItem>().relatedGameObject;
                int rankNum = rank > 3 ? 0 : rank;
                item.transform.SetParent(parent.transform);
                item.transform.localScale = Vector3.one;
                mineItem[1].GetComponent<UIText>().SetText(nRootUserMainPatronData.data[i].name);
                mineItem[2].GetComponent<UIText>().SetText("贡献值:" +
                    nRootUserMainPatronData.data[i].score);
                mineItem[3].GetComponent<UIText>().SetText(rank.ToString());
                mineItem[6].SetActive(!string.IsNullOrEmpty(nRootUserMainPatronData.data[i].medal));
                mineItem[4].GetComponent<UIImage>().SetSprite($"UserMain_Patron_bg_{rankNum}");
                HttpLoad.inst.LoadGifForAvatar(nRootUserMainPatronData.data[i].avatar,mineItem[0].GetComponent<UIImage>());
                if (!string.IsNullOrEmpty(nRootUserMainPatronData.data[i].medal))
                {
                    HttpLoad.inst.LoadGif(nRootUserMainPatronData.data[i].medal,
                        mineItem[6].GetComponent<UIImage>());
                } 
                HttpLoad.inst.LoadGif(nRootUserMainPatronData.data[i].vip_icon,
                    mineItem[5].GetComponent<UIImage>());
            }
        }
    }

    private void UpdateInformationData(Transform page)
    {
        // Fetched once until Clear, like the guardian list.
        if (nUserMainData == null)
        {
            TW_MyMod.Inst.GetUserHomePageInformation(userId,data =>
            {
                nUserMainData = data;
                var item = page.GetComponent<UIItem>().relatedGameObject;
                SetInfoMationUI(item);
            });
        }
    }

    private void SetInfoMationUI(GameObject[] item)
    {
        var Progress = item[1].GetComponent<UIImage>();
        // VIP progress is the share of the current level's span already earned: (score minus base)
        // over (next minus base). A zero span falls back to next, and a zero next falls back to 1,
        // so the divisor is never zero. With base 100, next 300 and score 160, the bar is 60/200 =
        // 0.3 full and the text asks for 140 more.
        float devoteNeeScore = nUserMainData.vip_info.nextDevoteScore - nUserMainData.vip_info.devoteBaseScore;
        if (devoteNeeScore == 0)
        {
            devoteNeeScore = nUserMainData.vip_info.nextDevoteScore;
        }

        if (devoteNeeScore == 0)
        {
            devoteNeeScore = 1;
        }
        Progress.fillAmount = (nUserMainData.vip_info.devoteScore - nUserMainData.vip_info.devoteBaseScore) / devoteNeeScore;
        int needtime = nUserMainData.vip_info.nextDevoteScore - nUserMainData.vip_info.devoteScore;
        item[2].GetComponent<UIText>().SetText($"还需<color=#ff6691><size=24>{needtime}</size></color>贡献值升级至{nUserMainData.vip_info.nextLevelName}");
        var vipIcon = item[26].GetComponent<UIImage>();
        var vipIconNext = item[27].GetComponent<UIImage>();
        HttpLoad.inst.LoadGif(nUserMainData.vip_info.devoteLevelIcon, vipIcon);
        HttpLoad.inst.LoadGif(nUserMainData.vip_info.nextDevoteLevelIcon, vipIconNext);

        //守护等级
        var item_guard = item[3];
        // The award row shows only when there is at least one award.
        item[28].SetActive(nUserMainData.award.Count > 0);
        if (nUserMainData.award.Count > 0)
        {
            var item_award = item_guard.GetComponent<UIItem>().relatedGameObject;
            SetInfoMationAwardUI(item_award);
        }

        //游戏信息
        var item_nItem = item[4];
        var item_yItem = item[5];
        // The teacher-only item follows is_teacher, and skill count decides between the empty item
        // and the skill rows.
        item[6].SetActive(nUserMainData.is_teacher == 1);
        item_nItem.SetActive(nUserMainData.skill.Count == 0);
        item_yItem.SetActive(nUserMainData.skill.Count > 0);
        // These components are stored in m_Cmp for the skill, voice, user info and charm code, so
        // those keys exist only after this method has run for the profile page.
        m_Cmp["UIText_Personsign"] = item[7].GetComponent<UIText>();
        m_Cmp["UIText_Level"] = item[8].GetComponent<UIText>();
        m_Cmp["UIText_volume"] = item[9].GetComponent<UIText>();
        m_Cmp["UIImage_Play"] = item[10].GetComponent<UIImage>();
        m_Cmp["UIImage_voice0"] = item[11];
        m_Cmp["UIImage_voice1"] = item[12].GetComponent<UIImage>();
        m_Cmp["UIText_job"] = item[14].GetComponent<UIText>();
        m_Cmp["UIText_constellation"] = item[15].GetComponent<UIText>();
        m_Cmp["UIText_interest"] = item[16].GetComponent<UIText>();
        m_Cmp["UIImage_Charm"] = item[17].GetComponent<UIImage>();
        m_Cmp["UIText_Like_Need"] = item[18].GetComponent<UIText>();
        m_Cmp["UIImage_CharmCurrent"] = item[19].GetComponent<UIImage>();
        m_Cmp["UIImage_CharmNext"] = item[20].GetComponent<UIImage>();

        m_Cmp["Sign"] = item[21];
        //show
        m_Cmp["UICharm"] = item[30];
        m_Cmp["UILabel"] = item[31];
        m_Cmp["UIGameType"] = item[32];

        if (nUserMainData.skill.Count == 0)
        {
            (m_Cmp["UIGameType"] as GameObject).SetActive(false);
        }
        else
        {
            (m_Cmp["UIGameType"] as GameObject).SetActive(true);
        }

        if (nUserMainData.skill.Count > 0)
        {
            //游戏技能
            SetGameTypeUI(item_yItem, item[23]);
        }

        SetLabelUI(item[13], item[25]);
        SetUserInfoUI();
        SetCharmUI();

        // Groups are fetched once. The layout is rebuilt again in the callback because the rows
        // arrive after the rebuild below.
        if (_groupList == null)
        {
            TW_MyMod.Inst.GetUserGroupInfo(userId,(List<UserMainGroupDatum> data) =>
            {
                _groupList = data;
                SetGroupUI(item[22], item[24]);
                RebuildAllLayout(item[0].GetComponent<RectTransform>());
            });
        }
        RebuildAllLayout(item[0].GetComponent<RectTransform>());
    }

    private void RebuildAllLayout(RectTransform transform)
    {
        // The root is rebuilt once, then once more for each LayoutGroup found under it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform);
        LayoutGroup[] layoutGroups = transform.GetComponentsInChildren<LayoutGroup>();
        if (layoutGroups != null)
        {
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(transform);
            }
        }
    }

    private void SetGroupUI(GameObject parent, GameObject child)
    {
        // Up to 20 groups get a row; with none, the placeholder sign shows and the group area is
        // hidden.
        if (_groupList != null && _groupList.Count > 0)
        {
            (m_Cmp["Sign"] as GameObject).SetActive(false);
            parent.SetActive(true);
            var num = _groupList.Count > 20 ? 20 : _groupList.Count;
            for (int i = 0; i < num; i++)
            {
                GameObject item = GameObject.Instantiate(child);
                var mineItem = item.GetComponent<UIItem>().relatedGameObject;
                HttpLoad.inst.LoadGif(_groupList[i].groupCover,mineItem[0].GetComponent<UIImage>());      
                mineItem[1].GetComponent<UIText>().SetText(_groupList[i].groupName);
                mineItem[2].GetComponent<UIText>().SetText(_groupList[i].members+_groupList[i].fansName);
                item.transform.SetParent(parent.transform);
                item.transform.localScale = Vector3.one;
            }
        }
        else
        {
            (m_Cmp["Sign"] as GameObject).SetActive(true);
            parent.SetActive(false);
        }
    }

    private void SetLabelUI(GameObject parent, GameObject child)
    {
        // On another user's page with no labels, the whole label section is hidden; the owner
        // always gets the section so the add item stays reachable.
        if (userId != userData.uid)
        {
            if (nUserMainData.label_list == null || nUserMainData.label_list.Count == 0)
            {
                (m_Cmp["UILabel"] as GameObject).SetActive(false);
                return;
            }
        }
        
        // Old children are cleared first, so the refresh callbacks can call this again without
        // duplicating labels.
        Utils.ClearChild(parent.transform);
        for (int i = 0; nUserMainData.label_list != null && i < nUserMainData.label_list.Count; i++)
        {
            GameObject item = GameObject.Instantiate(child);
            var mineItem = item.GetComponent<UIItem>().relatedGameObject;
            mineItem[0].GetComponent<UIButton>().value = i;
            mineItem[1].GetComponent<UIText>().SetText(nUserMainData.label_list[i].label_name);
            item.transform.SetParent(parent.transform);
            item.transform.localScale = Vector3.one;
        }

        if (userId == userData.uid)
        {
            GameObject item = GameObject.Instantiate(child);
            var mineItem = item.GetComponent<UIItem>().relatedGameObject;
            // The owner's extra add item gets controlID 3003, which OnInit routes to
            // OnAddLabelClick.
            mineItem[0].GetComponent<UIButton>().controlID = 3003;
            mineItem[1].GetComponent<UIText>().SetText("+添加标签");
            mineItem[1].GetComponent<UIText>().color = new Color32(79,128,255,255);
            item.transform.SetParent(parent.transform);
            item.transform.localScale = Vector3.one;
        }
    }
    
    private void SetGameTypeUI(GameObject parent, GameObject child)
    {
        item_gametype_List.Clear();
        for (int i = 0; i < nUserMainData.skill.Count; i++)
        {
            GameObject item = GameObject.Instantiate(child);
            var mineItem = item.GetComponent<UIItem>().relatedGameObject;
            // Each skill button's value is its index, which OnGameTypeClick receives as b; skill 0
            // is selected once the rows exist.
            mineItem[0].GetComponent<UIButton>().value = i;
            HttpLoad.inst.LoadGif(nUserMainData.skill[i].app_icon, mineItem[1].GetComponent<UIImage>());
            mineItem[2].GetComponent<UIText>().SetText(nUserMainData.skill[i].game_name);
            item.transform.SetParent(parent.transform);
            item.transform.localScale = Vector3.one;
            item_gametype_List.Add(item);
        }
        SetGameTypeItemUI(0);
    }
    
    private void startPlay(string filepath)
    {
        // PlayEffect calls this back with the file path, and the countdown starts only if the path
        // is the current skill's clip, so a callback for any other clip changes nothing.
        UserMainSkill data = nUserMainData.skill[_currentGameTypeIndex];
        if (filepath == data.speech)
        {
            m_ApplayTime = data.speech_durtion;
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Scale, true, 1, OnApplayTimer);
            (m_Cmp["UIImage_voice0"] as GameObject).SetActive(false);
            Tp<UIImage>.Get(m_Cmp["UIImage_voice1"]).gameObject.SetActive(true);
            Tp<UIImage>.Get(m_Cmp["UIImage_Play"]).SetSprite("UserMain_VolumePause");
        }
    }
    
    public void OnApplayTimer()
    {
        UserMainSkill data = nUserMainData.skill[_currentGameTypeIndex];
        // Each tick takes one off m_ApplayTime and shows it; at 0 the timer is removed and the
        // play icon and full duration come back, so a count of 3 shows 2, 1, 0 and then 3 again.
        // Remote audio is unmuted only when the dialog was opened with UserMainType 1 or DlgFloat
        // is open.
        if (m_Timer != null && m_ApplayTime> 0)
        {
            m_ApplayTime--;
            if (m_ApplayTime < 0)
            {
                m_ApplayTime = 0;
            }
            Tp<UIText>.Get(m_Cmp["UIText_volume"]).SetText(m_ApplayTime + "''");
            if (m_ApplayTime == 0)
            {
                if (UserMainType == 1 || DlgFloat._ins.m_OnOpen)
                {
                   AgoraManager.inst.MuteAllRemoteAudioStreams(false);
                }
                TimerManager.Instance.RemoveTimer(m_Timer);
                m_Timer = null;
                Tp<UIText>.Get(m_Cmp["UIText_volume"]).SetText(data.speech_durtion + "''");
                (m_Cmp["UIImage_voice0"] as GameObject).SetActive(true);
                Tp<UIImage>.Get(m_Cmp["UIImage_voice1"]).gameObject.SetActive(false);
                Tp<UIImage>.Get(m_Cmp["UIImage_Play"]).SetSprite("UserMain_VolumePlay");
            }
        }
    }

    private void OnGameVolumeClick(int a, object b)
    {
        // The timer is removed first in every case. If a clip is counting down (between 0 and its
        // duration), the click stops it and sets the count back to the full duration; that value,
        // like 0, counts as idle, so the next click plays again. An empty clip path or a zero
        // duration shows an error toast instead of playing.
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        
        if(_currentGameTypeIndex<nUserMainData.skill.Count)
        {
            UserMainSkill data = nUserMainData.skill[_currentGameTypeIndex];
            if (m_ApplayTime < data.speech_durtion && m_ApplayTime > 0)
            {
                AgoraManager.inst.StopAllEffects();
                m_ApplayTime = data.speech_durtion;
                (m_Cmp["UIImage_voice0"] as GameObject).SetActive(true);
                Tp<UIImage>.Get(m_Cmp["UIImage_voice1"]).gameObject.SetActive(false);
                Tp<UIImage>.Get(m_Cmp["UIImage_Play"]).SetSprite("UserMain_VolumePlay");
                Tp<UIText>.Get(m_Cmp["UIText_volume"]).SetText(data.speech_durtion + "''");
                if (UserMainType == 1|| DlgFloat._ins.m_OnOpen)
                {
                    AgoraManager.inst.MuteAllRemoteAudioStreams(false);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(data.speech) || data.speech_durtion == 0)
                {
                    UIHallUtils.ShowToast("音频文件有误");
                    return;
                }

                AgoraManager.inst.PlayEffect(data.speech, 0, true, startPlay);
            }
        }
    }

    private void OnGameTypeClick(int a, object b)
    {
        (m_Cmp["UIImage_voice0"] as GameObject).SetActive(true);
        // Switching skills stops any clip and resets the voice icons and count; only a teacher can
        // actually change the selected skill.
        Tp<UIImage>.Get(m_Cmp["UIImage_voice1"]).gameObject.SetActive(false);
        Tp<UIImage>.Get(m_Cmp["UIImage_Play"]).SetSprite("UserMain_VolumePlay");
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_ApplayTime = 0;
        m_Timer = null;
        AgoraManager.inst.StopAllEffects();
        if (nUserMainData.is_teacher == 1)
        {
            // b is the skill index taken from the button's value.
            int index = Convert.ToInt32(b);
            SetGameTypeItemUI(index);
        }
    }

    private void SetGameTypeItemUI(int index)
    {
        _currentGameTypeIndex = index;
        // The highlight appears only for teachers; when is_teacher is not 1, every row shows the
        // unselected sprite.
        for (int i = 0; i < item_gametype_List.Count; i++)
        {
            item_gametype_List[i].GetComponent<UIItem>()
                .relatedGameObject[0].GetComponent<UIImage>()
                .SetSprite(index == i && nUserMainData.is_teacher == 1 ? "UserMain_Juxing1" : "UserMain_Juxing0");
        }

        if (nUserMainData.is_teacher == 1)
        {
            string desc = nUserMainData.skill[index].desc;
            // An empty field shows the owner a coloured prompt to fill it in and shows others a
            // not-filled note.
            string text = userId == userData.uid ? "<color=#4F80FF>去填写</color>" : "未填写";
            string Desctext = (string.IsNullOrEmpty(desc) ? text : desc);
            Tp<UIText>.Get(m_Cmp["UIText_Personsign"]).SetText("个性签名: " + Desctext);

            string Grading = nUserMainData.skill[index].grading;
            string GradingText = (string.IsNullOrEmpty(Grading) ? text : Grading);
            Tp<UIText>.Get(m_Cmp["UIText_Level"]).SetText("段位: " + GradingText);
            Tp<UIText>.Get(m_Cmp["UIText_volume"]).SetText(nUserMainData.skill[index].speech_durtion + "''");
        }
    }

    private void SetUserInfoUI()
    {
        // Uses the same placeholder rule as the skill fields, for profession, constellation and
        // interest.
        string text = userId == userData.uid ? "<color=#4F80FF>去填写</color>" : "未填写";
        string ProfessionText = nUserMainData.user_info.profession;
        string JobText = (string.IsNullOrEmpty(ProfessionText) ? text : ProfessionText);
        Tp<UIText>.Get(m_Cmp["UIText_job"]).SetText("职业: " + JobText);
        string ConstellationText = nUserMainData.user_info.constellation;
        string ConstellationTextText = (string.IsNullOrEmpty(ConstellationText) ? text : ConstellationText);
        Tp<UIText>.Get(m_Cmp["UIText_constellation"]).SetText("星座: " + ConstellationTextText);
        string InterestText = nUserMainData.user_info.interest;
        string InterestTextText = (string.IsNullOrEmpty(InterestText) ? text : InterestText);
        Tp<UIText>.Get(m_Cmp["UIText_interest"]).SetText("兴趣: " + InterestTextText);
    }

    private void SetCharmUI()
    {
        (m_Cmp["UICharm"] as GameObject).SetActive(nUserMainData.charm != null);
        if (nUserMainData.charm != null)
        {
            var Progress = Tp<UIImage>.Get(m_Cmp["UIImage_Charm"]);
            // Uses the same progress formula and zero-span fallbacks as the VIP bar, on charm
            // scores; the whole charm section is hidden when charm is null.
            float nextCharmNeeScore = nUserMainData.charm.nextTotal - nUserMainData.charm.charmBaseScore;
            if (nextCharmNeeScore == 0)
            {
                nextCharmNeeScore = nUserMainData.charm.nextTotal;
            }

            if (nextCharmNeeScore == 0)
            {
                nextCharmNeeScore = 1;
            }
            
            Progress.fillAmount = (nUserMainData.charm.charmScore - nUserMainData.charm.charmBaseScore) / nextCharmNeeScore;
            int needtime = nUserMainData.charm.nextTotal - nUserMainData.charm.charmScore;
            Tp<UIText>.Get(m_Cmp["UIText_Like_Need"]).SetText(
                $"还需<color=#ff6691><size=24>{needtime}</size></color>魅力值升级至{nUserMainData.charm.nextCharmName}");
            var charmIcon = Tp<UIImage>.Get(m_Cmp["UIImage_CharmCurrent"]);
            var charmNext = Tp<UIImage>.Get(m_Cmp["UIImage_CharmNext"]);
            HttpLoad.inst.LoadGif(nUserMainData.charm.tempCharmLevel, charmIcon);
            HttpLoad.inst.LoadGif(nUserMainData.charm.nextCharmIconNew, charmNext);
        }
    }

    private void SetInfoMationAwardUI(GameObject[] item_award)
    {
        // Each child slot shows one award in order. Slots past the award count are hidden, and
        // awards beyond the number of slots are not shown. Each icon is sized to fit within 118 by
        // 58 once it loads, and the label joins name, "x", num and unit.
        for (int i = 0; i < item_award.Length; i++)
        {
            UserMainAward data = i < nUserMainData.award.Count ? nUserMainData.award[i] : null;
            if (data != null)
            {
                item_award[i].SetActive(true);
                var mineItem = item_award[i].GetComponent<UIItem>().relatedGameObject;
                UIImage icon = mineItem[0].GetComponent<UIImage>();
                HttpLoad.inst.LoadGif( data.icon,icon,() =>
                {
                    float width = icon.sprite.texture.width;
                    float height = icon.sprite.texture.height;
                    float setWidth, setHeight;
                    Utils.SetImageMaxSize(width, height, 118f, 58f, out setWidth, out setHeight);
                    //修改icon的width,height数据
                    icon.GetComponent<RectTransform>().sizeDelta = new Vector2(setWidth, setHeight);
                });              
                mineItem[1].GetComponent<UIText>().SetText($"{data.name}x{data.num}{data.unit}");
            }
            else
            {
                item_award[i].SetActive(false);
            }
        }
    }

    private void SetMainDataUI()
    {
        HttpLoad.inst.LoadGifForAvatar(nUserHomePageData.user_photo, Tp<UIImage>.Get(m_Cmp["Head"]));
        // The name passes through SubString(8). A sex of 1 picks the blue colour and gender icon
        // 1, and any other value picks pink and icon 2. On the owner's page the sign gets the edit
        // sprite appended, matching the owner-only sign editing.
        Tp<UIText>.Get(m_Cmp["Name"]).SetText(nUserHomePageData.nick_name.SubString(8));
        Tp<UIText>.Get(m_Cmp["Age"]).SetText(nUserHomePageData.age.ToString());
        ((Image)Tp<UIImage>.Get(m_Cmp["Male"])).color =
            (nUserHomePageData.sex == 1 ? new Color32(39, 181, 254, 255) : new Color32(255, 148, 171, 255));
        Tp<UIImage>.Get(m_Cmp["Gender"]).SetSprite(nUserHomePageData.sex == 1 ? "icon_meet_gender_1" : "icon_meet_gender_2");
        HttpLoad.inst.LoadGif(nUserHomePageData.vip_icon, Tp<UIImage>.Get(m_Cmp["Vip"]));
        Tp<UIText>.Get(m_Cmp["Id"]).SetText(nUserHomePageData.uid + "    " + nUserHomePageData.city);
        Tp<UIText>.Get(m_Cmp["Fensi"]).SetText(nUserHomePageData.fans_num + "粉丝");
        Tp<UIText>.Get(m_Cmp["Dianzan"]).SetText(nUserHomePageData.like_num + "点赞");
        
        string userSign = nUserHomePageData.desc;
        if (userId == userData.uid)
        {
            userSign += " <sprite name=\"usemain_bi\">";
        }
        Tp<UITextMeshPro>.Get(m_Cmp["UserSign"]).SetText(userSign);   
    }

    private HashSet<UIToggle> GetTypeTogglesByPageIndex(int pageIndex)
    {
        HashSet<UIToggle> typeToggles;
        // Returns null when no toggle was linked to the page.
        if (typeToggleDict.TryGetValue(pageIndex,out typeToggles))
        {
            return typeToggles;
        }
        return null;
    }

    private int GetTypeIdByTypeIdentity(int typeIdentity)
    {
        // Sub tags map to their parent and top tags to themselves: 101 gives 2, and 1 gives 1.
        int typeId;
        if (identity_typeId_Dict.TryGetValue(typeIdentity,out typeId))
        {
            return typeId;
        }
        return typeIdentity;
    }

    private bool IsSubType(int typeIdentity)
    {
        // True only for ids that GetSubTypes recorded as sub tags, which here means 100 and 101.
        return typeIdentity != GetTypeIdByTypeIdentity(typeIdentity);
    }
    
    private int GetTypeIdentityByPageIndex(int pageIndex)
    {
        int pageTypeIdentity;
        // -1 marks a page with no identity, and PageToByData stops on it.
        if (pageIndex_identityDict.TryGetValue(pageIndex,out pageTypeIdentity))
        {
            return pageTypeIdentity;
        }
        return -1;
    }

    private int GetPageIndexByTypeIdentity(int typeIdentity)
    {
        int identity;
        // -1 when the identity has no page; in RefreshSubTypeUI that would become a toggle value
        // of -1.
        if (identity_pageIndexDict.TryGetValue(typeIdentity,out identity))
        {
            return identity;
        }
        return -1;
    }
    
}
