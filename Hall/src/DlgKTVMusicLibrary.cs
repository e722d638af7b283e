/*
 * Drives a KTV song dialog with two pages and a playback bar: page 0 is the song library and page
 * 1 is the list of ordered songs, and the bar shows the current song with stop and volume
 * controls. Open records the starting page. OnInit binds the prefab's relatedGameObject slots to
 * fields and event ids to handlers. OnShow slides the panel in, fetches the room's song type
 * labels and then moves to the stored page. Page switches, search edits and
 * "UI_UpdateMusicLibrary" events run UpdatePage, which asks TW_MusicPlayerMod or TW_KTVMod for
 * data and feeds two recycling lists. Those lists call back for each visible row, where KTVLibItem
 * and KTVOriderItem components are attached once and refreshed.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using Object = UnityEngine.Object;

public class DlgKTVMusicLibrary : DlgBase
{
    /// <summary>
    /// One shared dialog instance, so fields keep their values between opens; OnHide resets the tag
    /// selection and label objects for this reason.
    /// </summary>
    public static DlgKTVMusicLibrary _ins = new DlgKTVMusicLibrary();

    private List<GameObject> _pageItems = new List<GameObject>();
    /// <summary>
    /// Tabs in child order, so tab i lines up with page i in OnPageChange.
    /// </summary>
    private List<UIToggle> _optionItems = new List<UIToggle>();
    private List<GameObject> _pageList = new List<GameObject>();
    public List<int> pageIndex = new List<int>();
    public List<int> pageTotal = new List<int>();

    private RectTransform _bottomAnchor;
    private UIUpdateableScrollingList _libContainer;
    private UIUpdateableScrollingList _orderedContainer;
    private GameObject playContainer;
    private UISlider soundSlider;
    private bool soundOperated = false;
    private UIText titleText;
    private UIText singerText;
    private UIText progressText;

    /// <summary>
    /// False until the library list has been reset for the current keyword; a keyword change clears
    /// it so the next result replaces the list instead of updating it.
    /// </summary>
    private bool libLoaded;
    /// <summary>
    /// Set on the first visit to the ordered page and never cleared here, so later visits only
    /// update that list in place.
    /// </summary>
    private bool orderedLoaded;
    private string searchKeyWord;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // A non-null param must be a boxed int page index (0 library, 1 ordered); any other type
        // throws on the cast.
        if (param != null)
        {
            _CurrentToggleIndex = (int) param;
        }
        else
        {
            _CurrentToggleIndex = 0;
        }
        LoadPrefab("DlgKTVMusicLibrary", closeF, trs);
    }

    private PageMgr _pageView;
    private UIScrollView _uiScroll;

    override public void OnInit(GameObject Go)
    {
        var relatedGameObject = m_Dlg.relatedGameObject;
        // Slot 0 is the sliding bottom panel that InitUI and DoCloseAnimation move.
        _bottomAnchor = relatedGameObject[0].GetComponent<RectTransform>();

        var toggleContainer = relatedGameObject[1].GetComponent<Transform>();
        _optionItems = new List<UIToggle>();
        // Only children with a UIToggle become tabs, so other children take no tab index.
        for (var i = 0; i < toggleContainer.childCount; i++)
        {
            var child = toggleContainer.GetChild(i);
            var toggle = child.GetComponent<UIToggle>();
            if (toggle != null)
            {
                _optionItems.Add(toggle);
            }
        }

        _pageView = relatedGameObject[2].GetComponent<PageMgr>();
        // Both order-count labels come from the UIButtonList child of the tab container;
        // UpdatePage writes the same text to each.
        _TxtOrder0 = relatedGameObject[1].transform.Find("UIButtonList").GetComponent<UIItem>().relatedGameObject[1]
            .GetComponent<UIText>();
        _TxtOrder1 = relatedGameObject[1].transform.Find("UIButtonList").GetComponent<UIItem>().relatedGameObject[2]
            .GetComponent<UIText>();

        var containerT = relatedGameObject[3].GetComponent<Transform>();
        _pageItems = new List<GameObject>();
        for (var i = 0; i < containerT.childCount; i++)
        {
            var child = containerT.GetChild(i).gameObject;
            if (child != null)
            {
                _pageItems.Add(child);
            }
        }
        // Page child 0 holds the library list and child 1 the ordered list, matching indexes 0 and
        // 1 in UpdatePage.
        _libContainer = _pageItems[0].GetComponentInChildren<UIUpdateableScrollingList>();
        _orderedContainer = _pageItems[1].GetComponentInChildren<UIUpdateableScrollingList>();

        playContainer = relatedGameObject[4];
        titleText = relatedGameObject[5].GetComponent<UIText>();
        singerText = relatedGameObject[6].GetComponent<UIText>();
        soundSlider = relatedGameObject[7].GetComponent<UISlider>();
        soundOperated = false;
        // The volume slider starts hidden; OnSoundBtnClick shows or hides it afterwards.
        soundSlider.gameObject.SetActive(soundOperated);

        _SreachLabelParent = relatedGameObject[8].transform; 

        // Parks the panel a full screen height down so it stays off screen until InitUI slides it
        // up.
        _bottomAnchor.anchoredPosition = new Vector3(0, -Screen.height, 0);
        _orderedContainer.itemNoMore.GetChild(0).gameObject.SetActive(false);

        // Event ids bind widgets to handlers: -1 close, 200 to 202 playback controls, 250 search
        // input, 101 page view, and LIB_REFRESH and ORDERED_REFRESH for the two lists' row and
        // load-more callbacks.
        SetEvent((int)UIEventType.UI_Click, -1, OnCloseButtonClick);
        SetEvent((int) UIEventType.UI_Same_Toggle, TOGGLE_TYPE_CLICKED, OnToggleTypeClick);
        SetEvent((int)UIEventType.UI_Same_Toggle, TOGGLE_LABEL_CLICKED, _OnLabelToggleClick);
        SetEvent((int)UIEventType.UI_PageViewChangeIndex, 101, OnPageChange);
        SetEvent((int)UIEventType.UI_Click, 200, OnStopBtnClick);
        SetEvent((int)UIEventType.UI_Click, 201, OnSoundBtnClick);
        SetEvent((int) UIEventType.UI_Slider_value, 202, OnSoundSliderDrag);

        SetEvent((int) UIEventType.UI_ValueChanged, 250, OnSearchValueChanged);

        SetEvent((int)UIEventType.UI_Update_Item, LIB_REFRESH, OnLibItemUpdate);
        SetEvent((int) UIEventType.UI_Update_More, LIB_REFRESH, OnLibLoadMore);
        SetEvent((int) UIEventType.UI_Update_Item, ORDERED_REFRESH, OnOrderItemUpdate);
    }
    

    void OnSearchValueChanged(int arg1, object arg2)
    {
        // Only a changed keyword clears libLoaded, so the next search result resets the list;
        // entering the same text again keeps the current list and updates it.
        if (searchKeyWord!=(string)arg2)
        {
            libLoaded = false;
        }
        searchKeyWord = (string)arg2;
        TW_MusicPlayerMod.Inst.UpdateSearchKeyword(searchKeyWord);
        // The boxed 0 is ignored by UpdatePage, which refreshes whatever page _CurrentToggleIndex
        // names.
        UpdatePage(0);
        Debugger.Log("OnSearchValueChanged = "+searchKeyWord);
        // Tag labels show only while the search box is empty, because an empty keyword means
        // browsing by tag.
        _SreachLabelParent.gameObject.SetActive(string.IsNullOrEmpty(searchKeyWord));
    }

    void OnSoundSliderDrag(int arg1, object arg2)
    {
        Debugger.Log("OnSoundSliderDrag:"+ soundSlider.value);
        TW_MusicPlayerMod.Inst.AdjustVolume(soundSlider.value);
    }

    private void OnSoundBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnSoundBtnClick");
        // Slider visibility follows the player's songVolumeAdjusting flag, not the local
        // soundOperated field.
        TW_MusicPlayerMod.Inst.songVolumeAdjusting = !TW_MusicPlayerMod.Inst.songVolumeAdjusting;
        soundSlider.gameObject.SetActive(TW_MusicPlayerMod.Inst.songVolumeAdjusting);
    }

    void OnStopBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnStopBtnClick");
        TW_MusicPlayerMod.Inst.ClickStop();
    }

    void OnLibLoadMore(int arg1, object arg2)
    {
        // Load-more pulls from the same source as the list shown: the selected tag or the full
        // list when there is no keyword, keyword search otherwise. The fourth UpdatePage argument
        // is !c for the first two and always false for search.
        if (string.IsNullOrEmpty(searchKeyWord))
        {
            if (_TagSelectedIndex != -1)
            {
                TW_MusicPlayerMod.Inst.GetMoreTagSearchSongList((a, b, c) => { _libContainer.UpdatePage(a, b, c, !c); });
            }
            else
            {
                TW_MusicPlayerMod.Inst.GetMoreSongList((a, b, c) => { _libContainer.UpdatePage(a, b, c, !c); });
            }
        }
        else
        {
            TW_MusicPlayerMod.Inst.GetMoreSearchSongList((a, b, c) => { _libContainer.UpdatePage(a, b, c, false); });
        }
    }

    void OnLibItemUpdate(int a,object b)
    {
        // b is an object[] holding the row index and the row Transform.
        object[] list = b as object[];
        int idx = (int)list[0];
        Transform item = (Transform)list[1];
        YinsudaSongData ysd = null;
        // No keyword reads the tag results, a keyword reads the search results; an index past the
        // data's end leaves the row as it was.
        if (string.IsNullOrEmpty(searchKeyWord))
        {
            if (idx < TW_MusicPlayerMod.Inst.yingsudaTagSearchData.Count)
            {
                ysd = TW_MusicPlayerMod.Inst.yingsudaTagSearchData[idx];
            }
        }
        else
        {
            if (idx < TW_MusicPlayerMod.Inst.yinsudaSearchData.Count)
            {
                ysd = TW_MusicPlayerMod.Inst.yinsudaSearchData[idx];
            }
        }
        
        if (ysd == null)
        {
            return;
        }
        // Rows are recycled, so the component is added on first use and reused for later indexes.
        KTVLibItem libItem = item.gameObject.GetComponent<KTVLibItem>();
        if (libItem == null)
        {
            libItem = item.gameObject.AddComponent<KTVLibItem>();
        }
        libItem.Refresh(ysd);
    }

    void OnOrderItemUpdate(int a, object b)
    {
        object[] list = b as object[];
        int idx = (int)list[0];
        Transform item = (Transform)list[1];
        // Indexes OrderSongInfos directly, relying on the count UpdatePage gave the list; a null
        // entry leaves the row unchanged.
        SongInfo si = TW_KTVMod.Inst.OrderSongInfos[idx];
        if (si==null)
        {
            return;
        }
        KTVOriderItem orderItem = item.gameObject.GetComponent<KTVOriderItem>();
        if (orderItem == null)
        {
            orderItem = item.gameObject.AddComponent<KTVOriderItem>();
        }
        orderItem.Refresh(si);
    }

    

    void InitUI()
    {
        // Starts the panel exactly its own height below rest, then tweens it to 0 in 0.25 s with
        // an InBack ease after a 0.01 s delay.
        _bottomAnchor.anchoredPosition = new Vector3(0, -_bottomAnchor.rect.height, 0);
        _bottomAnchor.DOAnchorPosY(0, (float)0.25, false).SetEase(Ease.InBack).SetDelay((float)0.01);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // The next open starts on tag 0, which _UpdateSearchLabels then highlights.
        _TagSelectedIndex = 0;
        _SearchLabelConfigs.Clear();
        LE_Event_Mgr.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePage);

        if (_SearchLabelItems != null)
        {
            // Destroys the cloned labels; the template at child 0 of the label parent is not in
            // this list and survives for the next build.
            foreach (var se in _SearchLabelItems)
            {
                se.Destroy();
            }
            _SearchLabelItems.Clear();
        }
        LE_Event_Mgr.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        LE_Event_Mgr.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        // Syncs the slider to the player's current volume before the panel appears.
        soundSlider.value = TW_MusicPlayerMod.Inst.GetVolume();
        InitUI();

        // Labels are built from the current room's song types, and the page move waits in this
        // callback until they exist.
        TW_KTVMod.Inst.GetSongTypeList(TW_RoomMod.Inst.RoomInfo.Cid, (infos) =>
        {
            _SearchLabelConfigs = infos;
            _UpdateSearchLabels();
            _pageView.Page2Index(_CurrentToggleIndex,true);
        });

        
    }

    /// <summary>
    /// Refreshes the order counts, the current page's list and the now-playing text. The argument
    /// is ignored, so this serves both as an event handler and a direct call.
    /// </summary>
    void UpdatePage(object list)
    {
        bool hasSongInfo = TW_KTVMod.Inst.OrderSongInfos.Count > 0;
        // With 3 ordered songs both labels read "已点 (3)"; with none, just "已点".
        _TxtOrder0.SetText(hasSongInfo? string.Format("已点 ({0})", TW_KTVMod.Inst.OrderSongInfos.Count):"已点");
        _TxtOrder1.SetText(hasSongInfo ? string.Format("已点 ({0})", TW_KTVMod.Inst.OrderSongInfos.Count) : "已点");
        switch (_CurrentToggleIndex)
        {
            case 0:
                // With an empty keyword, reloads the stored tag by calling the label handler with
                // that index; otherwise reruns the keyword search.
                if (string.IsNullOrEmpty(searchKeyWord))
                {
                    _OnLabelToggleClick(-1, _TagSelectedIndex);
                }
                else
                {
                    TW_MusicPlayerMod.Inst.GetSearchSongList((a, b, c) =>
                    {
                        // The first result after a reset rebuilds the list from the top; later
                        // results update it in place.
                        if (!libLoaded)
                        {
                            _libContainer.ResetContentInViewList(a, b, c);
                            libLoaded = true;
                        }
                        else
                        {
                            _libContainer.UpdatePage(a, b, c);
                        }
                    });
                }
                break;
            case 1:
                // The first visit builds the ordered list with the current order count; later
                // visits update it in place.
                if (!orderedLoaded)
                {
                    orderedLoaded = true;
                    _orderedContainer.ResetContentInViewList(true, TW_KTVMod.Inst.OrderSongInfos.Count);
                }
                else
                {
                    _orderedContainer.UpdatePage(true, TW_KTVMod.Inst.OrderSongInfos.Count);
                }
                break;
            default:
                break;
        }
        // Falls back to placeholder title and singer text when no song is current.
        if (TW_MusicPlayerMod.Inst.curYinsudaSongData!=null)
        {
            titleText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.name;
            singerText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.singer;
        }
        else
        {
            titleText.text = "暂无歌曲";
            singerText.text = "歌手";
        }
    }

    void OnCloseButtonClick(int a, object b)
    {
        DoCloseAnimation();
    }

    void DoCloseAnimation()
    {
        // Slides the panel down by its own height in 0.25 s; Close is appended so it runs only
        // after the tween ends.
        Sequence openSeq = DOTween.Sequence();
        var ease = Ease.OutBack;
        openSeq.Append(_bottomAnchor.DOAnchorPosY(-_bottomAnchor.rect.height, (float)0.25, false).SetEase(ease))
               .AppendCallback(delegate {
                   Close();
               }).Play();
    }

    void OnToggleTypeClick(int a, object b)
    {
        // b is the tab's toggle value; Convert.ToInt32 accepts any boxed numeric type or numeric
        // string.
        int index = Convert.ToInt32(b);
        _CurrentToggleIndex = index;
        _pageView.Page2Index(index,true);
    }

    /// <summary>
    /// 监听页面切换的回调
    /// </summary>
    private void OnPageChange(int a, object b)
    {
        // b is an object[] whose first item is the new page index. An index within the tab count
        // turns that tab on and loads the page. The loop then shows relatedGameObject[2] only on
        // the selected tab and [1] on the rest, so an out-of-range index leaves every tab in its
        // [1] state.
        object[] objs = b as object[];
        int index = (int)objs[0];
        if (_optionItems.Count > index)
        {
            _optionItems[index].isOn = true;
            PageTo(index);
        }
        for (int i = 0; i < _optionItems.Count; i++)
        {
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[1].SetActive(i != index);
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[2].SetActive(i == index);
        }
    }

    /// <summary>
    /// 点击页面切换按钮时
    /// </summary>
    private void PageTo(int index)
    {
        // Stored before the refresh because UpdatePage switches on it.
        _CurrentToggleIndex = index;
        Debugger.Log($"PageTo -> {index}");
        UpdatePage(null);
    }
    /// <summary>
    /// 设置UI的可触摸状态
    /// </summary>
    public void SetUIState(UIState state)
    {
        // Does nothing while m_Dlg is null.
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }

    //===================================搜索标签

    private const int TOGGLE_TYPE_CLICKED = 4000;
    /// <summary>
    /// These ids must match the ids the tab toggles, label toggles and lists send.
    /// </summary>
    private const int TOGGLE_LABEL_CLICKED = 4001;
    private const int LIB_REFRESH = 301;
    private const int ORDERED_REFRESH = 302;

    private List<SongTypeInfo> _SearchLabelConfigs = new List<SongTypeInfo>();

    /// <summary>
    /// 0 is the library page and 1 the ordered page; any other value makes UpdatePage refresh only
    /// the counts and the now-playing text.
    /// </summary>
    private int _CurrentToggleIndex;

    private Transform _SreachLabelParent;
    private List<SearchLabelItem> _SearchLabelItems;
    /// <summary>
    /// Index into _SearchLabelItems of the highlighted tag; OnLibLoadMore treats -1 as no tag.
    /// </summary>
    private int _TagSelectedIndex;
    private UIText _TxtOrder0;
    private UIText _TxtOrder1;

    /// <summary>
    /// Builds one label per song type by cloning child 0 of the label parent as a template. Clone i
    /// gets i as its toggle value, so clicking it reports i, and the clone matching
    /// _TagSelectedIndex starts highlighted. It replaces the list reference without destroying
    /// earlier clones; OnHide does that.
    /// </summary>
    private void _UpdateSearchLabels()
    {
        _SearchLabelItems = new List<SearchLabelItem>(4);
        GameObject labelTemp = _SreachLabelParent.GetChild(0).gameObject;
        for (int i = 0; i < _SearchLabelConfigs.Count; i++)
        {
            SongTypeInfo songTypeInfo = _SearchLabelConfigs[i];

            GameObject go = Object.Instantiate(labelTemp);
            go.SetActive(true);
            go.transform.SetParent(_SreachLabelParent);
            go.transform.localScale = Vector3.one;
            SearchLabelItem labelItem = new SearchLabelItem(go,
                songTypeInfo.Name,
                songTypeInfo.SubType, i);
            _SearchLabelItems.Add(labelItem);
            labelItem.OnSelected(i == _TagSelectedIndex);

        }
    }

    private void _OnLabelToggleClick(int a, object b)
    {
        // With no song types there is no label to select and nothing to fetch.
        if (_SearchLabelConfigs == null || _SearchLabelConfigs.Count == 0)
        {
            return;
        }
        // An index that matches no label unhighlights all labels and fetches nothing.
        int index = Convert.ToInt32(b);

        for (int i = 0; i < _SearchLabelItems.Count; i++)
        {
            SearchLabelItem item = _SearchLabelItems[i];
            item.OnSelected(i == index);
            if (i == index)
            {
                _TagSelectedIndex = i;

                // Fetches the tag's songs by its SubType for the current room and passes !hasMore
                // as the list's fourth argument.
                TW_MusicPlayerMod.Inst.GetSongListByType(TW_RoomMod.Inst.RoomInfo.Cid, item.Type, (ret, count, hasMore) =>
                {
                    // libLoaded is not cleared on a tag change, so after the first load, switching
                    // tags updates the list in place.
                    if (!libLoaded)
                    {
                        _libContainer.ResetContentInViewList(ret, count, hasMore, !hasMore);
                        libLoaded = true;
                    }
                    else
                    {
                        _libContainer.UpdatePage(ret, count, hasMore, !hasMore);
                    }
                });
            }
        }
    }


}

/// <summary>
/// Wraps one cloned tag label. It keeps the name and song type, writes the name, and stores the
/// index as the UIToggle value so a click reports it.
/// </summary>
public class SearchLabelItem
{
    private readonly GameObject _Obj;
    private readonly UIItem _UIItem;
    private readonly Image _Bg;
    private readonly UIText _Txt;
    private readonly string _Name;
    private readonly int _Type;

    public string Name => _Name;

    public int Type => _Type;

    /// <summary>
    /// Selected labels get the first background and text colors; unselected labels get the second
    /// pair.
    /// </summary>
    private readonly Color _SelectedBgColor = new Color(0.376f, 0.749f, 1);
    private readonly Color _UnSelectedBgColor = new Color(0.973f, 0.969f, 0.992f);
    private readonly Color _SelectTxtColor = new Color(1, 1, 1);

    private readonly Color _UnSelectTxtColor = new Color(0.631f, 0.604f, 0.773f);

    public SearchLabelItem(GameObject obj, string name, int type, int index)
    {
        _Obj = obj;
        _Name = name;
        _Type = type;
        _UIItem = obj.GetComponent<UIItem>();
        _Bg = _UIItem.relatedGameObject[0].gameObject.GetComponent<Image>();
        _Txt = _UIItem.relatedGameObject[1].gameObject.GetComponent<UIText>();
        _Txt.text = name;
        obj.GetComponent<UIToggle>().value = index;
    }

    public void OnSelected(bool selected)
    {
        _Bg.color = selected ? _SelectedBgColor : _UnSelectedBgColor;
        _Txt.color = selected ? _SelectTxtColor : _UnSelectTxtColor;
    }
    
    public void Destroy()
    {
        Object.Destroy(_Obj);
    }
}

/// <summary>
/// Shows one avatar under a node whose child is named head; a null or empty url hides the node
/// instead of loading.
/// </summary>
public class HeadItem
{
    private readonly GameObject _Go;
    private readonly UIImage _Icon;

    public HeadItem(GameObject go)
    {
        _Go = go;
        _Icon = go.transform.Find("head").GetComponent<UIImage>();
    }

    public void SetHead(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            _Go.SetActive(true);
            HttpLoad.inst.LoadGif(url, _Icon);
        }
        else
        {
            _Go.SetActive(false);
        }
    }

    public void Destroy()
    {
        Object.Destroy(_Go);
    }
}

/// <summary>
/// Ordered-list row added on first use by OnOrderItemUpdate; Awake caches slots 1 to 5 of the row's
/// UIItem and hides the avatar until Refresh.
/// </summary>
public class KTVOriderItem : MonoBehaviour
{
    private UIItem _UIItem;
    private UIText _TxtTitle;
    private UIText _TxtSingerName; 
    private GameObject _AudioAnim;
    private UIButton _BtnDel;
    private UIButton _BtnCancel;
    private HeadItem _HeadItem;


    void Awake()
    {
        _UIItem = this.gameObject.GetComponent<UIItem>();
        _TxtTitle = _UIItem.relatedGameObject[1].GetComponent<UIText>();
        _TxtSingerName = _UIItem.relatedGameObject[2].GetComponent<UIText>();
        _AudioAnim = _UIItem.relatedGameObject[3];
        _BtnDel = _UIItem.relatedGameObject[4].GetComponent<UIButton>();
        _HeadItem = new HeadItem(_UIItem.relatedGameObject[5]);
        _HeadItem.SetHead(null);
    }

    void OnDestroy()
    {
        _HeadItem = null;
    }

    public void Refresh(SongInfo songInfo)
    {
        // isPlaying drives the highlight colors and the audio animation; playingSelf only triggers
        // the layout rebuild below.
        bool isPlaying = TW_KTVMod.Inst.IsPlaying(songInfo.order_id);
        bool playingSelf = TW_MusicPlayerMod.Inst.IsSongOrdered(songInfo.song_code);

        // Rows are recycled, so old listeners are removed before this song's delete action is
        // bound.
        _BtnDel.onClick.RemoveAllListeners();
        _BtnDel.onClick.AddListener(() =>
        {
            UIHallUtils.ShowDynamicMessageBox("通知", $"确认删除《{songInfo.name}》?", () =>
            {
                // The button stays disabled until DeleteSong calls back, whatever the result,
                // which blocks repeat deletes meanwhile.
                _BtnDel.interactable = false;
                TW_KTVMod.Inst.DeleteSong(songInfo.order_id, (ret) =>
                {
                    _BtnDel.interactable = true;
                });
            }, "确定", null, "取消");
        });

        _TxtTitle.text = songInfo.name;
        _TxtSingerName.text = songInfo.singer;
        _TxtTitle.color = isPlaying ? new Color32(122, 99, 234, 255) : new Color32(45, 45, 45, 255);
        _TxtSingerName.color = isPlaying ? new Color32(122, 99, 234, 255) : new Color32(196, 196, 196, 255);
        _AudioAnim.SetActive(isPlaying);
        _HeadItem.SetHead(songInfo.avatar);
        if (playingSelf)
        {
            // Rebuilds the layout around the audio animation at once so it reflects the
            // animation's new visibility this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_AudioAnim.transform.parent.rectTransform());
        }
        _BtnDel.gameObject.SetActive(true);
    }
}

/// <summary>
/// Library row: shows a song, one avatar per existing order of it, and an order button or, once
/// TW_KTVMod holds a stored order for the song, a cancel button.
/// </summary>
public class KTVLibItem : MonoBehaviour
{
    private UIItem _UIItem;
    private GameObject _HeadTemplate;
    private UIText _TxtTitle; 
    private UIText _TxtSingerName; 
    private GameObject _AudioAnim;
    private UIButton _BtnLoad;
    private UIButton _BtnCancel;
    private GameObject _HeadParent;
    private List<HeadItem> _HeadList = new List<HeadItem>();

    void Awake()
    {
        _UIItem = this.gameObject.GetComponent<UIItem>();
        _TxtTitle = _UIItem.relatedGameObject[1].GetComponent<UIText>();
        _TxtSingerName = _UIItem.relatedGameObject[2].GetComponent<UIText>();
        _AudioAnim = _UIItem.relatedGameObject[3];
        _BtnLoad = _UIItem.relatedGameObject[4].GetComponent<UIButton>();
        _BtnCancel = _UIItem.relatedGameObject[5].GetComponent<UIButton>();
        _HeadParent = _UIItem.relatedGameObject[6];

        // The Mask child is the avatar template; it stays hidden and is only cloned.
        _HeadTemplate = _HeadParent.transform.Find("Mask").gameObject;
        _HeadTemplate.SetActive(false);
    }

    /// <summary>
    /// Destroys the cloned avatars; the template is never in _HeadList.
    /// </summary>
    void OnDestroy()
    {
        foreach (var head in _HeadList)
        {
            head.Destroy();
        }
        _HeadList.Clear();
    }

    /// <summary>
    /// Pools avatars to the order count, hiding extras rather than destroying them and cloning
    /// missing ones. With 3 pooled and 1 order, heads 2 and 1 hide and head 0 shows; with 1 pooled
    /// and 3 orders, 2 clones are added and all 3 show.
    /// </summary>
    private void _SetSongInfos(List<SongInfo> songInfos)
    {
        if (_HeadList.Count > songInfos.Count)
        {
            for (int i = _HeadList.Count - 1; i >= songInfos.Count; i--)
            {
                _HeadList[i].SetHead(null);
            }
        }
        var count = songInfos.Count - _HeadList.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = Object.Instantiate(_HeadTemplate);
                go.SetActive(true);
                go.transform.SetParent(_HeadParent.transform);
                go.transform.localScale = Vector3.one;
                _HeadList.Add(new HeadItem(go));
            }
        }

        for (int i = 0; i < songInfos.Count; i++)
        {
            SongInfo songInfo = songInfos[i];
            _HeadList[i].SetHead(songInfo.avatar);
        }
    }

    public void Refresh(YinsudaSongData yinsudaSong)
    {
        bool isPlaying = TW_KTVMod.Inst.IsPlaying(yinsudaSong.song_code);
        _BtnLoad.onClick.RemoveAllListeners();
        // On success the song is stored with TW_KTVMod, which is what FindOrderYinsudaSongData
        // checks further down.
        _BtnLoad.onClick.AddListener(() =>
        {
            TW_KTVMod.Inst.OrderSong(yinsudaSong.song_code, (ret) =>
            {
                if (ret)
                {
                    TW_KTVMod.Inst.AddOrderYinsudaSongData(yinsudaSong);
                }
                else
                {
                    Debugger.LogError($"点歌失败 ：name={yinsudaSong.name} song_code={yinsudaSong.song_code}");
                }
            });
        });

        _TxtTitle.text = yinsudaSong.name;
        _TxtSingerName.text = yinsudaSong.singer;
        _TxtTitle.color = isPlaying ? new Color32(122, 99, 234, 255) : new Color32(45, 45, 45, 255);
        _TxtSingerName.color = isPlaying ? new Color32(122, 99, 234, 255) : new Color32(196, 196, 196, 255);

        List<SongInfo> songInfos = TW_KTVMod.Inst.GetOrderSongInfosBySongCode(yinsudaSong.song_code);
        _SetSongInfos(songInfos);
        _AudioAnim.SetActive(isPlaying);

        // A stored order swaps the order button for the cancel button.
        var opItem = TW_KTVMod.Inst.FindOrderYinsudaSongData(yinsudaSong.song_code);
        if (opItem != null)
        {
            _BtnLoad.gameObject.SetActive(false);
            _BtnCancel.gameObject.SetActive(true);
            _BtnCancel.onClick.RemoveAllListeners();
            _BtnCancel.onClick.AddListener(() =>
            {
                // Cancel deletes only the player's own order of this song; if none is found the
                // click does nothing.
                SongInfo selfSongInfo = TW_KTVMod.Inst.FindSelfOrderSongInfo(yinsudaSong.song_code);
                if (selfSongInfo!=null)
                {
                    _BtnCancel.interactable = false;
                    TW_KTVMod.Inst.DeleteSong(selfSongInfo.order_id, (ret) =>
                    {
                        _BtnCancel.interactable = true;
                    });
                }
            });
        }
        else
        {
            _BtnLoad.gameObject.SetActive(true);
            _BtnCancel.gameObject.SetActive(false);
        }
    }
}
