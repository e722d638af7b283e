/*
 * Runs the chorus ranking dialog: one page per song from the history list, plus a final page for
 * the overall ranking, with a strip of song buttons and a two-way toggle above them. OnShow asks
 * TW_ChorusMod for the song list and builds the pages and buttons when it answers; a page, its
 * button and its _PageViews entry share one index. A page change reaches _SetTabInfo, which
 * selects the matching button and requests that song's rank, or requests the overall rank. OnHide
 * clears the built pages and buttons so the next show builds them again.
 */
using IxsaRa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DlgChorusBigRank : DlgBase
{
    private UIScrollView _ToggleScrollView;
    private Transform _ToggleContent;
    private GameObject _ToggleTemp;
    private GameObject _EmptyObj;

    private UIScrollView _PageScrollView;
    private PageMgr _PageMgr;
    private Transform _PageContent;
    private GameObject _RankPageTemp;
    
    private GameObject _ReLoadObj;
    private GameObject _Loading;

    // 当前选中的index
    private int _ToggleIndex;

    // 滚动的自动居中
    private UIScrollViewMoveTo _ScrollViewMove;

    private ChorusTotalRankView _ChorusTotalRankView;
    private ChorusToggleView _ChorusToggleView;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChorusBigRank", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        var objs = m_Dlg.relatedGameObject;
        _ToggleScrollView = objs[0].GetComponent<UIScrollView>();
        _ToggleContent = objs[1].transform;
        // _View2Center uses this mover to bring the selected button into view.
        _ScrollViewMove = objs[0].AddComponent<UIScrollViewMoveTo>();
        _PageScrollView = objs[2].GetComponent<UIScrollView>();
        _PageMgr = objs[2].GetComponent<PageMgr>();
        _PageContent = objs[3].transform;
        _ReLoadObj = objs[4];
        _Loading = objs[5];
        _ToggleTemp = objs[6];
        _RankPageTemp = objs[7];
        _EmptyObj = objs[8];
        _ChorusToggleView= objs[9].AddComponent<ChorusToggleView>();
        _ChorusTotalRankView= objs[10].AddComponent<ChorusTotalRankView>();

        SetEvent((int)EventId.EVT_Category_UI, (int)EventId.Close_Event_UI, this._OnCloseEvt);
        // Page events with id 101 reach _OnPageChange, which selects by the page index they carry.
        SetEvent((int)EventId.EVT_Category_PageMgr, 101, this._OnPageChange);
        // The two item-update events feed song page rows and overall rank rows respectively.
        SetEvent((int)EventId.EVT_Category_Common, (int)EventId.Common_ScrollView_Item_Update, this._OnItemUpdate);
        SetEvent((int)EventId.EVT_Category_Common, (int)EventId.Common_ScrollView_Item_Update2, this._OnTotalRankItemUpdate);

        SetEvent((int)EventId.EVT_Category_UI, (int)EventId.CLick_Tab, this._OnClickTab);
        SetEvent((int)EventId.EVT_Category_UI, (int)EventId.CLick_Toggle_Tab, this._OnToggleClickTab);
    }


    public override void OnShow()
    {
        // 每次显示都要创建一顿新的 因为数据可能变了
        base.OnShow();
        // Reset to -1 so that the first _SetTabInfo call, with index 0, is not skipped as a
        // repeat.
        this._CurrentTabIndex = -1;
        IxsaRa.Singleton<TW_ChorusMod>.Inst.GetHistorySongList((_, _, _) =>
        {
            var songs = IxsaRa.Singleton<TW_ChorusMod>.Inst.HistorSongInfos;
            // A null or empty song list builds nothing, not even the overall page.
            if (songs is not { Count: > 0 })
            {
                return;
            }
            
            _InitPageView(IxsaRa.Singleton<TW_ChorusMod>.Inst.HistorSongInfos);
        });
    }

    private void _InitPageView(List<ChorusSearchSongInfo> songs)
    {
        var selectIndex = 0;
        for (var index = 0; index < songs.Count; index++)
        {
            var song = songs[index];
            var pageView = Object.Instantiate(_RankPageTemp);
            
            pageView.SetActive(true);
            pageView.transform.SetParent(_PageContent.transform, false);
            pageView.transform.localScale = Vector3.one;
            // Each page is registered with PageMgr under the song's index, which matches the
            // button value and the _PageViews index below.
            _PageMgr.AddChild(index, pageView.transform);

            var rankPageView= pageView.AddComponent<ChorusRankPageView>();
            rankPageView.SetSong(song);
            _PageViews.Add(rankPageView);

            var toggleObj = Object.Instantiate(_ToggleTemp);
            var button = toggleObj.GetComponent<UIButton>();
            button.controlID = 7100;
            button.value = index;
            var songButtonView = toggleObj.AddComponent<ChorusRanSongButtonView>();
            
            toggleObj.SetActive(true);
            songButtonView.SetName(song.name);
            // All buttons start unselected; _SetTabInfo selects one of them.
            songButtonView.Select(false);
            toggleObj.transform.SetParent(_ToggleContent.transform, false);
            toggleObj.transform.localScale = Vector3.one;
            _ToggleViews.Add(songButtonView);
        }

        var objs = m_Dlg.relatedGameObject;
        // The overall rank view from related object 10 is moved into the page content and added as
        // the last page, at index songs.Count.
        objs[10].SetActive(true);
        objs[10].transform.SetParent(_PageContent.transform, false);
        objs[10].transform.localScale = Vector3.one;
        _PageMgr.AddChild(_PageMgr.pageLst.Count, objs[10].transform);
        
        // Opens on the first song; this index must differ from _CurrentTabIndex for the selection
        // to run.
        this._SetTabInfo(-1, selectIndex);
        // The buttons are added in this frame, so the strip's layout rebuild is deferred to a
        // coroutine that waits two frames.
        m_Dlg.StartCoroutine(_ForceRebuild());
    }

    IEnumerator _ForceRebuild()
    {
        yield return null;
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(_ToggleContent.transform as RectTransform);
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Hiding clears the built pages and buttons so that OnShow can rebuild them from fresh
        // data.
        Clear();
    }

    public override void Clear()
    {
        base.Clear();

        // 清掉生成的列表
        foreach (var pageView in _PageViews)
        {
            GameObject.Destroy(pageView.gameObject);
        }
        _PageViews.Clear();
        // Only the page list is emptied; the overall rank page is kept rather than destroyed, and
        // is added back on the next build.
        _PageMgr.pageLst.Clear();

        foreach (var toggleView in _ToggleViews)
        {
            GameObject.Destroy(toggleView.gameObject);
        }
        _ToggleViews.Clear();
    }

    private void _OnCloseEvt(int a, object b)
    {
        _ins.Close();
    }

    private void _OnPageChange(int a, object b)
    {
        var objs = (object[])b;
        var index = (int)objs[0];
        this._SetTabInfo(-1, index);
    }

    private void _OnClickTab(int a, object b)
    {
        var tabIndex = System.Convert.ToInt32(b);
        // This handler only moves the pager and does not call _SetTabInfo itself.
        this._PageMgr.Page2Index(tabIndex);
    }

    private void _OnToggleClickTab(int a, object b)
    {
        var index = System.Convert.ToInt32(b);
        // Toggle 0 returns to the last selected song page kept in _ToggleIndex; any other value
        // opens the overall page, which is always last.
        if (index == 0)
        {
            _PageMgr.Page2Index(_ToggleIndex);
        }
        else
        {
            _PageMgr.Page2Index(_PageMgr.pageLst.Count -1);
        }
    }
    
    private List<ChorusRankPageView> _PageViews = new List<ChorusRankPageView>();
    private int _CurrentTabIndex = -1;

    private List<ChorusRanSongButtonView> _ToggleViews = new List<ChorusRanSongButtonView>();
    private void _SetTabInfo(int a, object b)
    {
        var tagIndex = System.Convert.ToInt32(b);
        if (this._CurrentTabIndex == tagIndex)
        {
            return;
        }
        
        this._CurrentTabIndex = tagIndex;
        // Song pages light toggle 0 and the overall page lights toggle 1; for example, with 3
        // songs, index 3 lights toggle 1 and hides the button strip.
        this._ChorusToggleView.SetSelectToggle(tagIndex < _ToggleViews.Count ? 0 : 1);
        _ToggleContent.gameObject.SetActive(tagIndex < _ToggleViews.Count);
        
        // The empty marker is hidden on every change, and only a song rank reply can show it
        // again.
        _EmptyObj.SetActive(false);
        if (this._CurrentTabIndex < _ToggleViews.Count)
        {
            // Remembers the song page so that toggle 0 can return to it.
            this._ToggleIndex = _CurrentTabIndex;
            for (int index = 0; index < _ToggleViews.Count; index++)
            {
                _ToggleViews[index].Select(index == _CurrentTabIndex);
            }
            this._View2Center(_ToggleViews[tagIndex].transform);
            // pageView is captured so the reply fills the page that was requested, even if another
            // page is selected in the meantime.
            var pageView = _PageViews[tagIndex];
            var songInfo = _PageViews[tagIndex].ChorusSearchSongInfo;
            TW_ChorusMod.Inst.GetSongRank(songInfo.song_code,(data) =>
            {
                _EmptyObj.SetActive(data.list.Count == 0);
                pageView.SetData(data);
            });
            
        }
        else
        {
            // The overall page is filled from a new request on each visit.
            TW_ChorusMod.Inst.GetTotalRank((data) =>
            {
                _ChorusTotalRankView.SetData(data);
            });
        }
    }
    
    // 定位中间
    private void _View2Center(Transform tran)
    {
        _ScrollViewMove.MoveToItem(tran, 5);
    }
    /// <summary>
    /// Rows are routed to the song page that holds them, so a reply for one page fills only its
    /// own rows.
    /// </summary>
    private void _OnItemUpdate(int a, object b)
    {
        // The payload is an object array holding the row index first and the row transform second.
        var objs = b as object[];
        var index = (int)objs[0];
        var tran = (Transform)objs[1];
        tran.GetComponentInParent<ChorusRankPageView>().SetItem(tran, index);
    }
    private void _OnTotalRankItemUpdate(int a, object b)
    {
        var objs = b as object[];
        var index = (int)objs[0];
        var tran = (Transform)objs[1];
        
        // Overall rank rows are passed to the view, which offsets the index past the podium.
        _ChorusTotalRankView.SetItem(tran, index);
    }
    
    public void SetUIState(UIState state)
    {
        // Does nothing while m_Dlg is null.
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }

    /// <summary>
    /// A single shared instance; the close handler closes the dialog through it.
    /// </summary>
    public static DlgChorusBigRank _ins = new DlgChorusBigRank();
}
