/*
 * Runs the chorus room's music library dialog, which has three pages: a song library browsed by
 * tag or keyword search, a play history, and the ordered queue. DlgChorusMusicLibrary loads the
 * prefab, caches its widgets and routes UI events. It fetches song lists from TW_ChorusMod for the
 * current page and hands rows to scrolling lists, which bind each recycled row through
 * ChorusLibItem, ChorusHistoryItem or ChorusOrderItem. Per-page loaded flags decide whether a
 * fetch replaces a list or updates it in place. The dialog and the rows share order counts through
 * the CHORUS_ROOM_REFRESH_ORDER_NUM event, and volume and playback state through
 * TW_MusicPlayerMod.
 */
using System;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxsaRa;

/// <summary>
/// Row view for the library page. Awake looks up widgets by fixed relatedGameObject slots 1 to 6,
/// so the row prefab must keep that slot order; slot 0 is not read.
/// </summary>
public class ChorusLibItem : MonoBehaviour
{
    UIItem _UIItem;
    UIText _TxtTitle;
    UIText _TxtSingerName;
    GameObject _AudioAnim;
    UIButton _BtnOrder;
    UIButton _BtnPlaying;
    UIButton _BtnOrdered;
    /// <summary>
    /// Spinner found by child name under the order button; it is visible while an order request is
    /// in flight.
    /// </summary>
    GameObject _LoadingObj;

    void Awake()
    {
        _UIItem = gameObject.GetComponent<UIItem>();
        _TxtTitle = _UIItem.relatedGameObject[1].GetComponent<UIText>();
        _TxtSingerName = _UIItem.relatedGameObject[2].GetComponent<UIText>();
        _AudioAnim = _UIItem.relatedGameObject[3];
        _BtnOrder = _UIItem.relatedGameObject[4].GetComponent<UIButton>();
        _BtnPlaying = _UIItem.relatedGameObject[5].GetComponent<UIButton>();
        _BtnOrdered = _UIItem.relatedGameObject[6].GetComponent<UIButton>();
        _LoadingObj = _BtnOrder.transform.Find("UIImageLoading").gameObject;
    }

    void OnDestroy()
    {
        
    }

    /// <summary>
    /// Reads ordered and playing state from TW_ChorusMod each time the row is bound. Visibility
    /// rules: the order button shows when not ordered, the playing button when playing, and the
    /// ordered button only when ordered and not playing. For example, ordered=true and
    /// playing=false shows only the ordered button.
    /// </summary>
    public void Refresh(ChorusSearchSongInfo songData)
    {
        bool orderd = Singleton<TW_ChorusMod>.Inst.IsSongOrdered(songData);
        bool playing = Singleton<TW_ChorusMod>.Inst.IsSongPlaying(songData);
        // Rows are recycled by the scrolling list, so old listeners must be dropped; otherwise one
        // click would also order every song this row showed before.
        _BtnOrder.onClick.RemoveAllListeners();
        _BtnOrder.onClick.AddListener(() =>
        {
            _LoadingObj.SetActive(true);
            // The spinner is hidden whatever the result; only a successful order goes on to fetch
            // the new order count.
            Singleton<TW_ChorusMod>.Inst.C2SOrderSong(songData.song_code, (ret)=>{
                _LoadingObj.SetActive(false);
                if (ret)
                {
                    // 更新歌單人數
                    Singleton<TW_ChorusMod>.Inst.GetOrderSongNum((int num) =>
                    {
                        // A negative count skips the broadcast, but the buttons below are still
                        // updated.
                        if (num >= 0)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_ORDER_NUM", num);
                        }

                        // After a successful order, a count of 1 shows the playing button and a
                        // larger count shows the ordered button. For example, num=3 shows only the
                        // ordered button, and num=0 shows none of the three.
                        _BtnOrder.gameObject.SetActive(false);
                        _BtnPlaying.gameObject.SetActive(num == 1);
                        _BtnOrdered.gameObject.SetActive(num > 1);
                    });
                }
            });
        });
        _TxtTitle.text = songData.name;
        _TxtSingerName.text = songData.singer;
        // Playing rows tint both texts with the same color; other rows use a dark title and a
        // lighter singer line.
        _TxtTitle.color = playing ? new Color32(122, 99, 234, 255) : new Color32(45, 45, 45, 255);
        _TxtSingerName.color = playing ? new Color32(122, 99, 234, 255) : new Color32(196, 196, 196, 255);
        _AudioAnim.SetActive(playing);
        _BtnOrder.gameObject.SetActive(!orderd);
        _BtnPlaying.gameObject.SetActive(playing);
        _BtnOrdered.gameObject.SetActive(orderd && !playing);
        // Reset so that a recycled row starts without a spinner left over from the song it showed
        // before.
        _LoadingObj.SetActive(false);
    }
}

/// <summary>
/// Row view for the history page, with the same slot layout and behaviour as ChorusLibItem. The two
/// visibility calls run in a different order, which does not change the result because they touch
/// different buttons.
/// </summary>
public class ChorusHistoryItem : MonoBehaviour
{
    UIItem _UIItem;
    UIText _TxtTitle;
    UIText _TxtSingerName;
    GameObject _AudioAnim;
    UIButton _BtnOrder;
    UIButton _BtnPlaying;
    UIButton _BtnOrdered;
    GameObject _LoadingObj;

    void Awake()
    {
        _UIItem = gameObject.GetComponent<UIItem>();
        _TxtTitle = _UIItem.relatedGameObject[1].GetComponent<UIText>();
        _TxtSingerName = _UIItem.relatedGameObject[2].GetComponent<UIText>();
        _AudioAnim = _UIItem.relatedGameObject[3];
        _BtnOrder = _UIItem.relatedGameObject[4].GetComponent<UIButton>();
        _BtnPlaying = _UIItem.relatedGameObject[5].GetComponent<UIButton>();
        _BtnOrdered = _UIItem.relatedGameObject[6].GetComponent<UIButton>();
        _LoadingObj = _BtnOrder.transform.Find("UIImageLoading").gameObject;
    }

    void OnDestroy()
    {
        
    }

    /// <summary>
    /// Same state rules as the library row: order when not ordered, playing when playing, ordered
    /// when ordered and not playing.
    /// </summary>
    public void Refresh(ChorusSearchSongInfo songData)
    {
        bool orderd = Singleton<TW_ChorusMod>.Inst.IsSongOrdered(songData);
        bool playing = Singleton<TW_ChorusMod>.Inst.IsSongPlaying(songData);
        _BtnOrder.onClick.RemoveAllListeners();
        _BtnOrder.onClick.AddListener(() =>
        {
            _LoadingObj.SetActive(true);
            Singleton<TW_ChorusMod>.Inst.C2SOrderSong(songData.song_code, (ret)=>{
                _LoadingObj.SetActive(false);
                if (ret)
                {
                    // 更新歌單人數
                    Singleton<TW_ChorusMod>.Inst.GetOrderSongNum((int num) =>
                    {
                        if (num >= 0)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_ORDER_NUM", num);
                        }

                        _BtnOrder.gameObject.SetActive(false);
                        _BtnPlaying.gameObject.SetActive(num == 1);
                        _BtnOrdered.gameObject.SetActive(num > 1);
                    });
                }
            });
        });
        _TxtTitle.text = songData.name;
        _TxtSingerName.text = songData.singer;
        _TxtTitle.color = playing ? new Color32(122, 99, 234, 255) : new Color32(45, 45, 45, 255);
        _TxtSingerName.color = playing ? new Color32(122, 99, 234, 255) : new Color32(196, 196, 196, 255);
        _AudioAnim.SetActive(playing);
        _BtnOrder.gameObject.SetActive(!orderd);
        _BtnOrdered.gameObject.SetActive(orderd && !playing);
        _BtnPlaying.gameObject.SetActive(playing);
        _LoadingObj.SetActive(false);
    }
}

/// <summary>
/// Row view for the ordered queue. Its state comes from the row's position rather than from
/// TW_ChorusMod lookups.
/// </summary>
public class ChorusOrderItem : MonoBehaviour
{
    UIItem _UIItem;
    UIText _TxtTitle;
    UIText _TxtSingerName;
    GameObject _AudioAnim;
    UIButton _BtnSinging;
    UIButton _NextBtn;
    UIButton _SwitchBtn;

    void Awake()
    {
        _UIItem = gameObject.GetComponent<UIItem>();
        _TxtTitle = _UIItem.relatedGameObject[1].GetComponent<UIText>();
        _TxtSingerName = _UIItem.relatedGameObject[2].GetComponent<UIText>();
        _AudioAnim = _UIItem.relatedGameObject[3];
        _BtnSinging = _UIItem.relatedGameObject[4].GetComponent<UIButton>();
        _NextBtn = _UIItem.relatedGameObject[5].GetComponent<UIButton>();
        _SwitchBtn = _UIItem.relatedGameObject[6].GetComponent<UIButton>();
    }

    void OnDestroy()
    {
        
    }

    public void Refresh(ChorusSearchSongInfo songInfo, int index)
    {
        // The first queue entry (index 0) is treated as the current song.
        bool playing = index == 0;
        _BtnSinging.onClick.RemoveAllListeners();
        _BtnSinging.onClick.AddListener(() =>
        {

        });
        _NextBtn.onClick.RemoveAllListeners();
        _NextBtn.onClick.AddListener(() =>
        {

        });
        _SwitchBtn.onClick.RemoveAllListeners();
        _SwitchBtn.onClick.AddListener(() =>
        {
            // Asks to switch to this song, then refreshes the music library whatever the result.
            Singleton<TW_ChorusMod>.Inst.C2SChangeSong(songInfo.song_code, (ret)=>{
                Singleton<TW_ChorusMod>.Inst.RefreshMusicLibrary();
            });
        });
        _TxtTitle.text = songInfo.name;
        _TxtSingerName.text = songInfo.singer;
        _TxtTitle.color = playing ? new Color32(122, 99, 234, 255) : new Color32(45, 45, 45, 255);
        _TxtSingerName.color = playing ? new Color32(122, 99, 234, 255) : new Color32(196, 196, 196, 255);
        _AudioAnim.SetActive(playing);
        // Index 0 shows only the singing button, and index 1 or higher shows only the switch
        // button; the next button is always hidden. For example, index 2 shows the switch button.
        _BtnSinging.gameObject.SetActive(index == 0);
        _NextBtn.gameObject.SetActive(false);
        _SwitchBtn.gameObject.SetActive(index >= 1);
    }
}

/// <summary>
/// Music library dialog. Page indices are 0 library, 1 history and 2 ordered; they match the order
/// of _PageItems and the values of _CurrentToggleIndex.
/// </summary>
public class DlgChorusMusicLibrary : DlgBase
{
    RectTransform _BottomAnchor;

    /// <summary>
    /// Children of go[3] in sibling order; the first three each hold one scrolling list.
    /// </summary>
    List<GameObject> _PageItems = new List<GameObject>();
    /// <summary>
    /// Tab toggles whose list index equals the page index used by OnPageChange.
    /// </summary>
    List<UIToggle> _OptionItems = new List<UIToggle>();

    List<GameObject> _PageList = new List<GameObject>();
    public static DlgChorusMusicLibrary _ins = new DlgChorusMusicLibrary();
    public List<int> pageIndex = new List<int>();
    public List<int> pageTotal = new List<int>();

    UIUpdateableScrollingList _LibContainer;
    UIUpdateableScrollingList _HistoryContainer;
    UIUpdateableScrollingList _OrderedContainer;

    GameObject _PlayContainer;
    UISlider _SoundSlider;
    bool _SoundOperated;
    UIText _TitleText;
    UIText _SingerText;
    UIText _ProgressText;

    /// <summary>
    /// While a flag is false, the next result for that page replaces the list through
    /// ResetContentInViewList; once it is true, results go through UpdatePage. Keyword and tag
    /// changes clear _LibLoaded.
    /// </summary>
    bool _LibLoaded = false;
    bool _HistoryLoaded = false;
    bool _OrderedLoaded = false;
    
    /// <summary>
    /// An empty keyword means the library shows tag results; a non-empty one means keyword search
    /// results.
    /// </summary>
    string _SearchKeyWord = "";

    PageMgr _PageView;
    UIScrollView _UiScroll;
    int _CurrentToggleIndex = 0;

    Transform _SreachLabelParent;
    List<Selrevio.SongTypeInfo> _SearchLabelConfigs = new List<Selrevio.SongTypeInfo>();
    List<SearchLabelItem> _SearchLabelItems = new List<SearchLabelItem>();
    /// <summary>
    /// Index into _SearchLabelItems of the selected tag; OnLibLoadMore treats -1 as no tag
    /// selected, and OnHide resets it to 0.
    /// </summary>
    int _TagSelectedIndex = 0;

    UIText _TxtOrder0;
    UIText _TxtOrder1;
    /// <summary>
    /// Room id, read again on every show and passed to the song list requests.
    /// </summary>
    int _Cid = 0;

    #region UI

    /// <summary>
    /// A non-null param must be a boxed int or the cast throws; null opens on page 0. The index is
    /// stored before loading so OnShow can page to it.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if(param != null)
        {
            _CurrentToggleIndex = (int)param;
        }
        else
        {
            _CurrentToggleIndex = 0;
        }
        base.LoadPrefab("DlgChorusMusicLibrary", closeF, trs);
    }

    /// <summary>
    /// Resolves widgets by fixed relatedGameObject slots of the dialog, so the prefab must keep
    /// that slot order.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var go = m_Dlg.relatedGameObject;

        _BottomAnchor = go[0].GetComponent<RectTransform>();

        Transform OptionList = go[1].GetComponent<Transform>();
        _OptionItems = new List<UIToggle>();
        // Children without a UIToggle are skipped, so toggle indices count only toggles.
        for (int i = 0; i < OptionList.childCount; i++)
        {
            UIToggle option = OptionList.GetChild(i).GetComponent<UIToggle>();
            if (option != null)
                _OptionItems.Add(option);
        }

        _PageView = go[2].GetComponent<PageMgr>();

        // Both order count labels sit under UIButtonList; UpdatePage and _RefreshOrderSongNumEvt
        // always set them to the same text.
        _TxtOrder0 = go[1].transform.Find("UIButtonList").GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>();
        _TxtOrder1 = go[1].transform.Find("UIButtonList").GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>();

        Transform PageList = go[3].GetComponent<Transform>();
        _PageItems = new List<GameObject>();
        for (int i = 0; i < PageList.childCount; i++)
        {
            GameObject page = PageList.GetChild(i).gameObject;
            if(page != null)
                _PageItems.Add(page);
        }

        // Requires at least three pages, in the order library, history, ordered.
        _LibContainer = _PageItems[0].GetComponentInChildren<UIUpdateableScrollingList>();
        _HistoryContainer = _PageItems[1].GetComponentInChildren<UIUpdateableScrollingList>();
        _OrderedContainer = _PageItems[2].GetComponentInChildren<UIUpdateableScrollingList>();

        _PlayContainer = go[4];
        _TitleText = go[5].GetComponent<UIText>();
        _SingerText = go[6].GetComponent<UIText>();
        _SoundSlider = go[7].GetComponent<UISlider>();
        _SoundOperated = false;
        // The volume slider starts hidden; OnSoundBtnClick toggles it.
        _SoundSlider.gameObject.SetActive(_SoundOperated);

        _SreachLabelParent = go[8].transform;

        // Parks the panel below the screen until InitUI slides it in.
        _BottomAnchor.anchoredPosition = new Vector3(0, -Screen.height);
        
        _OrderedContainer.itemNoMore.GetChild(0).gameObject.SetActive(false);

        // close button
        SetEvent(10, -1, OnCloseButtonClick);

        // statement
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(22, 4001, _OnLabelToggleClick);

        // UIPageView event
        SetEvent(160, 101, OnPageChange);

        // player
        SetEvent(10, 200, OnStopBtnClick);
        SetEvent(10, 201, OnSoundBtnClick);
        SetEvent(31, 202, OnSoundSliderDrag);

        // search
        SetEvent(62, 250, OnSearchValueChanged);

        // scrolling
        SetEvent(180, 301, OnLibItemUpdate);
        SetEvent(182, 301, OnLibLoadMore);
        SetEvent(180, 302, OnHistoryItemUpdate);
        SetEvent(180, 303, OnOrderItemUpdate);
        
    }

    #region UI Event

    /// <summary>
    /// A changed keyword clears _LibLoaded so the next results replace the library list, while
    /// repeating the same keyword only updates it. UpdatePage ignores its argument and reloads
    /// whichever page is current. Tag labels are shown only while the keyword is empty.
    /// </summary>
    private void OnSearchValueChanged(int arg1, object arg2)
    {
        if(_SearchKeyWord != (string)arg2)
        {
            _LibLoaded = false;
        }
        _SearchKeyWord = (string)arg2;
        Singleton<TW_ChorusMod>.Inst.UpdateSearchKeyword(_SearchKeyWord);
        UpdatePage(0);
        Debugger.Log("OnSearchValueChanged = " + _SearchKeyWord);
        _SreachLabelParent.gameObject.SetActive(string.IsNullOrEmpty(_SearchKeyWord));
    }

    private void OnSoundSliderDrag(int arg1, object arg2)
    {
        Debugger.Log("OnSoundSliderDrag:" + _SoundSlider.value.ToString());
        // Passes the slider value straight to the music player on every drag event.
        Singleton<TW_MusicPlayerMod>.Inst.AdjustVolume(_SoundSlider.value);
    }

    private void OnSoundBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnSoundBtnClick");
        // The adjusting flag lives on TW_MusicPlayerMod; each click flips it and shows or hides
        // the slider to match.
        Singleton<TW_MusicPlayerMod>.Inst.songVolumeAdjusting = !Singleton<TW_MusicPlayerMod>.Inst.songVolumeAdjusting;
        _SoundSlider.gameObject.SetActive(Singleton<TW_MusicPlayerMod>.Inst.songVolumeAdjusting);
    }

    private void OnStopBtnClick(int arg1, object arg2)
    {
        Debugger.Log("OnStopBtnClick");
        Singleton<TW_MusicPlayerMod>.Inst.ClickStop();
    }

    /// <summary>
    /// In tag mode, fetches the next tag page only when a tag is selected. In keyword mode, fetches
    /// more keyword results; that branch passes false where tag mode passes !hasMore.
    /// </summary>
    private void OnLibLoadMore(int arg1, object arg2)
    {
        if (string.IsNullOrEmpty(_SearchKeyWord))
        {
            if (_TagSelectedIndex != -1)
                Singleton<TW_ChorusMod>.Inst.TryGetMoreTagSearchSongList(_Cid, 1, (ret, count, hasMore)=>{
                    _LibContainer.UpdatePage(ret, count, hasMore, !hasMore, false);
                });
        }
        else
        {
            Singleton<TW_ChorusMod>.Inst.TryGetKWSearchSongList(_Cid, (ret, count, hasMore)=>{
                _LibContainer.UpdatePage(ret, count, hasMore, false, false);
            });
        }
    }

    private void OnLibItemUpdate(int a, object b)
    {
        // The payload is an object array holding the row index at [0] and the row transform at
        // [1].
        object[] objArray = b as object[];
        int index = (int) objArray[0];
        Transform trans = (Transform) objArray[1];

        ChorusSearchSongInfo libSongInfo = null;
        // Tag mode reads the list for tag 1, and keyword mode reads KeyWordsSearchData, at the
        // same index.
        if (string.IsNullOrEmpty(_SearchKeyWord))
        {
            libSongInfo = Singleton<TW_ChorusMod>.Inst.GetSongDataByTag(1)[index];
        }
        else
        {
            libSongInfo = Singleton<TW_ChorusMod>.Inst.KeyWordsSearchData[index];
            Debugger.LogError(index);
        }
        ChorusLibItem view = trans.gameObject.GetComponent<ChorusLibItem>();
        // The row component is added the first time a pooled row is bound and reused after that.
        if (view == null)
            view = trans.gameObject.AddComponent<ChorusLibItem>();

        view.Refresh(libSongInfo);
    }

    private void OnHistoryItemUpdate(int a, object b)
    {
        object[] objArray = b as object[];
        int index = (int) objArray[0];
        Transform trans = (Transform) objArray[1];

        ChorusSearchSongInfo songInfo = null;
        // History rows read the list for tag 2; an index past its end returns early and leaves the
        // row as it was last bound.
        var songInfos = Singleton<TW_ChorusMod>.Inst.GetSongDataByTag(2);
        if(index < songInfos.Count)
        {
            songInfo = songInfos[index];
        }
        if(songInfo == null)
        {
            return;
        }

        ChorusHistoryItem view = trans.gameObject.GetComponent<ChorusHistoryItem>();
        if (view == null)
            view = trans.gameObject.AddComponent<ChorusHistoryItem>();

        view.Refresh(songInfo);
    }

    private void OnOrderItemUpdate(int a, object b)
    {
        object[] objArray = b as object[];
        int index = (int) objArray[0];
        Transform trans = (Transform) objArray[1];

        ChorusSearchSongInfo songInfo = null;
        // Ordered rows read the list for tag 3; the index is passed on so the row can treat
        // position 0 as the current song.
        var songInfos = Singleton<TW_ChorusMod>.Inst.GetSongDataByTag(3);
        if(index < songInfos.Count)
        {
            songInfo = songInfos[index];
        }
        if(songInfo == null)
        {
            return;
        }

        ChorusOrderItem view = trans.gameObject.GetComponent<ChorusOrderItem>();
        if (view == null)
            view = trans.gameObject.AddComponent<ChorusOrderItem>();

        view.Refresh(songInfo, index);
    }
    #endregion

    /// <summary>
    /// Moves the panel down by its own height, then tweens it up to 0 over 0.25 s with InBack
    /// easing after a 0.01 s delay.
    /// </summary>
    private void InitUI()
    {
        _BottomAnchor.anchoredPosition = new Vector3(0, -_BottomAnchor.rect.height);
        _BottomAnchor.DOAnchorPosY(0, .25f).SetEase(Ease.InBack).SetDelay(.01f);
    }

    /// <summary>
    /// Resets the tag selection, drops the tag configs, unsubscribes both events and destroys the
    /// label objects. The final broadcast is sent after unsubscribing, so this dialog no longer
    /// receives it.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        
        _TagSelectedIndex = 0;

        _SearchLabelConfigs.Clear();

        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_REFRESH_ORDER_NUM", _RefreshOrderSongNumEvt);

        foreach (SearchLabelItem item in _SearchLabelItems)
            item.Destroy();
        _SearchLabelItems.Clear();

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Refreshes the room id, subscribes to the update and order count events, syncs the slider
    /// with the player volume and slides the panel in. Labels are built and the saved page is
    /// requested only when the song type list arrives, so page content loads after that callback.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();

        _Cid = Singleton<TW_RoomMod>.Inst.RoomInfo.Cid;

        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateMusicLibrary", UpdatePage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_REFRESH_ORDER_NUM", _RefreshOrderSongNumEvt);

        _SoundSlider.value = Singleton<TW_MusicPlayerMod>.Inst.GetVolume();

        InitUI();
        
        Singleton<TW_ChorusMod>.Inst.GetSongTypeList(_Cid, infos=>{
            _SearchLabelConfigs = infos;
            _UpdateSearchLabels();
            _PageView.Page2Index(_CurrentToggleIndex);
        });
    }

    /// <summary>
    /// The argument is ignored. The tab titles show the order count when it is positive; for
    /// example, 3 gives "歌单 (3)" and 0 gives "歌单".
    /// </summary>
    private void UpdatePage(object list)
    {
        var cnt = Singleton<TW_ChorusMod>.Inst.OrderSongInfos.Count;
        var titleVal = cnt > 0 ? $"歌单 ({cnt})" : "歌单";
        _TxtOrder0.SetText(titleVal);
        _TxtOrder1.SetText(titleVal);
        switch (_CurrentToggleIndex)
        {
            case 0:
            {
                if (string.IsNullOrEmpty(_SearchKeyWord))
                {
                    // Tag mode reuses the label click handler with the current tag, which fetches
                    // that tag's list again.
                    _OnLabelToggleClick(-1, _TagSelectedIndex);
                }
                else
                {
                    Singleton<TW_ChorusMod>.Inst.TryGetKWSearchSongList(_Cid, (ret, count, hasMore)=>{
                        if(!_LibLoaded)
                        {
                            _LibContainer.ResetContentInViewList(ret, count, hasMore, false, false);
                            _LibLoaded = true;
                            return ;
                        }
                        _LibContainer.UpdatePage(ret, count, hasMore, false, false);
                    });
                }

                break;
            }

            case 1:
            {
                Singleton<TW_ChorusMod>.Inst.GetHistorySongList((ret, count, hasMore)=>{
                    if(!_HistoryLoaded)
                    {
                        _HistoryContainer.ResetContentInViewList(ret, count, hasMore, !hasMore, false);
                        _HistoryLoaded = true;
                    }
                    else
                        _HistoryContainer.UpdatePage(ret, count, hasMore, !hasMore, false);
                });
                break;
            }
            
            case 2:
            {
                Singleton<TW_ChorusMod>.Inst.GetOrderedSongList((ret, count, hasMore)=>{
                    if(!_OrderedLoaded)
                    {
                        _OrderedLoaded = true;
                        // The ordered page passes true and fixed false flags instead of the
                        // callback's ret and hasMore values.
                        _OrderedContainer.ResetContentInViewList(true, count, false, false);
                    }
                    else
                        _OrderedContainer.UpdatePage(true, count, false, false, false);
                });
                break;
            }

        }

        // The player strip shows the current song, or placeholder texts when there is none.
        if (Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null)
        {
            _TitleText.text = Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData.name;
            _SingerText.text = Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData.singer;
        }
        else
        {
            _TitleText.text = "暂无歌曲";
            _SingerText.text = "歌手";
        }
    }

    /// <summary>
    /// The event payload must be a boxed int, as sent by the row views.
    /// </summary>
    private void _RefreshOrderSongNumEvt(object list)
    {
        int cnt = (int)list;
        string titleVal = cnt > 0 ? $"歌单 ({cnt})" : "歌单";
        _TxtOrder0.SetText(titleVal);
        _TxtOrder1.SetText(titleVal);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        DoCloseAnimation();
    }

    /// <summary>
    /// Slides the panel down by its height over 0.25 s with OutBack easing, and calls Close only
    /// after the tween ends.
    /// </summary>
    private void DoCloseAnimation()
    {
        Sequence sequence = DOTween.Sequence();

        Ease ease_type = Ease.OutBack;
        sequence.Append(
            _BottomAnchor.DOAnchorPosY(-_BottomAnchor.rect.height, .25f).SetEase(ease_type)
        ).AppendCallback(() => {
            Close();
        }).Play();
    }

    /// <summary>
    /// Stores the tab index and asks the page view to move; the page change event then loads
    /// content through OnPageChange and PageTo.
    /// </summary>
    private void OnToggleTypeClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        _CurrentToggleIndex = index;
        _PageView.Page2Index(index);
    }

    /// <summary>
    /// The payload's first element is the new page. The toggle is set and the page loaded only when
    /// a toggle exists for it. Each toggle shows slot 2 when selected and slot 1 otherwise; for
    /// example, page 1 of three makes toggle 1 show slot 2 while toggles 0 and 2 show slot 1.
    /// </summary>
    private void OnPageChange(int a, object b)
    {
        var objs = b as object[];
        int page = (int)objs[0];

        if(_OptionItems.Count > page)
        {
            _OptionItems[page].isOn = true;
            PageTo(page);
        }

        for(int i = 0; i < _OptionItems.Count; i++)
        {
            _OptionItems[i].GetComponent<UIItem>().relatedGameObject[1].SetActive(i != page);
            _OptionItems[i].GetComponent<UIItem>().relatedGameObject[2].SetActive(i == page);
        }

    }

    private void PageTo(int index)
    {
        _CurrentToggleIndex = index;
        Debugger.Log($"PageTo -> {index}");
        UpdatePage(null);
    }

    #endregion

    #region  three page operate
    /// <summary>
    /// Has no effect before the prefab has loaded, while m_Dlg is null.
    /// </summary>
    public void SetUIState(UIState state)
    {
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }

    #endregion

    #region SearchLabel

    /// <summary>
    /// Child 0 of the label parent is the template; it is cloned once per config and stays in
    /// place. The list is rebuilt from scratch, and its initial capacity of 4 is not a limit. The
    /// clone whose index equals _TagSelectedIndex starts selected.
    /// </summary>
    private void _UpdateSearchLabels()
    {
        _SearchLabelItems = new List<SearchLabelItem>(4);
        GameObject srcObj = _SreachLabelParent.GetChild(0).gameObject;
        for(int i = 0; i < _SearchLabelConfigs.Count; ++i)
        {
            var info = _SearchLabelConfigs[i];
            var newObj = UnityEngine.Object.Instantiate(srcObj);
            newObj.SetActive(true);
            newObj.transform.SetParent(_SreachLabelParent);
            newObj.transform.localScale = Vector3.one;
            var item = new SearchLabelItem(newObj, info.Name, info.SubType, i);
            _SearchLabelItems.Add(item);
            item.OnSelected(i == _TagSelectedIndex);
        }
    }

    /// <summary>
    /// Does nothing until tag configs have arrived. Each label is marked selected or not. For the
    /// matching index, choosing a different tag clears _LibLoaded so its results replace the list.
    /// An index with no matching label deselects every label and fetches nothing.
    /// </summary>
    private void _OnLabelToggleClick(int a, object b)
    {
        if(_SearchLabelConfigs == null || _SearchLabelConfigs.Count == 0)
        {
            return;
        }

        int index = Convert.ToInt32(b);
        for(int i = 0; i < _SearchLabelItems.Count; ++i)
        {
            var item = _SearchLabelItems[i];
            item.OnSelected(i == index);
            if(i == index)
            {
                if(_TagSelectedIndex != i)
                {
                    _LibLoaded = false;
                }
                _TagSelectedIndex = i;
                Singleton<TW_ChorusMod>.Inst.GetOrderLibSongListByTag(item.Type, (ret,count,hasMore)=>{
                    if(!_LibLoaded)
                    {
                        _LibContainer.ResetContentInViewList(ret, count, hasMore, !hasMore, false);
                        _LibLoaded = true;
                    }
                    else
                        _LibContainer.UpdatePage(ret, count, hasMore, !hasMore, false);
                });
            }
        }
    }

    #endregion
}
