/*
 * Implements the background music dialog, which shows song library tabs, a scrolling song page per
 * tab, a current-playlist panel and playback and volume controls, all backed by the shared
 * TW_MusicPlayerMod instance. OnInit binds the prefab's objects and UI events. OnShow subscribes
 * to library updates and calls ReloadPage, which starts a timeout timer and requests tab and
 * playlist data. Each data callback runs UpdateTabs, which cancels the timer, rebuilds pageKey and
 * creates or reuses one toggle and one page per tab. The scrolling lists then call back per
 * visible cell, and pageKey maps a page index to its key in bgmTableMap.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Agora.Rtc;
using DG.Tweening;
using Sirenix.Utilities;
using TMPro;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;

public class DlgBgmSetting : DlgBase
{
    public static DlgBgmSetting _ins = new DlgBgmSetting();

    private GameObject playContainer;
    private UISlider      soundSlider;
    private bool          soundOperated;
    private UIText titleText;
    private UIText singerText;
    private GameObject resumeBtn;
    private GameObject pauseBtn;
    private GameObject playOriginal;
    private GameObject playAccompany;
    private RectTransform gramophoneRecord;
    /// <summary>
    /// One-shot timeout created by ReloadPage; UpdateTabs removes it once any tab data callback
    /// arrives, otherwise its callback shows the load-failed state.
    /// </summary>
    private GmTimer _gmTimer;
    private GameObject loadFailed;
    private GameObject loadingEffect;
    /// <summary>
    /// Loads the "DlgBgmSetting" prefab under the given parent with the close callback; param is
    /// not used.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgBgmSetting", closeF, trs, "");
    }

    public override void OnInit(GameObject Go)
    {
        // Binds prefab objects by fixed index (1 to 17); ReloadPage and every handler below read
        // these fields, so OnInit has to run before the dialog is shown.
        GameObject[] objs = m_Dlg.relatedGameObject;
        toggleContainer = objs[1].GetComponent<Transform>();
        _pageView       = objs[2].GetComponent<PageMgr>();
        listContainer   = objs[3].GetComponent<Transform>();
        playContainer          = objs[4];
        titleText       = objs[5].GetComponent<UIText>();
        singerText      = objs[6].GetComponent<UIText>();
        soundSlider           = objs[7].GetComponent<UISlider>();
        resumeBtn       = objs[8];
        pauseBtn        = objs[9];
        playOriginal    = objs[10];
        playAccompany   = objs[11];
        toggleGroup     = objs[12].GetComponent<ToggleGroup>();
        toggleItemPrefab = objs[13];
        listItemPrefab  = objs[14];
        playlistContainer = objs[15];
        playlistCount   = objs[16].GetComponent<UIText>();
        playlistPage = objs[17].GetComponent<UIUpdateableScrollingList>();
        
        // The playlist panel and the volume panel start hidden; the volume panel is the slider's
        // parent, the same object the sound and close-volume buttons toggle.
        playlistContainer.SetActive(false);
        
        soundOperated = false;
        
        soundSlider.transform.parent.gameObject.SetActive(false);
        // Control ID -1 binds the close click; every other event is matched to its handler by a
        // BGMSetting UIDefine ID.
        SetEvent((int)UIEventType.Click, -1, OnCloseButtonClick);
        SetEvent((int)UIEventType.Select, (int)UIDefine.BGMSetting_OnToggleType, OnToggleTypeClick);
        SetEvent((int)UIEventType.Swith, (int)UIDefine.BGMSetting_OnPageChange, OnPageChange);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnSoundBtnClick, OnSoundBtnClick);
        SetEvent((int)UIEventType.Event, (int)UIDefine.BGMSetting_OnSoundSliderDrag, OnSoundSliderDrag);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnLastBtnClick, OnLastBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnNextBtnClick, OnNextBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnResumeBtnClick, OnResumeBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnPauseBtnClick, OnPauseBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnOriginalSwitchClick, OnOriginalSwitchClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnPlaylistBtnClick, OnPlaylistBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnBgmSettingBtnClick, OnBgmSettingBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnCloseVolumeBtnClick, OnCloseVolumeBtnClick);
        SetEvent((int)UIEventType.Click, (int)UIDefine.BGMSetting_OnClosePlaylistBtnClick, OnClosePlaylistBtnClick);
        SetEvent((int)UIEventType.Scroll, (int)UIDefine.BGMSetting_OnLibItemUpdate, OnLibItemUpdate);
        SetEvent((int)UIEventType.Scroll, (int)UIDefine.BGMSetting_OnPlaylistItemUpdate, OnPlaylistItemUpdate);
    }
    
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the handler added in OnShow so repeated show and hide cycles never leave
        // UpdatePage registered more than once.
        LE_Event_Mgr.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePage);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Subscribes before ReloadPage so library updates arriving during the reload reach
        // UpdatePage.
        LE_Event_Mgr.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        ReloadPage();
    }

    private void OnSoundSliderDrag(int arg1, object arg2)
    {
        Debugger.Log("OnSoundSliderDrag:" + soundSlider.value);
        // Passes the slider's current value straight to the player; ReloadPage seeds the slider
        // from GetVolume so the two start in step.
        TW_MusicPlayerMod.Inst.AdjustVolume(soundSlider.value);
    }

    private void OnSoundBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnSoundBtnClick");
        // Flips the shared volume-adjusting flag and shows the volume panel exactly when the flag
        // is true.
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


    private void OnOriginalSwitchClick(int arg1, object arg2)
    {
        // Switches the player between original and accompaniment modes, then refreshes which label
        // is visible.
        TW_MusicPlayerMod.Inst.SwitchMusicPlayMode();
        RefreshOriginalSwitchText();
        
    }

    private void RefreshOriginalSwitchText()
    {
        // Exactly one of the two labels is active: playOriginal when the mode is original,
        // playAccompany for any other mode.
        playAccompany.SetActive(TW_MusicPlayerMod.Inst.curMusicPlayMode != MusicPlayMode.kMusicPlayModeOriginal);
        playOriginal.SetActive(TW_MusicPlayerMod.Inst.curMusicPlayMode == MusicPlayMode.kMusicPlayModeOriginal);
    }

    private async void OnPlaylistBtnClick(int arg1, object arg2)
    {
        playlistContainer.SetActive(true);
        // The count label is written from the playlist size before the delay, while the list
        // itself is filled after waiting 100 ms following activation of the container.
        playlistCount.text = TW_MusicPlayerMod.Inst.curPlayList.Count + "首歌";
        await Task.Delay(100);
        
        playlistPage.ResetContentInViewList(true, TW_MusicPlayerMod.Inst.curPlayList.Count, false, false, false);
    }

    private void OnClosePlaylistBtnClick(int arg1, object arg2)
    {
        playlistContainer.SetActive(false);
    }

    private void OnBgmSettingBtnClick(int arg1, object arg2)
    {
    }
    
    private void ReloadPage()
    {
        // Starts the timeout before any request; if no tab callback reaches UpdateTabs before it
        // fires, ShowTimeOutLoadFail swaps the loading effect for the failure view.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.OneShot,
            false, 5,
            () =>
            {
                ShowTimeOutLoadFail();
            });
        
        TW_MusicPlayerMod.Inst.GetWorkBgm();
        
        // Both data requests call UpdateTabs when they finish, so the tabs are rebuilt twice in
        // total, each time from whatever data the player holds by then.
        TW_MusicPlayerMod.Inst.GetRecommendAndCustomTabs(b => {UpdateTabs();});
  
        TW_MusicPlayerMod.Inst.GetPlaylist(b => {UpdateTabs();});

        // Initializes the slider from the player so the first drag adjusts from the real volume.
        soundSlider.value = TW_MusicPlayerMod.Inst.GetVolume();
    }

    private void ShowTimeOutLoadFail()
    {
        loadFailed.SetActive(true);
        loadingEffect.SetActive(false);
    }

    private void UpdateTabs()
    {
        // Any completed data callback cancels the pending timeout.
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
        
        int id = 0;
        // pageKey is rebuilt on each call while toggles and pages are reused by id, so a second
        // call overwrites the same objects instead of duplicating them.
        pageKey.Clear();

        // Recommend and custom tables get ids first, then song sheets continue the same counter;
        // with 2 tables and 3 sheets the ids are 0,1 for tables and 2,3,4 for sheets, and
        // pageKey[3] holds the second sheet's id.
        if (TW_MusicPlayerMod.Inst.bgmTables != null && TW_MusicPlayerMod.Inst.bgmTables.Count > 0)
        {
            for (int i = 0; i < TW_MusicPlayerMod.Inst.bgmTables.Count; i++)
            {
                SetOptionItems(TW_MusicPlayerMod.Inst.bgmTables[i], id);
                SetPageItems(TW_MusicPlayerMod.Inst.bgmTables[i], id);
                pageKey.Add(TW_MusicPlayerMod.Inst.bgmTables[i].tabId);
                id++;
            }
        }

        if (TW_MusicPlayerMod.Inst.bgmSongSheetInfos != null && TW_MusicPlayerMod.Inst.bgmSongSheetInfos.Count > 0)
        {
            for (int i = 0; i < TW_MusicPlayerMod.Inst.bgmSongSheetInfos.Count; i++)
            {
                SetOptionItems(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i], id);
                SetPageItems(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i], id);
                pageKey.Add(TW_MusicPlayerMod.Inst.bgmSongSheetInfos[i].id);
                id++;
            }
        }
    }

    private UIToggle GetToggleItem(int id)
    {
        // Creates items lazily; ids arrive in ascending order from UpdateTabs, so one creation is
        // enough to make index id valid.
        if (_optionItems.Count <= id)
        {
            CreateOptionItems();
        }

        return _optionItems[id];
    }

    private void CreateOptionItems()
    {
        GameObject item = GameObject.Instantiate(toggleItemPrefab, toggleContainer);
        item.SetActive(true);
        // The new item's name and list position both equal the count before adding, so option_N
        // always sits at _optionItems[N].
        item.name = "option_" + _optionItems.Count;
        _optionItems.Add(item.GetComponent<UIToggle>());
    }

    private void SetOptionItems(BgmTable bgmTable, int id)
    {
        UIToggle item = GetToggleItem(id);
        UnityEngine.GameObject[] mods = item.GetComponent<UIItem>().relatedGameObject;

        item.controlID = (int)UIDefine.BGMSetting_OnToggleType;
        // The toggle's value is its tab id, which OnToggleTypeClick reads back as the page index.
        item.value = id;
        bool isCurrent = id == _currentToggleIndex;

        // Both labels get the same name; label 1 is shown when the tab is not selected and label 2
        // when it is.
        mods[1].GetComponent<UIText>().text = bgmTable.name;
        mods[1].gameObject.SetActive(true);
        mods[2].GetComponent<UIText>().text = bgmTable.name;
        mods[2].gameObject.SetActive(true);

        item.group = toggleGroup;
        item.transform.SetParent(toggleContainer);
        item.transform.localScale = Vector3.one;
        item.SetMode();
        
        item.isOn = isCurrent;
        mods[1].gameObject.SetActive(!isCurrent);
        mods[2].gameObject.SetActive(isCurrent);

        // Forces both labels to fit their text now so their widths can be read in the next step.
        mods[1].GetComponent<UnityEngine.UI.ContentSizeFitter>().SetLayoutHorizontal();
        mods[2].GetComponent<UnityEngine.UI.ContentSizeFitter>().SetLayoutHorizontal();

        // Sizes the toggle to the wider label so it keeps one width whether selected or not;
        // labels 80 and 96 wide give a 96-wide toggle.
        int width = (int)Mathf.Max(mods[1].transform.rectTransform().rect.width, mods[2].transform.rectTransform().rect.width);
        item.rectTransform().sizeDelta = new Vector2(width, item.rectTransform().sizeDelta.y);
    }

    /// <summary>
    /// Same toggle setup for a song sheet tab, using the sheet's name and the same width rule.
    /// </summary>
    private void SetOptionItems(SongSheetInfo songSheet, int id)
    {
        UIToggle item = GetToggleItem(id);
        GameObject[] mods = item.GetComponent<UIItem>().relatedGameObject;

        item.controlID = (int)UIDefine.BGMSetting_OnToggleType;
        item.value = id;

        mods[1].GetComponent<UIText>().text = songSheet.name;
        mods[2].GetComponent<UIText>().text = songSheet.name;

        item.group = toggleGroup;
        item.transform.SetParent(toggleContainer);
        item.transform.localScale = Vector3.one;
        item.SetMode();
        
        bool isCurrent = id == _currentToggleIndex;
        
        item.isOn = isCurrent;
        mods[1].SetActive(!isCurrent);
        mods[2].SetActive(isCurrent);
        mods[1].GetComponent<UnityEngine.UI.ContentSizeFitter>().SetLayoutHorizontal();
        mods[2].GetComponent<UnityEngine.UI.ContentSizeFitter>().SetLayoutHorizontal();
   
        int width = (int)Mathf.Max(mods[1].transform.rectTransform().rect.width, mods[2].transform.rectTransform().rect.width);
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
        // Each page is instantiated from listItemPrefab under listContainer and registered with
        // the PageMgr.
        GameObject item = GameObject.Instantiate(listItemPrefab, listContainer);
        item.SetActive(true);
        item.name = "page_" + _pageItems.Count;
        PageChild child = item.GetComponent<PageChild>();
        // mIndex is taken before the add, so it equals the page's position in pageLst and in
        // _pageItems; OnLibItemUpdate uses it to look up pageKey.
        child.mIndex = _pageView.pageLst.Count;
        _pageView.pageLst.Add(item.transform);
        _pageItems.Add(item.GetComponent<UIUpdateableScrollingList>());
    }

    private void SetPageItems(BgmTable bgmTable, int id)
    {
        UIUpdateableScrollingList page = GetPageItem(id);
       
        // Songs load asynchronously; on success the page is reset to the number of songs stored
        // under the tab id in bgmTableMap, on failure to zero rows.
        TW_MusicPlayerMod.Inst.GetRecommendAndCustomTabSongs(bgmTable.tabId, b=>
        {
            if (b)
            {
                page.ResetContentInViewList(b, TW_MusicPlayerMod.Inst.bgmTableMap[bgmTable.tabId].Count, false, false, false);
            }
            else
            {
                page.ResetContentInViewList(b, 0, false, false, false);
            }
        });
    }

    private void SetPageItems(SongSheetInfo songSheet, int id)
    {
        UIUpdateableScrollingList page = GetPageItem(id);
        
        // Song sheets use bgmTableMap as well, keyed by sheet id, so pageKey values from both tab
        // kinds index the same map.
        TW_MusicPlayerMod.Inst.GetPlaylistDetail(songSheet.id, 0,  b=>
        {
            if (b)
            {
                page.ResetContentInViewList(b, TW_MusicPlayerMod.Inst.bgmTableMap[songSheet.id].Count, false, false, false);
            }
            else
            {
                page.ResetContentInViewList(b, 0, false, false, false);
            }
        });
    }

    private void OnLibItemUpdate(int a, object b)
    {
        // Scroll cell callback args hold the row index at 0 and the cell transform at 1.
        object[] objs = b as object[];
        int index     = (int)objs[0];
        Transform tr  = (Transform)objs[1];
        // The cell's parent carries the page's PageChild, whose mIndex selects this page's key.
        int currentPageKey = pageKey[tr.parent.GetComponent<PageChild>().mIndex];
    

        YinsudaSongData item = null;
        // With no loaded songs for the key or the index past the end, the cell is left unchanged.
        if(!TW_MusicPlayerMod.Inst.bgmTableMap.ContainsKey(currentPageKey))
            return;
        
        if (index < TW_MusicPlayerMod.Inst.bgmTableMap[currentPageKey].Count)
        {
            item = TW_MusicPlayerMod.Inst.bgmTableMap[currentPageKey][index];
        }
        
        if (item == null)
            return;
        
        SetItem(a, tr, item);
    }

    private void SetItem(int a, Transform tr, YinsudaSongData item)
    {
        // The playing marker needs both that the item is the current song and that the player
        // state is playing, so a paused current song shows no marker.
        bool playing    = TW_MusicPlayerMod.Inst.IsPlaying(item) && TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING;
        bool downloaded = TW_MusicPlayerMod.Inst.IsInFileBgm(item);
        UIItem ui       = tr.GetComponent<UIItem>();
        if (ui == null)
            return;
        tr.gameObject.SetActive(true);
        GameObject[] relatedGameObject = ui.relatedGameObject;
        UIButton component1            = tr.GetComponent<UIButton>();
        // Cells are reused as the list scrolls, so old listeners are cleared before the one for
        // this row's song is added.
        component1.onClick.RemoveAllListeners();
        // pageKey[_currentToggleIndex] is read at click time, so the playlist passed is the key of
        // the tab selected when the click happens.
        component1.onClick.AddListener(() => { TW_MusicPlayerMod.Inst.ChoosePlaylistAndPlay(pageKey[_currentToggleIndex], item); });
        // Cell layout: 0 name, 1 singer, 2 times, 3 downloaded marker, 4 playing marker.
        UIText component3              = relatedGameObject[0].GetComponent<UIText>();
        UIText component4              = relatedGameObject[1].GetComponent<UIText>();
        UIText component5              = relatedGameObject[2].GetComponent<UIText>();
        GameObject gameObject1         = relatedGameObject[3];
        GameObject gameObject2         = relatedGameObject[4];
        
        component3.text = item.name;
        component4.text = item.singer;
        component5.text = item.times;
        gameObject1.SetActive(downloaded);
        gameObject2.SetActive(playing);
        
        // Rebuilds the markers' parent layout only when a marker is visible.
        if (playing || downloaded)
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject2.transform.parent.rectTransform());
    }

    /// <summary>
    /// Runs on the library-updated event and from PageTo; the argument is not used.
    /// </summary>
    private void UpdatePage(object list)
    {
        bool b = TW_MusicPlayerMod.Inst.bgmTableMap.ContainsKey(pageKey[_currentToggleIndex]);

        // A missing key gives a count of 0 for the current page.
        int count = b ? TW_MusicPlayerMod.Inst.bgmTableMap[pageKey[_currentToggleIndex]].Count : 0;
        _pageItems[_currentToggleIndex].UpdatePage(b, count, false, false, false);

        // Marks only the current tab's toggle as on.
        for (int i = 0; i < _optionItems.Count; i++)
        {
            _optionItems[i].isOn = i == _currentToggleIndex;
        }

        if (TW_MusicPlayerMod.Inst.curYinsudaSongData != null)
        {
            titleText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.name;
            singerText.text = TW_MusicPlayerMod.Inst.curYinsudaSongData.singer;
            // Resume and pause are mutually exclusive: pause shows only while the player state is
            // playing.
            resumeBtn.SetActive(!(TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING));
            pauseBtn.SetActive(TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING);
        }
        else
        {
            // With no current song, placeholder title and singer strings are shown and only the
            // resume button is visible.
            titleText.text = "暂无歌曲";
            singerText.text = "歌手";
            resumeBtn.SetActive(true);
            pauseBtn.SetActive(false);
        }
    }

    private void OnPlaylistItemUpdate(int a, object b)
    {
        object[] objs = b as object[];
        int index     = (int)objs[0];
        Transform tr  = (Transform)objs[1];

        YinsudaSongData item = null;
        // Rows past the end of the current playlist are left unchanged.
        if (index < TW_MusicPlayerMod.Inst.curPlayList.Count)
        {
            item = TW_MusicPlayerMod.Inst.curPlayList[index];
        }
        
        if (item == null)
            return;
        
        SetPlaylistItem(a, tr, item);
    }
    
    private void SetPlaylistItem(int a, Transform tr, YinsudaSongData item)
    {
        // Same playing rule as SetItem; playlist cells show only the name at index 1 and the
        // playing marker at index 3.
        bool playing    = TW_MusicPlayerMod.Inst.IsPlaying(item) && TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING;
        UIItem ui       = tr.GetComponent<UIItem>();
        if (ui == null)
            return;
        tr.gameObject.SetActive(true);
        GameObject[] relatedGameObject = ui.relatedGameObject;
        UIButton component1            = tr.GetComponent<UIButton>();
        component1.onClick.RemoveAllListeners();
        // Clicking a playlist row plays that song through SetIndexAndPlay, not
        // ChoosePlaylistAndPlay.
        component1.onClick.AddListener(() => { TW_MusicPlayerMod.Inst.SetIndexAndPlay(item); });
        UIText component3              = relatedGameObject[1].GetComponent<UIText>();
        GameObject gameObject2         = relatedGameObject[3];
        
        component3.text = item.name;
        gameObject2.SetActive(playing);
        
        if (playing)
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject2.transform.parent.rectTransform());
    }
    
    private void OnCloseButtonClick(int a, object b)
    {
        Close();
    }

    private void OnToggleTypeClick(int a, object b)
    {
        // b is the toggle value set in SetOptionItems, i.e. the tab id, which is also the page
        // index.
        int index = Convert.ToInt32(b);
        _currentToggleIndex = index;
        _pageView.Page2Index(index, true);
    }

    private void OnPageChange(int a, object b)
    {
        object[] args = b as object[];
        // The new page index arrives at position 0 of the args array.
        int index = (int)args[0];
        // Tabs with no toggle yet are not selected and do not refresh the page.
        if (_optionItems.Count > index)
        {
            _optionItems[index].isOn = true;
            PageTo(index);
        }

        // Swaps label visibility on every toggle so only the active tab shows its selected label.
        for (int i = 0; i < _optionItems.Count; i++)
        {
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[1].SetActive(i != index);
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[2].SetActive(i == index);
        }
    }

    private void PageTo(int index)
    {
        // Sets the index before UpdatePage, which reads it to find the page, its key and the
        // toggle to turn on.
        _currentToggleIndex = index;
        Debugger.Log(string.Format("PageTo -> {0}", index));
        UpdatePage(null);
    }
   
    /// <summary>
    /// _optionItems, _pageItems and pageKey share one index per tab, the id assigned in UpdateTabs.
    /// </summary>
    private List<UIToggle> _optionItems = new List<UIToggle>();
    private List<UIUpdateableScrollingList> _pageItems = new List<UIUpdateableScrollingList>();

    private PageMgr _pageView;
    private UIScrollView    _uiScroll;
    private int _currentToggleIndex = 0;
    private ToggleGroup toggleGroup;
    private GameObject  toggleItemPrefab;
    private Transform   toggleContainer;
    private GameObject  listItemPrefab;
    private Transform   listContainer;
    
    private GameObject playlistContainer;
    private UIText playlistCount;
    private UIUpdateableScrollingList playlistPage;
    
    /// <summary>
    /// Maps a tab index to its bgmTableMap key: tab id for tables, sheet id for song sheets.
    /// </summary>
    private List<int> pageKey = new List<int>();
}
