/*
 * Drives the pet window. Open stores the GetPetInfoResponse passed as param and pushes the
 * window's name onto UINameStack. OnInit caches the prefab's related objects by fixed index, binds
 * button and page events, and slides the pop-up in from below. OnShow closes at once when there is
 * no pet data; otherwise it subscribes to four named events and asks TW_PetMod for the lottery
 * pool list. Pet data flows through RefreshPetInfo into the header, the monthly experience bar,
 * the daily vitality stars, the buttons and the pet animation, while a pool list arriving at
 * RefreshPetLottery builds one page per pool. _currentPageIndex is set by swipes and the arrow
 * buttons, and it picks which pool and daily level the reward dialogs receive.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Sirenix.Utilities;
using TMPro;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宠物窗口
/// </summary>
public class DlgPet : DlgBase
{
    /// <summary>
    /// Single shared instance, used the same way this file opens DlgPetTaskReward._ins and
    /// DlgPetRename._ins.
    /// </summary>
    public static  DlgPet _ins = new DlgPet(); 
    
    /// <summary>
    /// Latest pet info, set by Open and replaced by the "UI_RefreshPetInfo" handler. Most methods
    /// read it without a null check, so they rely on OnShow having closed the window when it is
    /// null.
    /// </summary>
    private GetPetInfoResponse _getPetInfoData;
    /// <summary>
    /// Rest position of the pop-up, read in OnInit. The slide-in, the slide-out and OnHide all
    /// offset from it.
    /// </summary>
    private Vector2 _popWindowOriginalPos;

    private UIImage _bg;                               //背景图
    private UIImage _petLevelIcon;                     //宠物等级图标
    private Transform _popWindowTransform;             //弹出窗口容器
    private UIText _petName;                           //宠物名字
    private GameObject _nameEdit;                      //宠物名字编辑按钮
    private Transform _petExperience;                  //月度经验进度
    private UIText _dailyActivityValue;                //当日活力文本
    private Transform _dailyActivityLevel;             //当日活力等级容器
    private GameObject _svgaComponentPrefab;           //svga预制体物体
    private PageMgr _pageView;                         //分页组件
    private GameObject _childPagePrefab;               //pageview子节点预制体物体
    private GameObject _pageContent;                   //pageview子节点容器
    private GameObject _toggleGroup;                   //小圆点组
    private int _currentPageIndex;                     //分页页签索引
    /// <summary>
    /// Holds Count - 1 of the last pool list, so it is the highest valid page index rather than a
    /// count.
    /// </summary>
    private int _maxPageIndex;                         //分页页签总数
    private RectTransform _panelTrf;           //panel rectTransform
    /// <summary>
    /// Index into the SVGA URL list. ShowPetAnim resets it to 0 for each new animation, and the
    /// PlaySvga callback in LoopPlaySvgaAnimArray advances it.
    /// </summary>
    private int _playSvgaIndex;                        //播放svga
    private GameObject _currentSvgaGo;                 //当前svagiGo
    private PlayVapVideo _petVideo;                    //宠物视频
    /// <summary>
    /// Set only by RefreshPetLottery. Both reward buttons index it with _currentPageIndex, so they
    /// need a pool list to have arrived first.
    /// </summary>
    private List<PetLotteryPoolList> _petLotteryPoolLists;  //宠物奖池列表
    private SvgaComponent _giftBoxSvga;                // 等级宝箱svga
    private UIButton _boxBtn;                          //提示领取等级宝箱
    private UIButton _callBtn;                         //召唤宠物按钮
    private UIButton _criticBtn;                         //暴击按钮
    private GameObject _freeFeedTip;                    //免费喂食
    private Transform _pet;                              //宠物物体
    private GameObject _petShadow;               //宠物阴影

    public override void Open(System.Action closeF,Transform trs, object param)
    {
        //宠物数据接收
        if (param != null)
        {
            // A null param keeps the previous response. A param of another type sets the field to
            // null, and OnShow then closes the window.
            _getPetInfoData = param as GetPetInfoResponse;
        }
        LoadPrefab("DlgPet", closeF, trs);
        // The window's name goes on the shared UI stack so that NativeBackBtnEvent reacts only
        // while this window is the top entry; DoTweenOutAndClose pops it again.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        _panelTrf = go.transform.rectTransform();
        // Zero offsets stretch the panel to fill its parent's rect exactly; RefreshPetView
        // reapplies the same values.
        _panelTrf.offsetMin = new Vector2(0, 0);
        _panelTrf.offsetMax  = new Vector2(0, 0);
        // Every field below is taken from a fixed position in relatedGameObject, so the order of
        // those objects in the prefab must match these indices.
        GameObject[] gos = m_Dlg.relatedGameObject;
        _popWindowTransform = gos[0].transform;
        _bg = gos[1].GetComponent<UIImage>();
        _petLevelIcon = gos[2].GetComponent<UIImage>();
        _petName = gos[3].GetComponent<UIText>();
        _nameEdit = gos[4];
        _petExperience = gos[5].transform;
        _dailyActivityValue = gos[6].GetComponent<UIText>();
        _dailyActivityLevel = gos[7].transform;
        _svgaComponentPrefab = gos[8];
        _pageView = gos[9].GetComponent<PageMgr>();
        _childPagePrefab = gos[10];
        _pageContent = gos[11];
        _toggleGroup = gos[12];
        _petVideo = gos[13].GetComponent<PlayVapVideo>();
        // Indices 14 and 15 are read out of order here: the box button is index 15 and its SVGA is
        // index 14.
        _boxBtn = gos[15].GetComponent<UIButton>();
        _giftBoxSvga = gos[14].GetComponent<SvgaComponent>();
        _callBtn = gos[16].GetComponent<UIButton>();
        _criticBtn = gos[17].GetComponent<UIButton>();
        _freeFeedTip = gos[18];
        _pet = gos[19].transform;
        _petShadow = gos[20];
        #region 事件绑定
        //手势
        SetEvent((int)AssetEventID.E_PAGE_CHANGE, (int)UIEventID.E_PAGE_Move, OnPageChange);
        //关闭窗口
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_BTN_CLICK, OnCloseBtnClick);
        //向左页面翻页
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Left_Page_Btn_CLICK, OnLeftPageBtnClick);
        //向右页面翻页
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Right_Page_Btn_CLICK, OnRightPageBtnClick);
        //编辑宠物名字
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Edit_Btn_CLICK, OnEditNameBtnClick);
        //召唤宠物
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Call_Btn_CLICK, OnCallPet);
        //活动规则
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Rule_Btn_CLICK, OnRuleBtnClick);
        //领取活力值奖励
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_DailyActivity_Btn_CLICK, OnDailyActivityBtnClick);
        //奖励详情
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_RewardDetail_Btn_CLICK, OnRewardDetailBtnClick);
        //活动排行
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Rank_Btn_CLICK, OnRankBtnClick);
        //喂食
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Feeding_Btn_CLICK, OnFeedingBtnClick);
        //抽奖记录
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_Lottery_Btn_CLICK, OnLotteryBtnClick);
        //抽奖暴击记录
        SetEvent((int)AssetEventID.E_BTN_BEGINDRAG, (int)UIEventID.E_LotteryCritical_Btn_CLICK, OnLotteryCriticalBtnClick);
        #endregion
        
        // Records the rest position before moving the window. The slide-in starts 1100 units below
        // it and, after 0.2 seconds, ends 35 units above it.
        _popWindowOriginalPos = _popWindowTransform.localPosition;
        _popWindowTransform.rectTransform().localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 1100f);
        _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y + 35f, 0.2f);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes each of the four handlers added in OnShow, so a hidden window stops reacting to
        // pet events.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetLottery", RefreshPetLottery);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshPetInfo", RefreshPetInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OpenPetRenamePage", OpenRenamePage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshPetView", RefreshPetView);
        // Returns the pop-up to the same off-screen offset of 1100 units that the slide-in starts
        // from.
        _popWindowTransform.localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 1100f);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Without pet data nothing can be drawn, so the window closes before subscribing to any
        // event.
        if (_getPetInfoData == null)
        {
            Close();
            return;
        }
        //事件添加
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetLottery", RefreshPetLottery);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshPetInfo", RefreshPetInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OpenPetRenamePage", OpenRenamePage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshPetView", RefreshPetView);
        // Pages are built only when RefreshPetLottery receives a List<PetLotteryPoolList>, not by
        // this call itself.
        IxsaRa.Singleton<TW_PetMod>.Inst.GetPetLotteryPoolList();
        RefreshPetInfo();
    }
    /// <summary>
    /// 设置pageView
    /// </summary>
    private void RefreshPetLottery(object b)
    {
        // Payloads that are null or not a List<PetLotteryPoolList> are ignored, and the current
        // pages stay as they are.
        if (b == null) return;
        var contentList = b as List<PetLotteryPoolList>;
        if (contentList != null)
        {
            _petLotteryPoolLists = contentList;
            // Upper bound for OnRightPageBtnClick; an empty list gives -1.
            _maxPageIndex  = contentList.Count - 1;
            // Empties both the page manager and its page list before rebuilding, so a refresh
            // replaces the pages instead of adding to them.
            _pageView.Clear();
            _pageView.pageLst.Clear();
            for (int i = 0; i < contentList.Count; i++)
            {
                var itemdata = contentList[i];
                // Each page is a copy of the hidden template, activated and registered with
                // PageMgr under its list index i.
                GameObject pageGo = GameObject.Instantiate(_childPagePrefab, _pageContent.transform);
                pageGo.SetActive(true);
                _pageView.AddChild(i,pageGo.transform);
                UIItem pageItem = pageGo.GetComponent<UIItem>();
                // Page i reads daily.levelMap[i], so levelMap is indexed in step with the pool
                // list. The float cast keeps the division from truncating; for example, vitality
                // 3000 against a level value of 50000 gives 0.06.
                float progress = (float)_getPetInfoData.daily.vitality / Convert.ToInt32(_getPetInfoData.daily.levelMap[i].vitality);//每日活力值除以对应等级的每日活力值得到进度条的值
                // Zero or tiny progress is raised to 0.0056 so the slider still shows a sliver.
                if (progress <= 0.0056) //最小进度值为0.0056f
                {
                    progress = 0.0056f;
                }
                if (itemdata.showProcess)
                {
                    pageItem.relatedGameObject[1].SetActive(true);
                    pageItem.relatedGameObject[1].GetComponent<UISlider>().value = progress;
                    // Below 10000 the raw vitality is shown. The target is integer-divided by
                    // 10000 and has any remainder dropped, so 50000 shows as 5w and 15000 as 1w.
                    if (_getPetInfoData.daily.vitality < 10000)
                    {
                        pageItem.relatedGameObject[4].GetComponent<UIText>().SetText(_getPetInfoData.daily.vitality + "/"+Convert.ToInt32(_getPetInfoData.daily.levelMap[i].vitality) /10000 +"w");
                    }
                    else
                    {
                        // From 10000 up, vitality is shown in units of 10000 with two decimals;
                        // for example, 23456 becomes 2.35w.
                        double Wan = ((double)_getPetInfoData.daily.vitality/10000.00);
                        string a = Wan.ToString("F2"); 
                        pageItem.relatedGameObject[4].GetComponent<UIText>().SetText(a + "w/" + Convert.ToInt32(_getPetInfoData.daily.levelMap[i].vitality) /10000 +"w");
                    }
                }
                else
                {
                    pageItem.relatedGameObject[1].SetActive(false);
                }
                pageItem.relatedGameObject[2].GetComponent<UIText>().SetText(itemdata.title);//奖池名称
                // At most five award icons are made per page. Each is a copy of item object 0
                // placed under object 3, with its picture loaded from the award's pic URL.
                if (itemdata.awards.Count >= 5)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        GameObject icon = GameObject.Instantiate(pageItem.relatedGameObject[0], pageItem.relatedGameObject[3].transform);
                        icon.SetActive(true);
                        HttpLoad.inst.LoadGif(itemdata.awards[j].pic,icon.transform.Find("UIImage").GetComponent<UIImage>());
                    }
                }
                else
                {
                    for (int j = 0; j < itemdata.awards.Count; j++)
                    {
                        GameObject icon = GameObject.Instantiate(pageItem.relatedGameObject[0], pageItem.relatedGameObject[3].transform);
                        icon.SetActive(true);
                        HttpLoad.inst.LoadGif(itemdata.awards[j].pic,icon.transform.Find("UIImage").GetComponent<UIImage>());
                    }
                }
            }

            // Opens on the page whose star equals the pet's poolLevel; FindIndex gives -1 when
            // none matches, and that value goes to Page2Index unchanged.
            int index = contentList.FindIndex(p => p.star == _getPetInfoData.poolLevel);
            _pageView.Page2Index(index, true);
        }
    }
    
    /// <summary>
    /// Handler for "UI_RefreshPetInfo". It re-requests the pool list for any non-null payload but
    /// redraws only when the payload is a GetPetInfoResponse.
    /// </summary>
    private void RefreshPetInfo(object b)
    {
        if (b == null)  return;
        _getPetInfoData =b as GetPetInfoResponse;
        IxsaRa.Singleton<TW_PetMod>.Inst.GetPetLotteryPoolList();
        if (_getPetInfoData != null)
        {
            RefreshPetInfo();
        }
    }
    /// <summary>
    /// 设置宠物信息
    /// </summary>
    private void RefreshPetInfo()
    {
       //背景图
       HttpLoad.inst.LoadGif(_getPetInfoData.bgImg, _bg);
       //宠物级别图标
       HttpLoad.inst.LoadGif(_getPetInfoData.levelIcon, _petLevelIcon);
       //宠物名字
       _petName.SetText(_getPetInfoData.name);
       //编辑按钮
       _nameEdit.SetActive(_getPetInfoData.canEditName);
       //月经验信息
       ShowPetExperienceProgress();
       //日活力
       if (_getPetInfoData.daily.vitality < 10000)
       {
           _dailyActivityValue.SetText(_getPetInfoData.daily.vitality + "");
       }
       else
       {
           // From 10000 up, vitality is divided by 10000 and shown with two decimals plus "w"; for
           // example, 123456 becomes 12.35w.
           double Wan = ((double)_getPetInfoData.daily.vitality/10000.00);
           string a = Wan.ToString("F2"); 
           _dailyActivityValue.SetText(a+"w");
       }
       //日活力级别
       ShowDailyActivityLevel();
       //宝箱领取提示按钮
       _boxBtn.gameObject.SetActive(!string.IsNullOrEmpty(_getPetInfoData.lotteryPoolBox));
       // Moves the box button to the last sibling so it draws above the other children of its
       // parent.
       _boxBtn.transform.SetAsLastSibling();
       // The lotteryPoolBox string is played as the box SVGA, and the button above is shown only
       // when that string is non-empty.
       if (!string.IsNullOrEmpty(_getPetInfoData.lotteryPoolBox))
           _giftBoxSvga.PlaySvga(_getPetInfoData.lotteryPoolBox);
        
       //召唤按钮
       _callBtn.gameObject.SetActive(_getPetInfoData.transformedEntry);
        
        //暴击
        
        _criticBtn.gameObject.SetActive(_getPetInfoData.criticButton);
        
        //免费喂食
        _freeFeedTip.SetActive(_getPetInfoData.freeFeeding);
        //宠物svga动画
        ShowPetAnim();
    }

    /// <summary>
    /// 展示播放宠物动画
    /// </summary>
    private void ShowPetAnim()
    {
        // A null or empty petAnimation list leaves the current animation as it is.
        List<string> animUrls = _getPetInfoData.petAnimation;
        if (animUrls != null && animUrls.Count > 0)
        {
            var spList = animUrls;
            
            // The previous SVGA object is destroyed first, so repeated refreshes do not stack pet
            // animations.
            if (_currentSvgaGo != null)
            { 
                GameObject.Destroy(_currentSvgaGo);
                _currentSvgaGo = null;
            }
            // The first URL decides the player. A .svga ending uses an SVGA copy with the shadow
            // switched on; anything else plays only that first URL in the video player, together
            // with petAnimationVap.
            if (spList[0].EndsWith(".svga"))
            { 
                _petVideo.gameObject.SetActive(false);
                _petShadow.SetActive(true);
                // The SVGA template is copied under the pop-up container, so it moves with the
                // slide tweens.
                _currentSvgaGo = GameObject.Instantiate(_svgaComponentPrefab, _popWindowTransform);
                _currentSvgaGo.gameObject.SetActive(true);
                _playSvgaIndex = 0;
                // Several URLs go to the cycling player; a single URL goes to
                // LoopPlaySvgaAnimOnce.
                if (spList.Count > 1)
                {
                    LoopPlaySvgaAnimArray(spList,_currentSvgaGo);
                }
                else
                {
                    LoopPlaySvgaAnimOnce(spList,_currentSvgaGo);
                }

            }
            else
            {
                string url = spList[0];
                Debugger.Log("ShowChatRoomPet url:" + url);
                _petVideo.gameObject.SetActive(true);
                _petVideo.Play(url, _getPetInfoData.petAnimationVap);
            }
        }
    }
    /// <summary>
    /// 循环player列表中所有Svga
    /// </summary>
    /// <param name="animUrls"></param>
    /// <param name="svga"></param>
    private void LoopPlaySvgaAnimArray(List<string> animUrls, GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        // The chain stops once the SVGA object has been destroyed, as happens when ShowPetAnim
        // replaces it, so pending callbacks do not play on it.
        if (!svga.SafeIsUnityNull())
        {
            var svgaComponent = svga.GetComponent<SvgaComponent>();
            if (_playSvgaIndex < animUrls.Count)
            {
                // Plays the current URL and, in the callback passed to PlaySvga, moves to the next
                // index and calls this method again. (index + 1) % Count == 0 wraps the index to 0
                // after the last URL, so three URLs play 0, 1, 2, 0 and so on.
                svgaComponent.PlaySvga(animUrls[_playSvgaIndex], null, 1, () =>
                {
                    if ((_playSvgaIndex + 1) % animUrls.Count == 0)
                    {
                        _playSvgaIndex = 0;
                        LoopPlaySvgaAnimArray(animUrls, svga);
                    }
                    else
                    {
                        _playSvgaIndex++;
                        LoopPlaySvgaAnimArray(animUrls, svga);
                    }
                });
            }
        }
    }
    /// <summary>
    /// 播放列表svga中所有Svga只播放一次
    /// </summary>
    private void LoopPlaySvgaAnimOnce(List<string> animUrls, GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        if (!svga.SafeIsUnityNull())
        {
            var svgaComponent = svga.GetComponent<SvgaComponent>();
            // Plays only the URL at _playSvgaIndex, which ShowPetAnim has just set to 0.
            svgaComponent.PlaySvga(animUrls[_playSvgaIndex]);
        }
    }

    /// <summary>
    /// 展示月度经验进度
    /// </summary>
    private void ShowPetExperienceProgress()
    {
      
            int curLevel = _getPetInfoData.month.level;//月级别
            int curMonthActivityValue = _getPetInfoData.month.vitality;//月活力值
            // The bar shows progress toward the next level, so the entry looked up is level + 1.
            var currentLevelData = _getPetInfoData.month.levelMap.Find(a => a.level == curLevel + 1);
            var currentLevelDataIndex = _getPetInfoData.month.levelMap.FindIndex(a => a.level == curLevel + 1);
            if (currentLevelData!=null)
            {
                // The next level's vitality is split into ten equal steps, one per child slider.
                // For example, with 5000 needed and 2300 held, each step is 500, four sliders are
                // full and the fifth is at 300/500 = 0.6.
                int levelSplit = Convert.ToInt32(currentLevelData.vitality) / 10;//月升级所需要的活力值除以10就是10个间隔
                int needFillUpCount = curMonthActivityValue / levelSplit;
                int remainder = curMonthActivityValue % levelSplit;
                for (int i = 0; i < needFillUpCount; i++)
                {
                    _petExperience.GetChild(i).GetComponent<UISlider>().value = 1;
                }

                _petExperience.GetChild(needFillUpCount).GetComponent<UISlider>().value = remainder / (float)levelSplit;
            }
            else
            {
                // When there is no next-level entry, a level of 5 or above fills all ten sliders;
                // below 5 the sliders are left as they were.
                if(_getPetInfoData.month.level>=5)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        _petExperience.GetChild(i).GetComponent<UISlider>().value = 1;
                    }
                    return;
                }
            }
    }
    
    /// <summary>
    /// 展示日活力级别
    /// </summary>
    private void ShowDailyActivityLevel()
    {
        // Needs at least three levelMap entries, read as the thresholds for three, four and five
        // stars; otherwise no star changes.
        if (_getPetInfoData.daily !=null && _getPetInfoData.daily.levelMap != null && _getPetInfoData.daily.levelMap.Count>=3)
        {
            int curDailyActivityValue = _getPetInfoData.daily.vitality;
            int threeStarValue = Convert.ToInt32(_getPetInfoData.daily.levelMap[0].vitality);//3星活力对应的值
            int fourStarValue = Convert.ToInt32(_getPetInfoData.daily.levelMap[1].vitality);//4星活力对应的值
            int fiveStarValue = Convert.ToInt32(_getPetInfoData.daily.levelMap[2].vitality);//5星活力对应的值
            // Reaching the first threshold lights three stars, the second four, and the third all
            // five. Stars are only ever set bright here.
            if (curDailyActivityValue >= threeStarValue && curDailyActivityValue < fourStarValue)
            {
                _dailyActivityLevel.GetChild(0).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(1).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(2).GetComponent<UIImage>().SetSprite("start_bright");
            }
            else if (curDailyActivityValue >= fourStarValue && curDailyActivityValue < fiveStarValue)
            {
                _dailyActivityLevel.GetChild(0).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(1).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(2).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(3).GetComponent<UIImage>().SetSprite("start_bright");
            }
            else if (curDailyActivityValue >= fiveStarValue)
            {
                _dailyActivityLevel.GetChild(0).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(1).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(2).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(3).GetComponent<UIImage>().SetSprite("start_bright");
                _dailyActivityLevel.GetChild(4).GetComponent<UIImage>().SetSprite("start_bright");
            }   
        }
    }
    /// <summary>
    /// 左右滑动切换对应的小红点
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnPageChange(int a, object b)
    {
        // The payload is an object array whose first element is the new page index. It becomes the
        // current page, and the matching dot in the toggle group is turned on.
        object[] p = b as object[];
        if (p == null) return;
        int index = (int)p[0];
        _currentPageIndex = index;
        var toggleTransform = _toggleGroup.transform.GetChild(index);
        if (toggleTransform != null)
        {
            toggleTransform.GetComponent<UIToggle>().isOn = true;
        }
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnCloseBtnClick(int a, object b)
    {
        DoTweenOutAndClose();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // Acts on the back key only while this window's name is on top of UINameStack; otherwise
        // it does nothing.
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0,null);
        }
       
    }

    private void DoTweenOutAndClose()
    {
        // Slides the pop-up 1100 units below its rest position over 0.3 seconds, then closes it.
        // The name is popped only if it is still the top entry, and TopUIName then moves to the
        // next entry when one is left.
        DOTween.Sequence().Append(_popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y - 1100f, 0.3f)).AppendCallback(() =>
        {
            Close();
            if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }).Play();
    }
    /// <summary>
    /// 翻页到上一页
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnLeftPageBtnClick(int a, object b)
    {
        // Stops at the first page. Swipes in OnPageChange write the same counter, so the arrows
        // continue from the page that was swiped to.
        _currentPageIndex--;
        if (_currentPageIndex < 0)
        {
            _currentPageIndex = 0;
        }
        _pageView.Page2Index(_currentPageIndex, false);
    }
    /// <summary>
    /// 翻页到下一页
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnRightPageBtnClick(int a, object b)
    {
        // Stops at _maxPageIndex, the last page index set by RefreshPetLottery.
        _currentPageIndex++;
        if (_currentPageIndex > _maxPageIndex)
        {
            _currentPageIndex = _maxPageIndex;
        }
        _pageView.Page2Index(_currentPageIndex, false);
    }
    /// <summary>
    /// 修改名字按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnEditNameBtnClick(int a, object b)
    {
        // Only asks TW_PetMod whether renaming is allowed; the rename dialog is opened by
        // OpenRenamePage when "UI_OpenPetRenamePage" fires.
        IxsaRa.Singleton<TW_PetMod>.Inst.CheckCanRename();
    }
    /// <summary>
    /// 召唤宠物按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnCallPet(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetChangeGetList(true);
    }
    /// <summary>
    /// 规则说明按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnRuleBtnClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRule();
    }
    /// <summary>
    /// 获得日活力值按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnDailyActivityBtnClick(int a, object b)
    {
        //进入宠物任务，领取奖励页面
        //需要传入的数据，当前页签的award列表,dailyData
        List<Award> petRewardAwardList = _petLotteryPoolLists[_currentPageIndex].awards;
        MaxMap dailyMaxMap = _getPetInfoData.daily.maxMap;
        // Level is read from daily.levelMap at the same index as the pool page. IsShowScroolAnim
        // is true here, which is the only difference from the data OnRewardDetailBtnClick builds.
        PetTaskRewardData petTaskRewardData = new PetTaskRewardData
        {
            AwardList = petRewardAwardList,
            Diamond = _getPetInfoData.daily.diamond,
            Giver = _getPetInfoData.daily.giver,
            Fleet = _getPetInfoData.daily.fleet,
            Confess = _getPetInfoData.daily.confess,
            Feeding = _getPetInfoData.daily.feeding,
            MaxMapData = dailyMaxMap,
            IsShowScroolAnim = true,
            Level = _getPetInfoData.daily.levelMap[_currentPageIndex].level
        };
        DlgPetTaskReward._ins.Open(null, null, petTaskRewardData);
    }
    /// <summary>
    /// 奖励详情按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnRewardDetailBtnClick(int a, object b)
    {
        List<Award> petRewardAwardList = _petLotteryPoolLists[_currentPageIndex].awards;
        MaxMap dailyMaxMap = _getPetInfoData.daily.maxMap;
        // Same data as OnDailyActivityBtnClick except that IsShowScroolAnim is false; both read
        // the pool list and levelMap at _currentPageIndex.
        PetTaskRewardData petTaskRewardData = new PetTaskRewardData
        {
            AwardList = petRewardAwardList,
            Diamond = _getPetInfoData.daily.diamond,
            Giver = _getPetInfoData.daily.giver,
            Fleet = _getPetInfoData.daily.fleet,
            Confess = _getPetInfoData.daily.confess,
            Feeding = _getPetInfoData.daily.feeding,
            MaxMapData = dailyMaxMap,
            IsShowScroolAnim = false,
            Level = _getPetInfoData.daily.levelMap[_currentPageIndex].level
        };
        DlgPetTaskReward._ins.Open(null, null, petTaskRewardData);
    }
    /// <summary>
    /// 活动排行按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnRankBtnClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRankList(1,true);
    }
    /// <summary>
    /// 喂食按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnFeedingBtnClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetFeedingPayList(true);
    }
    /// <summary>
    /// 抽奖记录按键
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnLotteryBtnClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.GetExchangePayList(true);
    }
    
    /// <summary>
    /// 抽奖暴击记录按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnLotteryCriticalBtnClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetChatroomLotteryCriticalLog();
    }
        
    /// <summary>
    /// 打开宠物改名页面
    /// </summary>
    /// <param name="b"></param>
    private void OpenRenamePage(object b)
    {
        // Passes the current pet response to the rename dialog.
        DlgPetRename._ins.Open(null, null, _getPetInfoData);
    }

    private void RefreshPetView(object b)
    {
        // Re-stretches the panel to its parent with zero offsets, as OnInit does.
        _panelTrf.offsetMin = new Vector2(0, 0);
        _panelTrf.offsetMax = new Vector2(0, 0);
    }
}
