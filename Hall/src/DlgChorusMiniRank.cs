/*
 * Shows a chorus song leaderboard dialog: when it opens, it fetches the song history and builds
 * one rank page plus one tab button for each song. It then selects the first tab. Selecting a tab,
 * by click or by swiping the pager, highlights the button and centres it. It also requests that
 * song's ranking, and the reply fills the matching page. The recycled rows of each page are routed
 * back to the page that owns them. Hiding the dialog destroys every page and tab, so each showing
 * rebuilds from scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DlgChorusMiniRank : DlgBase
{
    /// <summary>
    /// Shared instance; the close handler closes the dialog through it.
    /// </summary>
    public static DlgChorusMiniRank _ins = new DlgChorusMiniRank();


    UIScrollView _ToggleScrollView;
    Transform _ToggleContent;
    GameObject _ToggleTemp;
    GameObject _EmptyObj;

    UIScrollView _PageScrollView;
    PageMgr _PageMgr;
    Transform _PageContent;
    GameObject _RankPageTemp;

    GameObject _ReLoadObj;
    GameObject _Loading;

    UIScrollViewMoveTo _ScrollViewMove;

    List<ChorusRankPageView> _PageViews = new List<ChorusRankPageView>();
    /// <summary>
    /// -1 means no tab is selected yet, so the first call to _SetTabInfo after a rebuild always
    /// runs.
    /// </summary>
    int _CurrentTabIndex = -1;
    List<ChorusRanSongButtonView> _ToggleViews = new List<ChorusRanSongButtonView>();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChorusMiniRank", closeF, trs, "");
        // Pushes this dialog's name and then reads it back as the top UI name, so TopUIName always
        // matches the stack top.
        UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);

        {
            // 因为动态生成的节点需要Mgr.AddChild，所以只能手动获取相关物体了
            var objs = m_Dlg.relatedGameObject;
            // Slots of relatedGameObject: 0 is the tab scroll view and 1 is its content. 2 holds
            // the page scroll view and PageMgr, and 3 is the page content. 4 is reload, 5 is
            // loading, 6 and 7 are the tab and page templates, and 8 is the empty marker.
            _ToggleScrollView = objs[0].GetComponent<UIScrollView>();
            _ToggleContent = objs[1].transform;

            _ScrollViewMove = objs[0].AddComponent<UIScrollViewMoveTo>();

            _PageScrollView = objs[2].GetComponent<UIScrollView>();
            _PageMgr = objs[2].GetComponent<PageMgr>();
            _PageContent = objs[3].transform;

            _ReLoadObj = objs[4];
            _Loading = objs[5];
            _ToggleTemp = objs[6];
            _RankPageTemp = objs[7];
            _EmptyObj = objs[8];
        }

        SetEvent(EventId.OnClick, EventTargetId.Default, _OnCloseEvt);
        SetEvent(EventId.PageChange, EventTargetId.MiniRankShower, _OnPageChange);
        SetEvent(EventId.WrapContentUpdateItem, EventTargetId.ChorusRankSongNameList, _OnItemUpdate);
        SetEvent(EventId.OnClick, EventTargetId.Choruseonpage, _OnClickTab);
    }


    public override void OnShow()
    {
        base.OnShow();
        // Reset here because Clear does not reset it, and the new tabs start unselected.
        _CurrentTabIndex = -1;
        IxsaRa.Singleton<TW_ChorusMod>.Inst.GetHistorySongList((bool suc1, int count, bool suc2) =>
        {
            List<ChorusSearchSongInfo> HistorySongInfos = IxsaRa.Singleton<TW_ChorusMod>.Inst.HistorSongInfos;
            // With no history, nothing is built and no tab is selected, so _SetTabInfo is never
            // reached with an empty list.
            if (HistorySongInfos == null || HistorySongInfos.Count == 0)
            {
                return;
            }
            _InitPageView(IxsaRa.Singleton<TW_ChorusMod>.Inst.HistorSongInfos);

        });
    }

    void _InitPageView(List<ChorusSearchSongInfo> songs)
    {
        var tabcurindex = 0;
        for (var i = 0; i < songs.Count; i++)
        {
            var Song = songs[i];
            {
                // 分页界面
                GameObject pageGo = GameObject.Instantiate(_RankPageTemp);
                pageGo.SetActive(true);
                pageGo.transform.SetParent(_PageContent.transform, false);
                pageGo.transform.localScale = Vector3.one;
                // The page is registered under the same index i that the tab button carries, so
                // page index and tab index stay interchangeable.
                _PageMgr.AddChild(i, pageGo.transform);

                ChorusRankPageView pageView = pageGo.AddComponent<ChorusRankPageView>();
                pageView.SetSong(Song);
                _PageViews.Add(pageView);
            }




            {
                // toggle 按钮
                GameObject toggleGo = GameObject.Instantiate(_ToggleTemp);
                var cuiButton = toggleGo.GetComponent<UIButton>();
                cuiButton.controlID = EventTargetId.Choruseonpage;
                // The button's value is its tab index; _OnClickTab reads it back as the event
                // payload.
                cuiButton.value = i;

                ChorusRanSongButtonView toggleView = toggleGo.AddComponent<ChorusRanSongButtonView>();
                toggleGo.SetActive(true);
                toggleView.SetName(Song.name);
                toggleView.Select(false);
                toggleGo.transform.SetParent(_ToggleContent.transform, false);
                toggleGo.transform.localScale = Vector3.one;
                _ToggleViews.Add(toggleView);
            }

        }

        // Selects tab 0, which also issues the rank request for the first song.
        _SetTabInfo(-1, tabcurindex);

        m_Dlg.StartCoroutine(_ForceRebuild());

    }

    IEnumerator _ForceRebuild()
    {
        // 等2帧，确保content已经构建好，并且页面初始化到了第0个
        yield return null;
        yield return null;
        // Rebuilds the tab strip's layout so the buttons' positions reflect their names.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_ToggleContent.transform as RectTransform);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Pages and tabs are destroyed on every hide, and OnShow builds them again.
        Clear();
    }

    public override void Clear()
    {
        base.Clear();

        foreach (var view in _PageViews)
        {
            GameObject.Destroy(view.gameObject);
        }
        _PageViews.Clear();
        // Emptying PageMgr's list lets the next build register pages from index 0 again.
        _PageMgr.pageLst.Clear();
        foreach (var it in _ToggleViews)
        {
            GameObject.Destroy(it.gameObject);
        }
        _ToggleViews.Clear();
    }

    void _OnCloseEvt(int a, object b)
    {
        _ins.Close();
    }

    void _OnPageChange(int a, object b)
    {
        // The payload is an object array whose first element is the new page index.
        var idx = (int)(b as object[])[0];

        _SetTabInfo(-1, idx);
    }

    void _OnClickTab(int a, object b)
    {
        var idx = Convert.ToInt32(b);
        // This only moves the pager and does not set the highlight itself; _OnPageChange calls
        // _SetTabInfo.
        _PageMgr.Page2Index(idx, true);
    }

    void _SetTabInfo(int a, object b)
    {
        int i = Convert.ToInt32(b);
        // Staying on the same tab returns early, so a repeated page-change event does not fire
        // another rank request.
        if (_CurrentTabIndex == i) { return; }
        _CurrentTabIndex = i;
        for (var j = 0; j < _ToggleViews.Count; j++)
        {
            _ToggleViews[j].Select(j == _CurrentTabIndex);


        }
        _View2Center(_ToggleViews[i].transform);
        ChorusRankPageView pageView = _PageViews[i];
        ChorusSearchSongInfo song = _PageViews[i].ChorusSearchSongInfo;
        // The reply is bound to the captured pageView, so a late reply for an earlier tab still
        // fills its own page. _EmptyObj is shared, so it reflects whichever reply arrived last.
        IxsaRa.Singleton<TW_ChorusMod>.Inst.GetSongRank(song.song_code, (data) =>
        {
            _EmptyObj.SetActive(data.list.Count == 0);
            pageView.SetData(data);

        });
    }

    void _View2Center(Transform tran)
    {

        // Scrolls the tab strip toward the selected button; 5f is passed straight to MoveToItem.
        _ScrollViewMove.MoveToItem(tran, 5f);

    }


    void _OnItemUpdate(int a, object b)
    {
        var args = b as object[];
        var index = (int)args[0];
        var t = (Transform)args[1];
        // Rows are routed to the page that holds them, so a reply for one page fills only its own
        // rows.
        ChorusRankPageView pageView = t.GetComponentInParent<ChorusRankPageView>();
        pageView.SetItem(t, index);
    }

    public void SetUIState(UIState state)
    {
        // m_Dlg is null until the prefab has loaded, and the call does nothing in that case.
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }
}
public class ChorusRankPageView : MonoBehaviour
{
    ChorusRankSelfView _ChorusRankSelfView;
    public ChorusSearchSongInfo ChorusSearchSongInfo
    {
        get
        {
            return _ChorusSearchSongInfo;
        }
    }


    ChorusSearchSongInfo _ChorusSearchSongInfo;
    ChorusRankData _Data;
    protected GameObject[] _Objs;
    protected UIWrapContent _Content;
    private void Awake()
    {
        // Slot 0 holds the wrap content for the rows, and slot 1 holds the player's own rank row.
        _Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _Content = _Objs[0].GetComponent<UIWrapContent>();
        _ChorusRankSelfView = _Objs[1].AddComponent<ChorusRankSelfView>();
    }
    public void SetSong(ChorusSearchSongInfo data)
    {
        _ChorusSearchSongInfo = data;
    }

    public void SetData(ChorusRankData data)
    {
        _Data = data;
        _ChorusRankSelfView.SetData(data.self_data);
        var count = data.list.Count;
        // Only the row count is handed to the wrap content; the row contents come later through
        // SetItem.
        _Content.SetDataNum(count, 0, true, true);

    }
    public void SetItem(Transform tr, int index)
    {
        // Rows are recycled by the wrap content, so an existing ChorusRankView is reused rather
        // than added again. The call expects SetData to have run first, because the row is looked
        // up in _Data.list.
        var _ChorusRankView = tr.gameObject.GetOrAddComponent<ChorusRankView>();
        ChorusPlayerRankData dayData = _Data.list[index];
        _ChorusRankView.SetData(dayData);
    }
}
public class ChorusRankView : MonoBehaviour
{
    GameObject _OtherRankObj;
    UIText _OtherRankTxt;
    UIText _NameTxt;
    UIText _ScoreTxt;
    GameObject _TopThreeRankObj;
    protected GameObject[] _Objs;

    /// <summary>
    /// Keys 0 to 2 map ranks 1 to 3 to their badge objects.
    /// </summary>
    Dictionary<int, GameObject> _TopThreeRank2Obj = new Dictionary<int, GameObject>();

    private void Awake()
    {
        _Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _TopThreeRank2Obj.Add(0, _Objs[0]);
        _TopThreeRank2Obj.Add(1, _Objs[1]);
        _TopThreeRank2Obj.Add(2, _Objs[2]);
        _OtherRankObj = _Objs[3];
        _OtherRankTxt = _Objs[4].GetComponent<UIText>();
        _NameTxt = _Objs[5].GetComponent<UIText>();
        _ScoreTxt = _Objs[6].GetComponent<UIText>();
        _TopThreeRankObj = _Objs[7];
        _TopThreeRankObj.SetActive(false);
        _OtherRankObj.SetActive(true);
    }


    public void SetData(ChorusPlayerRankData data)
    {
        // Ranks 1 to 3 show the badge group instead of the number. Rank 2, for example, lights
        // only key 1. The number text is still written below; it is only hidden.
        if (data.rank <= 3)
        {
            _TopThreeRankObj.SetActive(true);
            _OtherRankObj.SetActive(false);
            foreach (var it in _TopThreeRank2Obj)
            {
                it.Value.SetActive(it.Key == data.rank - 1);
            }
        }
        else
        {
            _TopThreeRankObj.SetActive(false);
            _OtherRankObj.SetActive(true);
        }

        _NameTxt.SetText(data.room_info.title);
        _ScoreTxt.SetText($"{data.score} 分");
        _OtherRankTxt.SetText($"{data.rank}");
    }
}
public class ChorusRankSelfView : MonoBehaviour
{
    GameObject _OtherRankObj;
    UIText _OtherRankTxt;
    UIText _NameTxt;
    UIText _ScoreTxt;
    GameObject _TopThreeRankObj;
    protected GameObject[] _Objs;
    private void Awake()
    {
        // Uses the same slot layout as ChorusRankView but skips slots 0 to 2, so no top-three
        // badges are shown here.
        _Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _OtherRankObj = _Objs[3];
        _OtherRankTxt = _Objs[4].GetComponent<UIText>();
        _NameTxt = _Objs[5].GetComponent<UIText>();
        _ScoreTxt = _Objs[6].GetComponent<UIText>();
        _TopThreeRankObj = _Objs[7];
        _TopThreeRankObj.SetActive(false);
        _OtherRankObj.SetActive(true);
    }


    public void SetData(ChorusPlayerRankData data)
    {
        // Without data for the player, the whole row is hidden.
        gameObject.SetActive(data != null);
        if (data == null)
        {
            return;
        }

        // While a current song is set, the score and rank are withheld and shown as "to be
        // revealed" and "?".
        if (IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo != null)
        {
            _NameTxt.SetText(data.room_info.title);
            _ScoreTxt.SetText($"即将揭晓");
            _OtherRankTxt.SetText($"?");
        }
        else
        {
            // A rank of 0 is shown as a dash instead of a number.
            _OtherRankTxt.SetText(data.rank == 0 ? $"—" : $"{data.rank}");
            _NameTxt.SetText(data.room_info.title);
            _ScoreTxt.SetText($"{data.score} 分");
        }
    }
}

public class ChorusRanSongButtonView : MonoBehaviour
{
    UIText _Text;
    UIImage _ImgSelect;

    void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _Text = objs[0].GetComponent<UIText>();
        _ImgSelect = objs[1].gameObject.GetComponent<UIImage>();
    }

    public void SetName(string name)
    {
        _Text.SetText(name);
        // The layout is rebuilt one frame later, after the new text has been set.
        StartCoroutine(_ForceRebuild());
    }

    public void Select(bool isSelect)
    {
        var c = _ImgSelect.color;
        // Only the highlight's alpha changes, between 0 and 1, so the image stays active and keeps
        // its place in the layout.
        c.a = isSelect ? 1 : 0;
        _ImgSelect.color = c;
    }

    IEnumerator _ForceRebuild()
    {
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.transform as RectTransform);
    }
}
