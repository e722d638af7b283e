/*
 * Drives the background-music dialog on top of the TW_MusicPlayerMod.Inst player. OnInit takes
 * widgets from the prefab's relatedGameObject array by fixed index, and it binds each control to a
 * player call. Each OnShow subscribes to library updates and reloads. The reload's callbacks
 * rebuild one toggle and one scrolling page per recommended tab and then per song sheet, recording
 * each source's id in pageKey at the same index. Rows are filled on demand from bgmTableMap under
 * that key. _currentToggleIndex ties the selected toggle, the visible page and UpdatePage
 * together, and OnHide removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Agora.Rtc;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;
using IxsaRa;
using Debug = UnityEngine.Debug;

public class DlgBgmWindow : DlgBase
{
    // 播放器容器
    private GameObject playContainer;

    /// <summary>
    /// The slider's parent panel is shown or hidden together with the player's songVolumeAdjusting
    /// flag.
    /// </summary>
    private UISlider soundSlider;
    private bool soundOperated;

    // 标题
    private UIText titleText;

    // 歌手
    private UIText singerText;

    // 播放按钮
    private GameObject resumeBtn;

    // 暂停按钮
    private GameObject pauseBtn;

    // 原唱开关
    private GameObject playOriginal;

    // 伴唱开关
    private GameObject playAccompany;

    // 唱片旋转图
    private RectTransform gramophoneRecord;

    //倒计时
    private GmTimer _gmTimer;

    // 加载失败模块
    private GameObject loadFailed;

    // 加载缓冲
    private GameObject loadingEffect;

    /// <summary>
    /// _optionItems[i], _pageItems[i] and pageKey[i] describe the same tab: its toggle, its song
    /// list, and the tab or sheet id used as the bgmTableMap key. Toggles and pages are pooled and
    /// reused across refreshes.
    /// </summary>
    private List<UIToggle> _optionItems = new List<UIToggle>();
    private List<UIUpdateableScrollingList> _pageItems = new List<UIUpdateableScrollingList>();
    private List<int> pageKey = new List<int>();

    // 页面类型切换器
    private PageMgr _pageView;

    private UIScrollView _uiScroll;
    /// <summary>
    /// Index of the selected tab into those lists. Toggle clicks and page changes set it, and
    /// UpdatePage and row clicks read it.
    /// </summary>
    private int _currentToggleIndex;
    private ToggleGroup toggleGroup;

    private GameObject toggleItemPrefab;
    private Transform toggleContainer;
    private GameObject listItemPrefab;
    private Transform listContainer;
    
    // 播放列表容器
    private GameObject playlistContainer;

    // 播放列表
    private UIText playlistCount;
    private UIUpdateableScrollingList playlistPage;
    
    /// <summary>
    /// Shared instance that other code uses to open the dialog.
    /// </summary>
    public static DlgBgmWindow _ins = new DlgBgmWindow();

    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgBgmWindow", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        // The indices are fixed by the prefab layout; arr[0] is not read here.
        GameObject[] arr = m_Dlg.relatedGameObject;
        toggleContainer = arr[1].GetComponent<Transform>();
        _pageView = arr[2].GetComponent<PageMgr>();
        listContainer = arr[3].GetComponent<Transform>();

        playContainer = arr[4];
        titleText = arr[5].GetComponent<UIText>();
        singerText = arr[6].GetComponent<UIText>();
        soundSlider = arr[7].GetComponent<UISlider>();
        resumeBtn = arr[8];
        pauseBtn = arr[9];
        playOriginal = arr[10];
        playAccompany = arr[11];

        toggleGroup = arr[12].GetComponent<ToggleGroup>();
        toggleItemPrefab = arr[13];
        listItemPrefab = arr[14];

        playlistContainer = arr[15];
        playlistCount = arr[16].GetComponent<UIText>();
        playlistPage = arr[17].GetComponent<UIUpdateableScrollingList>();
        
        // The playlist overlay and the volume panel both start hidden.
        playlistContainer.SetActive(false);
        
        soundOperated = false;
        soundSlider.transform.parent.gameObject.SetActive(false);

        SetEvent((int)EImageButton.ECLOSE, -1, OnCloseButtonClick);

        SetEvent((int)EImageButton.EUITOGGLE, (int)EImageButton.ETOGTYPE, OnToggleTypeClick);
        SetEvent((int)UTEventType.EUT_PAGECLICK, (int)EImageButton.ETABPAGE, OnPageChange);

        // 设置音量大小
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ESOUNDBTN, OnSoundBtnClick);
        SetEvent((int)EImageButton.EUIDRAG, (int)EImageButton.ESOUNDSLIDER, OnSoundSliderDrag);

        // 上一首
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ELASTBTN, OnLastBtnClick);
        // 下一首
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ENEXTBTN, OnNextBtnClick);
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ERESUMEBTN, OnResumeBtnClick);
        // 暂停
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.EPAUSEBTN, OnPauseBtnClick);
        // 原唱/伴唱切换
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.EORIGINALSWITCH, OnOriginalSwitchClick);
        // 播放列表
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.EPLAYLIST, OnPlaylistBtnClick);
        // 播放器设置
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.EBGMSETTING, OnBgmSettingBtnClick);
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ECLOSEVOLUMEBTN, OnCloseVolumeBtnClick);
        SetEvent((int)EImageButton.ECLOSE, (int)EImageButton.ECLOSEPLAYLIST, OnClosePlaylistBtnClick);
        
        // Library pages and playlist rows request their contents through two separate item-update
        // ids.
        SetEvent((int)UTEventType.EUT_ITEM_UPDATED, (int)EImageButton.EITEM_UPDATE_1, OnLibItemUpdate);
        SetEvent((int)UTEventType.EUT_ITEM_UPDATED, (int)EImageButton.EITEM_UPDATE_2, OnPlaylistItemUpdate);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removing the handler here pairs with the AddEvent in OnShow, so each showing holds one
        // subscription.
        LE_Event_Mgr.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePage);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        // Every showing reloads the data from the player module.
        ReloadPage();
    }


    private void OnSoundSliderDrag(int arg1, object arg2)
    {
        Debugger.Log("OnSoundSliderDrag:" + soundSlider.value);
        TW_MusicPlayerMod.Inst.AdjustVolume(soundSlider.value);
    }


    private void OnSoundBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnSoundBtnClick");
        // The button toggles the volume panel, and the flag lives on the player so other code can
        // read it.
        TW_MusicPlayerMod.Inst.songVolumeAdjusting = !TW_MusicPlayerMod.Inst.songVolumeAdjusting;
        soundSlider.transform.parent.gameObject.SetActive(TW_MusicPlayerMod.Inst.songVolumeAdjusting);
    }

    private void OnCloseVolumeBtnClick(int arg1, object arg2)
    {
        TW_MusicPlayerMod.Inst.songVolumeAdjusting = false;
        soundSlider.transform.parent.gameObject.SetActive(TW_MusicPlayerMod.Inst.songVolumeAdjusting);
    }

    private void OnPauseBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnPauseBtnClick");
        TW_MusicPlayerMod.Inst.ClickPause();
    }

    private void OnResumeBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnResumeBtnClick");
        TW_MusicPlayerMod.Inst.ClickResume();
    }

    private void OnNextBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnNextBtnClick");
        TW_MusicPlayerMod.Inst.PlayByOffset(1);
    }

    private void OnLastBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnLastBtnClick");
        TW_MusicPlayerMod.Inst.PlayByOffset(-1);
    }


    // 切换原唱、伴唱
    private void OnOriginalSwitchClick(int arg1, object arg2)
    {
        TW_MusicPlayerMod.Inst.SwitchMusicPlayMode();
        RefreshOriginalSwitchText();
    }

    private void RefreshOriginalSwitchText()
    {
        // The two switch states are mutually exclusive and follow the player's current mode.
        playAccompany.SetActive(TW_MusicPlayerMod.Inst.curMusicPlayMode != MusicPlayMode.kMusicPlayModeOriginal);
        playOriginal.SetActive(TW_MusicPlayerMod.Inst.curMusicPlayMode == MusicPlayMode.kMusicPlayModeOriginal);
    }

    // 点击播放列表按钮
    private async void OnPlaylistBtnClick(int arg1, object arg2)
    {
        // For example, a playlist of 12 songs sets the label to "12首歌".
        playlistContainer.SetActive(true);
        playlistCount.text = TW_MusicPlayerMod.Inst.curPlayList.Count + "首歌";
        // The list is rebuilt 100 ms after the container becomes active, using the playlist count
        // at that later moment.
        await Task.Delay(100);
        playlistPage.ResetContentInViewList(true, TW_MusicPlayerMod.Inst.curPlayList.Count);
    }
    
    private void OnClosePlaylistBtnClick(int arg1, object arg2)
    {
        playlistContainer.SetActive(false);
    }
    

    // 点击播放器设置按钮
    private void OnBgmSettingBtnClick(int arg1, object arg2)
    {
    }

    /// <summary> 
    /// 页面初始化
    /// </summary>
    private void ReloadPage()
    {
        // If UpdateTabs doesn't remove this delayed timer before it fires, ShowTimeOutLoadFail
        // shows the load-failure state.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.DelayedTask, false, 5, ShowTimeOutLoadFail);

        TW_MusicPlayerMod.Inst.GetWorkBgm();

        // Both requests use UpdateTabs as the callback and ignore the success flag, so tabs
        // rebuild once per response, and the pooled items are reused the second time.
        TW_MusicPlayerMod.Inst.GetRecommendAndCustomTabs(b => { UpdateTabs(); });
        TW_MusicPlayerMod.Inst.GetPlaylist(b => { UpdateTabs(); });
        // The slider starts at the player's current volume.
        soundSlider.value = (float)TW_MusicPlayerMod.Inst.GetVolume();
    }

    /// <summary>
    /// 超时处理
    /// </summary>
    private void ShowTimeOutLoadFail()
    {
        loadFailed.SetActive(true);
        loadingEffect.SetActive(false);
    }

    /// <summary>
    /// 刷新标签栏
    /// </summary>
    private void UpdateTabs()
    {
        // Any response cancels the timeout, whether or not it brought data.
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }

        // index runs on across both loops. For example, 3 tabs and 2 sheets give positions 0-2 for
        // the tabs and 3-4 for the sheets, and pageKey holds the three tab ids followed by the two
        // sheet ids.
        int index = 0;
        // Only pageKey starts empty; toggles and pages from an earlier pass are reused by
        // position, and any beyond the new count are not touched here.
        pageKey.Clear();

        if (TW_MusicPlayerMod.Inst.bgmTables != null && TW_MusicPlayerMod.Inst.bgmTables.Count > 0)
        {
            for (var i = 0; i < TW_MusicPlayerMod.Inst.bgmTables.Count; i++)
            {
                SetOptionItems(TW_MusicPlayerMod.Inst.bgmTables[i], index);
                SetPageItems(TW_MusicPlayerMod.Inst.bgmTables[i], index);
                pageKey.Add(TW_MusicPlayerMod.Inst.bgmTables[i].tabId);
                index++;
            }
        }
            

        if (TW_MusicPlayerMod.Inst.bgmSongSheetInfos != null && TW_MusicPlayerMod.Inst.bgmSongSheetInfos.Count > 0)
        {
            for (var i = 0; i < TW_MusicPlayerMod.Inst.bgmSongSheetInfos.Count; i++)
            {
                SetOptionItems(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i], index);
                SetPageItems(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i], index);
                pageKey.Add(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i].id);
                index++;
            }
        }
    }

    private UIToggle GetToggleItem(int id)
    {
        // The pool grows by one at a time. UpdateTabs passes ids 0, 1, 2 in order, so one creation
        // always makes id valid.
        if (_optionItems.Count <= id)
        {
            CreateOptionItems();
        }

        return _optionItems[id];
    }

    private void CreateOptionItems()
    {
        GameObject go = UnityEngine.Object.Instantiate(toggleItemPrefab, toggleContainer);
        go.SetActive(true);
        go.name = "option_" + _optionItems.Count;
        _optionItems.Add(go.GetComponent<UIToggle>());
    }

    private void SetOptionItems(Selrevio.BgmTable bgmTable, int id)
    {
        UIToggle item = GetToggleItem(id);
        GameObject[] itemRelated = item.GetComponent<UIItem>().relatedGameObject;

        item.controlID = (int)EImageButton.ETOGTYPE;
        // The toggle's value is the tab's position in pageKey, which OnToggleTypeClick reads back
        // as the selected index.
        item.value = id;

        bool isSelected = id == _currentToggleIndex;
        itemRelated[1].GetComponent<UIText>().text = bgmTable.name;
        itemRelated[1].gameObject.SetActive(true);
        itemRelated[2].GetComponent<UIText>().text = bgmTable.name;
        itemRelated[2].gameObject.SetActive(true);
        item.group = toggleGroup;

        item.transform.SetParent(toggleContainer);
        item.transform.localScale = Vector3.one;
        item.SetMode();

        item.isOn = isSelected;
        // related[1] is the unselected label and related[2] the selected one. Both hold the same
        // text, and only one is visible.
        itemRelated[1].gameObject.SetActive(!isSelected);
        itemRelated[2].gameObject.SetActive(isSelected);

        // These calls size the labels now, so the widths read below reflect the new text.
        itemRelated[1].GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        itemRelated[2].GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

        // The toggle takes the wider label's width; for example, 80 and 96 give 96.
        int width = (int)Mathf.Max(
            itemRelated[1].transform.rectTransform().rect.width,
            itemRelated[2].transform.rectTransform().rect.width);
        item.rectTransform().sizeDelta = new Vector2(width, item.rectTransform().sizeDelta.y);
    }

    private void SetOptionItems(Selrevio.SongSheetInfo songSheet, int id)
    {
        UIToggle item = GetToggleItem(id);
        GameObject[] itemRelated = item.GetComponent<UIItem>().relatedGameObject;

        item.controlID = (int)EImageButton.ETOGTYPE;
        item.value = id;

        itemRelated[1].GetComponent<UIText>().text = songSheet.name;
        itemRelated[2].GetComponent<UIText>().text = songSheet.name;
        item.group = toggleGroup;

        item.transform.SetParent(toggleContainer);
        item.transform.localScale = Vector3.one;
        item.SetMode();

        bool isSelected = id == _currentToggleIndex;

        item.isOn = isSelected;
        itemRelated[1].SetActive(!isSelected);
        itemRelated[2].SetActive(isSelected);

        int width = (int)Mathf.Max(itemRelated[1].transform.rectTransform().rect.width,
            itemRelated[2].transform.rectTransform().rect.width);
        item.rectTransform().sizeDelta = new Vector2(width, item.rectTransform().sizeDelta.y);
    }

    private UIUpdateableScrollingList GetPageItem(int id)
    {
        if (_pageItems.Count <= id)
        {
            CreatePageItems();
        }

        return _pageItems[id];
    }

    private void CreatePageItems()
    {
        GameObject go = UnityEngine.Object.Instantiate(listItemPrefab, listContainer);
        go.SetActive(true);
        go.name = "page_" + _pageItems.Count;
        // mIndex is the page's position in _pageView.pageLst, and OnLibItemUpdate reads it through
        // a row's parent to pick the pageKey entry.
        go.GetComponent<PageChild>().mIndex = _pageView.pageLst.Count;
        _pageView.pageLst.Add(go.transform);
        _pageItems.Add(go.GetComponent<UIUpdateableScrollingList>());
    }

    private void SetPageItems(Selrevio.BgmTable bgmTable, int id)
    {
        UIUpdateableScrollingList page = GetPageItem(id);
        TW_MusicPlayerMod.Inst.GetRecommendAndCustomTabSongs(
            bgmTable.tabId, b =>
            {
                // On success the page gets one row per song stored under the tab id; on failure it
                // resets to zero rows.
                if (b)
                {
                    page.ResetContentInViewList(b, TW_MusicPlayerMod.Inst.bgmTableMap[bgmTable.tabId].Count);
                }
                else
                {
                    page.ResetContentInViewList(b, 0);
                }
            });
    }

    private void SetPageItems(Selrevio.SongSheetInfo songSheet, int id)
    {
        UIUpdateableScrollingList page = GetPageItem(id);
        TW_MusicPlayerMod.Inst.GetPlaylistDetail(songSheet.id,0,
            b =>
            {
                if (b)
                {
                    // Song-sheet songs are stored in the same bgmTableMap, keyed by the sheet id.
                    page.ResetContentInViewList(b, TW_MusicPlayerMod.Inst.bgmTableMap[songSheet.id].Count);
                }
                else
                {
                    page.ResetContentInViewList(b, 0);
                }
            });
    }

    private void OnLibItemUpdate(int a, object b)
    {
        object[] arg = b as object[];
        // The scrolling list passes the row index and the row's Transform.
        int index = (int)arg[0];
        Transform tr = (Transform)arg[1];
        // The row's parent page carries PageChild, whose mIndex selects the pageKey entry and
        // therefore the song list.
        int groupIndex = tr.parent.GetComponent<PageChild>().mIndex;
        int key = pageKey[groupIndex];
        Selrevio.YinsudaSongData item = null;
        // Rows are left unchanged when their list hasn't loaded or the index lies past its end.
        if (!TW_MusicPlayerMod.Inst.bgmTableMap.ContainsKey(key))
            return;
        if (index < TW_MusicPlayerMod.Inst.bgmTableMap[key].Count)
        {
            item = TW_MusicPlayerMod.Inst.bgmTableMap[key][index];
        }
        if (item == null)
        {
            return;
        }
        SetItem(a, tr, item);
    }


    private void SetItem(int a, Transform tr, Selrevio.YinsudaSongData item)
    {
        // A row counts as playing only if it is the player's current song and the player is
        // actually playing, so a paused song shows no playing marker.
        bool isPlaying = TW_MusicPlayerMod.Inst.IsPlaying(item) &&
                         TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING;
        // isInFileBgm controls the arr[3] marker set below.
        bool isInFileBgm = TW_MusicPlayerMod.Inst.IsInFileBgm(item);
        UIItem uiTmp = tr.GetComponent<UIItem>();
        if (uiTmp == null)
        {
            return;
        }

        tr.gameObject.SetActive(true);
        GameObject[] arr = uiTmp.relatedGameObject;
        UIButton btn = tr.GetComponent<UIButton>();
        // Rows are recycled, so earlier listeners are removed before this row's song is bound.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            // The playlist source is the selected tab's key, read when the click happens.
            TW_MusicPlayerMod.Inst.ChoosePlaylistAndPlay(pageKey[_currentToggleIndex], item);
        });
        UIText text1 = arr[0].GetComponent<UIText>();
        UIText text2 = arr[1].GetComponent<UIText>();
        UIText text3 = arr[2].GetComponent<UIText>();
        GameObject go1 = arr[3];
        GameObject go2 = arr[4];

        text1.text = item.name;
        text2.text = item.singer;
        text3.text = item.times;
        // arr[3] marks songs for which IsInFileBgm is true, and arr[4] marks the playing song.
        go1.SetActive(isInFileBgm);
        go2.SetActive(isPlaying);
        // When either marker is visible, arr[4]'s parent is laid out again at once so the row
        // shows the marker immediately.
        if (isPlaying || isInFileBgm)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(go2.transform.parent.rectTransform());
            
        }
    }

    /// <summary>
    /// UpdatePage refreshes the selected page with the count stored under its key (0 if absent) and
    /// syncs every toggle with the selection. It also updates the title, singer and play/pause
    /// buttons. It needs pageKey to have an entry at _currentToggleIndex, so UpdateTabs must have
    /// run first.
    /// </summary>
    private void UpdatePage(object list)
    {
        var key = pageKey[_currentToggleIndex];

        var isHas = TW_MusicPlayerMod.Inst.bgmTableMap.ContainsKey(key);
        var count = isHas ? TW_MusicPlayerMod.Inst.bgmTableMap[key].Count : 0;
        _pageItems[_currentToggleIndex].UpdatePage(isHas, count);
        for (int i = 0; i < _optionItems.Count; i++)
        {
            _optionItems[i].isOn = i == _currentToggleIndex;
        }

        if (TW_MusicPlayerMod.Inst.curYinsudaSongData != null)
        {
            titleText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.name;
            singerText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.singer;
            // The resume and pause buttons are mutually exclusive and follow the player state.
            resumeBtn.SetActive(TW_MusicPlayerMod.Inst.curMediaPlayerState != MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING);
            pauseBtn.SetActive(TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING);
        }
        else
        {
            // Placeholder texts are shown when the player has no current song.
            titleText.text = "暂无歌曲";
            singerText.text = "歌手";
            resumeBtn.SetActive(true);
            pauseBtn.SetActive(false);

        }
    }
    
    private void OnPlaylistItemUpdate(int a, object b)
    {
        object[] arg = b as object[];
        int index = (int)arg[0];
        Transform tr = (Transform)arg[1];
        Selrevio.YinsudaSongData item = null;
        // Indexes past the end of the playlist leave the row untouched.
        if (index < TW_MusicPlayerMod.Inst.curPlayList.Count)
        {
            item = TW_MusicPlayerMod.Inst.curPlayList[index];
        }
        if (item == null)
        {
            return;
        }
        SetPlaylistItem(a, tr, item);
    }

    private void SetPlaylistItem(int a, Transform tr, Selrevio.YinsudaSongData item)
    {
        bool isPlaying = TW_MusicPlayerMod.Inst.IsPlaying(item) &&
                         TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING;
        UIItem uiTmp = tr.GetComponent<UIItem>();
        if (uiTmp == null)
        {
            return;
        }

        tr.gameObject.SetActive(true);
        GameObject[] arr = uiTmp.relatedGameObject;
        UIButton btn = tr.GetComponent<UIButton>();
        // Clicking a playlist row plays that song at its position in the current playlist.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            TW_MusicPlayerMod.Inst.SetIndexAndPlay(item);
        });
        // Playlist rows use arr[1] for the name and arr[3] for the playing marker; no other slots
        // are set here.
        UIText text0 = arr[1].GetComponent<UIText>();
        GameObject go0 = arr[3];

        text0.text = item.name;
        go0.SetActive(isPlaying);
        if (isPlaying)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(go0.transform.parent.rectTransform());
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        Close();
    }

    /// <summary>
    /// 点击了选项卡
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnToggleTypeClick(int a, object b)
    {
        // b is the clicked toggle's value, which holds the tab position set in SetOptionItems.
        var index = Convert.ToInt32(b);
        _currentToggleIndex = index;
        _pageView.Page2Index(index);
    }


    /// <summary>
    /// 页面变动处理
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnPageChange(int a, object b)
    {
        // b is an object array whose first element is the new page index.
        var index = (int)(b as object[])[0];

        // An index without a matching toggle leaves the selection and page data unchanged, but the
        // label loop below still runs.
        if (_optionItems.Count > index)
        {
            _optionItems[index].isOn = true;
            PageTo(index);
        }

        // Every toggle shows its selected label only at the new index and its unselected label
        // elsewhere.
        for (var i = 0; i < _optionItems.Count; i++)
        {
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[1].SetActive(i != index);
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[2].SetActive(i == index);
        }
    }


    /// <summary>
    /// 切换页面
    /// </summary>
    /// <param name="index"></param>
    private void PageTo(int index)
    {
        // The selection is stored before UpdatePage reads it to choose the page and key.
        _currentToggleIndex = index;
        Debugger.Log($"PageTo -> {index}");
        UpdatePage(null);
    }
}
