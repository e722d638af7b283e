/*
 * Drives a music dialog with two pages: a song library with optional keyword search, and a queue
 * of ordered songs. TW_MusicPlayerMod supplies the data and playback. OnInit resolves prefab
 * references and maps UI event ids to handlers. OnShow subscribes to "UI_UpdateMusicLibrary" and
 * calls PageTo, which records the current page and calls UpdatePage to fetch that page's list into
 * its scrolling container. The libLoaded and orderedLoaded flags decide whether a fetch rebuilds a
 * container or updates it in place. Rows from both lists are drawn by SetItem, and the bottom
 * panel slides in on show and slides out before Close.
 */
using System.Collections.Generic;
using Agora.Rtc;
using DG.Tweening;
using Selrevio;
using Selrevio.Const;
using IxsaRa;

/// <summary>
/// A static instance lives in _ins. Its fields come from the dialog's relatedGameObject array by
/// index, so the prefab's slot order must match the indices used in OnInit.
/// </summary>
public class DlgMusicLibrary : DlgBase
{
    private List<UnityEngine.GameObject> _pageItems = new List<UnityEngine.GameObject>();
    private List<UIToggle> _optionItems = new List<UIToggle>();
    private UnityEngine.RectTransform _bottomAnchor;
    private UIUpdateableScrollingList _libContainer;
    private List<UnityEngine.GameObject> _pageList = new List<UnityEngine.GameObject>();
    public List<int> pageIndex = new List<int>();
    public List<int> pageTotal = new List<int>();
    private UIUpdateableScrollingList _orderedContainer;
    private UnityEngine.GameObject playContainer;
    private UISlider soundSlider;
    private bool soundOperated;
    private UIText titleText;
    private UIText singerText;
    private UIText progressText;

    /// <summary>
    /// While false, the next library fetch calls ResetContentInViewList instead of UpdatePage; it
    /// is cleared only when the search keyword changes.
    /// </summary>
    private bool libLoaded = false;
    /// <summary>
    /// Plays the same role for the ordered list, but nothing in this class clears it after the
    /// first load.
    /// </summary>
    private bool orderedLoaded = false;
    /// <summary>
    /// Null or empty means the library page shows the full song list; otherwise it shows search
    /// results, and OnLibItemUpdate indexes the search data list.
    /// </summary>
    string searchKeyWord = null;

    public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
    {
        LoadPrefab("DlgMusicLibrary", closeF, trs);
    }

    public override void OnInit(UnityEngine.GameObject Go)
    {
        var relatedGameObject = m_Dlg.relatedGameObject;

        // Slots: 0 bottom panel, 1 tab toggle group, 2 PageMgr, 3 page roots, 4 play container, 5
        // title, 6 singer, 7 volume slider.
        _bottomAnchor = relatedGameObject[0].GetComponent<UnityEngine.RectTransform>();
        var toggleGroup = relatedGameObject[1].GetComponent<UnityEngine.Transform>();
        _optionItems = new List<UIToggle>();
        // Children without a UIToggle are skipped, so _optionItems indices match child indices
        // only when every child has one; OnPageChange indexes this list by page index.
        for (var i = 0; i < toggleGroup.childCount; i++)
        {
            var toggle = toggleGroup.GetChild(i).GetComponent<UIToggle>();
            
            if (toggle != null)
            {
                _optionItems.Add(toggle);
            }
        }        

        _pageView = relatedGameObject[2].GetComponent<PageMgr>();
        toggleGroup = relatedGameObject[3].GetComponent<UnityEngine.Transform>();
        _pageItems = new List<UnityEngine.GameObject>();
        // Each child becomes a page, and the next two lines assume page 0 holds the library list
        // and page 1 the ordered list.
        for (var i = 0; i < toggleGroup.childCount; i++)
        {
            var pageItem = toggleGroup.GetChild(i).gameObject;
            
            if (pageItem != null)
            {
                _pageItems.Add(pageItem);
            }
        }
        _libContainer = _pageItems[0].GetComponentInChildren<UIUpdateableScrollingList>();
        _orderedContainer = _pageItems[1].GetComponentInChildren<UIUpdateableScrollingList>();
        playContainer = relatedGameObject[4];
        titleText = relatedGameObject[5].GetComponent<UIText>();
        singerText = relatedGameObject[6].GetComponent<UIText>();
        soundOperated = false;
        soundSlider = relatedGameObject[7].GetComponent<UISlider>();
        soundSlider.gameObject.SetActive(soundOperated);
        // Starts the panel a full screen height below its anchor, so it stays off-screen until
        // InitUI animates it in.
        _bottomAnchor.anchoredPosition = new UnityEngine.Vector3(0, -UnityEngine.Screen.height, 0);
        _orderedContainer.itemNoMore.GetChild(0).gameObject.SetActive(false);


        // Handlers are keyed by event type and control id. Type 180 pairs with the row-update
        // handlers and 182 with load-more, while id 301 is the library list and 302 the ordered
        // list; SetItem reuses that id to choose which row buttons appear.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(62, 250, OnSearchValueChanged);
        SetEvent(160, 101, OnPageChange);
        SetEvent(10, 200, OnStopBtnClick);
        SetEvent(10, 201, OnSoundBtnClick);
        SetEvent(31, 202, OnSoundSliderDrag);

        SetEvent(180, 301, OnLibItemUpdate);
        SetEvent(182, 301, OnLibLoadMore);
        SetEvent(180, 302, OnOrderItemUpdate);
        
    }

    void OnSearchValueChanged(int arg1, object arg2)
    {
        // Compared before assigning, so the flag drops only when the keyword actually changes and
        // the next library fetch rebuilds the list instead of updating it.
        if(searchKeyWord != (string) arg2)
        {
            libLoaded = false;
        }
        searchKeyWord = (string)arg2;
        // The keyword reaches the module before UpdatePage starts a fetch. UpdatePage refreshes
        // whichever page is current, so typing while on the ordered page refreshes the ordered
        // list.
        TW_MusicPlayerMod.Inst.UpdateSearchKeyword(searchKeyWord);
        UpdatePage(0);
        Debugger.Log("OnSearchValueChanged = " + searchKeyWord);
    }

    public static DlgMusicLibrary _ins = new DlgMusicLibrary();

    private void OnSoundSliderDrag(int arg1, object arg2)
    {
        Debugger.Log("OnSoundSliderDrag:" + soundSlider.value);
        // Passes the slider value straight through; OnShow seeds the slider from GetVolume, so
        // both use the same scale.
        TW_MusicPlayerMod.Inst.AdjustVolume(soundSlider.value);
    }

    private void OnSoundBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnSoundBtnClick");
        // Flips the module's shared flag and shows the slider only while the flag is set.
        TW_MusicPlayerMod.Inst.songVolumeAdjusting = !TW_MusicPlayerMod.Inst.songVolumeAdjusting;
        soundSlider.gameObject.SetActive(TW_MusicPlayerMod.Inst.songVolumeAdjusting);
    }

    private void OnStopBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnStopBtnClick");
        TW_MusicPlayerMod.Inst.ClickStop();
    }

    void OnLibLoadMore(int arg1, object arg2)
    {
        // Load-more follows the same keyword split as UpdatePage. Only the unsearched path passes
        // the extra !c argument, matching the reset call in UpdatePage.
        if (string.IsNullOrEmpty(searchKeyWord))
        {
            TW_MusicPlayerMod.Inst.GetMoreSongList((a, b, c) =>
            {
                _libContainer.UpdatePage(a, b, c, !c);
            });
        }
        else
        {
            TW_MusicPlayerMod.Inst.GetMoreSearchSongList((a, b, c) =>
            {
                _libContainer.UpdatePage(a, b, c);
            });
        }
    }

    void OnLibItemUpdate(int a, object b)
    {
        // The list passes an object array holding the row index and the row transform.
        var objs = b as object[];
        int i = (int)objs[0];
        var trs = objs[1] as UnityEngine.Transform;

        YinsudaSongData item = null;
        // An index past the end, as with an empty list, leaves item null, and the row is left
        // untouched.
        if (string.IsNullOrEmpty(searchKeyWord))
        {
            if (i < TW_MusicPlayerMod.Inst.yinsudaMusicLibData.Count)
                item = TW_MusicPlayerMod.Inst.yinsudaMusicLibData[i];
        }
        else
        {
            if (i < TW_MusicPlayerMod.Inst.yinsudaSearchData.Count)
                item = TW_MusicPlayerMod.Inst.yinsudaSearchData[i];
        }

        if (item == null)
            return;

        SetItem(a, trs, item);
    }

    private void SetItem(int a, UnityEngine.Transform trs, YinsudaSongData item)
    {
        // A row counts as playing only when it is the module's current song and the player is
        // playing or paused; in any other state, such as stopped, it is drawn as not playing.
        var isPlaying = TW_MusicPlayerMod.Inst.IsPlaying(item) && (TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING || TW_MusicPlayerMod.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PAUSED);
        var isOrdered = TW_MusicPlayerMod.Inst.IsSongOrdered(item);
        var uiItem = trs.GetComponent<UIItem>();
        // Rows without a UIItem are returned from before activation, so they keep whatever
        // visibility they had.
        if (uiItem == null)
            return;

        trs.gameObject.SetActive(true);
        var relatedGameObject = uiItem.relatedGameObject;
        var playBtn = relatedGameObject[0].GetComponent<UIButton>();
        // The scrolling list recycles rows, so old listeners are removed before new ones capture
        // this row's item; otherwise one click would fire for every song the row has shown.
        playBtn.onClick.RemoveAllListeners();
        playBtn.onClick.AddListener(() =>
        {
            // _currentToggleIndex is read at click time, so on the library page (0) the play
            // button does nothing and playing happens only from the ordered page.
            if (_currentToggleIndex == 0)
            {
                return;
            }
            // In a regular song room with no singer set (-1), only the official small-room owner
            // may play; otherwise only the current singer may. In other rooms the user must be the
            // uid GetWheatUid(2) returns, and each refusal shows the same toast.
            if (TW_RoomMod.Inst.IsRegularSongRoom())
            {
                int singerUid = TW_RoomMod.Inst.GetSingerUid();
                if (singerUid == -1)
                {
                    if (!TW_RoomMod.Inst.IsOfficialSmallSongRoomOwner())
                    {
                        UIHallUtils.ShowToast("您还不是主唱~");
                        return;
                    }
                }
                else if (singerUid != Store.userData.uid)
                {
                    UIHallUtils.ShowToast("您还不是主唱~");
                    return;
                }
            }
            else
            {
                if (TW_RoomMod.Inst.GetWheatUid(2) != Store.userData.uid)
                {
                    UIHallUtils.ShowToast("您还不是主唱~");
                    return;
                }
            }

            TW_MusicPlayerMod.Inst.ClickPlay(item);
        });
        var songName = relatedGameObject[1].GetComponent<UIText>();
        var singerName = relatedGameObject[2].GetComponent<UIText>();
        var playImg = relatedGameObject[3];

        var deleteBtnObj = relatedGameObject[4];
        var deleteBtn = deleteBtnObj.GetComponent<UIButton>();
        deleteBtn.onClick.RemoveAllListeners();
        deleteBtn.onClick.AddListener(() =>
        {
            // Deletion runs only from the confirm button of the message box; the cancel button
            // passes no action.
            UIHallUtils.ShowDynamicMessageBox("通知", "确认删除《" + item.name + "》?", () =>
            {
                TW_MusicPlayerMod.Inst.DeleteSong(item);
            }, "确定", null, "取消");
        });

        var orderBtnObj = relatedGameObject[5];
        var orderBtn = orderBtnObj.GetComponent<UIButton>();
        orderBtn.onClick.RemoveAllListeners();
        orderBtn.onClick.AddListener(() =>
        {
            TW_MusicPlayerMod.Inst.AddSong(item);
        });
        var orderBtnImg = relatedGameObject[6];
        var orderedImg = relatedGameObject[7];

        songName.text = item.name;
        singerName.text = item.singer;
        // Both texts turn purple on a playing row; otherwise the song name is dark grey and the
        // singer light grey.
        songName.color = isPlaying
            ? new UnityEngine.Color32(122, 99, 234, 255)
            : new UnityEngine.Color32(45, 45, 45, 255);
        singerName.color = isPlaying
            ? new UnityEngine.Color32(122, 99, 234, 255)
            : new UnityEngine.Color32(196, 196, 196, 255);
        playImg.SetActive(isPlaying);
        if (isOrdered)
        {   // 修复大小变化显示上的问题,由于我们使用megaui里的自动尺寸,需要等到真正更新ui后尺寸才会修改
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(playImg.transform.parent.rectTransform());
        }
        // a is the list's event id: 302 (ordered) shows only delete, while 301 (library) shows the
        // order button plus either the not-ordered or the ordered image, chosen by isOrdered.
        deleteBtnObj.SetActive(a == 302);
        orderBtnObj.SetActive(a == 301);
        orderBtnImg.SetActive(a == 301 && !isOrdered);
        orderedImg.SetActive(a == 301 & isOrdered);
    }

    void OnOrderItemUpdate(int a, object b)
    {
        var objs = b as object[];
        int i = (int)objs[0];
        var trs = objs[1] as UnityEngine.Transform;

        // Uses the same bounds check as the library path, written inline.
        var item = i < TW_MusicPlayerMod.Inst.yinsudaOrderedData.Count ? TW_MusicPlayerMod.Inst.yinsudaOrderedData[i] : null;

        if (item == null)
            return;

        SetItem(a, trs, item);
    }

    private void InitUI()
    {
        // Places the panel one panel height below its anchor, then tweens Y to 0 over 0.25 s after
        // a 0.01 s delay, so it rises from the bottom on every show.
        _bottomAnchor.anchoredPosition = new UnityEngine.Vector3(0.0f, -_bottomAnchor.rect.height, 0.0f);
        _bottomAnchor.DOAnchorPosY(0.0f, 0.25f).SetEase(Ease.InBack).SetDelay(0.01f);
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the same delegate OnShow added, so a hidden dialog no longer refreshes its lists
        // from the event.
        LE_Event_Mgr.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePage);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        // Reloads the page that was current when the dialog was last hidden, or page 0 on first
        // show.
        PageTo(_currentToggleIndex);
        soundSlider.value = TW_MusicPlayerMod.Inst.GetVolume();
        InitUI();
    }

    private void UpdatePage(object list)
    {
        // Only the current page fetches; the other keeps its old content until it becomes current.
        // The callback values a, b and c go to the container unchanged.
        switch (_currentToggleIndex)
        {
            case 0:
                if (string.IsNullOrEmpty(searchKeyWord))
                {
                    TW_MusicPlayerMod.Inst.GetSongList((a, b, c) =>
                    {
                        // The first fetch after a reset rebuilds the container; later fetches,
                        // such as those from UI_UpdateMusicLibrary, update rows in place.
                        if (!libLoaded)
                        {
                            _libContainer.ResetContentInViewList(a, b, c, !c);
                            libLoaded = true;
                        }
                        else
                        {
                            _libContainer.UpdatePage(a, b, c, !c);
                        }
                    });
                }
                else
                {
                    TW_MusicPlayerMod.Inst.GetSearchSongList((a, b, c) =>
                    {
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
                TW_MusicPlayerMod.Inst.GetOrderedSongList((a, b, c) =>
                {
                    if (!orderedLoaded)
                    {
                        orderedLoaded = true;
                        _orderedContainer.ResetContentInViewList(a, b, c, !c);
                    }
                    else
                    {
                        _orderedContainer.UpdatePage(a, b, c, !c);
                    }
                        
                });
                break;
        }

        // Runs right after starting the fetch, apart from the callbacks, so the title shows the
        // module's current song, or placeholder text when there is none.
        if (TW_MusicPlayerMod.Inst.curYinsudaSongData != null)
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

    private void OnCloseButtonClick(int a, object b)
    {
        DoCloseAnimation();
    }

    void DoCloseAnimation()
    {
        // Slides the panel down by its own height over 0.25 s and closes the dialog in a callback
        // appended after the tween, so the close waits for the animation.
        var seq = DOTween.Sequence();
        seq.Append(_bottomAnchor.DOAnchorPosY(-_bottomAnchor.rect.height, 0.25f).SetEase(Ease.OutBack))
            .AppendCallback(() =>
            {
                Close();
            }).Play();
    }

    #region UI

    //切换类型
    private void OnToggleTypeClick(int a, object b)
    {
        // b arrives boxed, hence Convert; the index is stored before PageMgr moves.
        int index = System.Convert.ToInt32(b);
        _currentToggleIndex = index;
        _pageView.Page2Index(index);
    }

    //页面切换
    private void OnPageChange(int a, object b)
    {
        var objs = b as object[];
        int index = (int)objs[0];

        // An index beyond the tabs selects and loads nothing, and the loop below then shows slot 1
        // on every tab.
        if (_optionItems.Count > index)
        {
            _optionItems[index].isOn = true;
            PageTo(index);
        }

        for (int i = 0; i < _optionItems.Count; i++)
        {
            // Slot 1 of each tab shows while it is unselected and slot 2 while it is selected.
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[1].SetActive(i != index);
            _optionItems[i].GetComponent<UIItem>().relatedGameObject[2].SetActive(i == index);
        }
    }

    PageMgr _pageView;
    UIScrollView _uiScroll;

    /// <summary>
    /// 0 is the library page and 1 the ordered page; the UpdatePage switch and the play button
    /// check both read it.
    /// </summary>
    int _currentToggleIndex = 0;
    void PageTo(int index)
    {
        _currentToggleIndex = index;
        Debugger.Log($"PageTo -> {index}");
        // Passes null because UpdatePage does not read its argument.
        UpdatePage(null);
    }

    #endregion
}
