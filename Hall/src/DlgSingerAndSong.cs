/*
 * Shows the songs available in a room and lets the user filter them by singer and order one. Each
 * time the dialog is shown, ReloadPage fetches room data and does three things: it rebuilds the
 * dropdown entries, groups songs by singer uid, and sizes the scrolling list. Rows and dropdown
 * entries are filled on demand through the events registered in OnInit, and each lookup resolves
 * against curFilterIndex. The bottom panel slides up on show and slides down before Close, which
 * also pops the UI name pushed by Open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityObject = UnityEngine.Object;

public class DlgSingerAndSong : DlgBase
{
    /// <summary>
    /// Single shared instance, created when the class is first used.
    /// </summary>
    public static DlgSingerAndSong _ins = new DlgSingerAndSong();
    private RectTransform _bottomAnchor;
    UIText labelText;
    UIPopMenu _popMenu;
    UIUpdateableScrollingList _libContainer;
    /// <summary>
    /// 0 means all songs; any n above 0 means singer[n-1] of _songAndSingerInRoom. OnSelectFilter,
    /// OnLibItemUpdate, SetItem and OrderSong all read it, so they must agree on this mapping.
    /// </summary>
    private int curFilterIndex;
    private Selrevio.SongAndSingerInRoom _songAndSingerInRoom;
    /// <summary>
    /// Rebuilt by ReloadPage on every successful load; a song with several singers is added under
    /// each singer's uid.
    /// </summary>
    private Dictionary<int, List<Selrevio.SongList>> _songForSingerMap;
    /// <summary>
    /// Position in this list equals the filter index passed to OnSelectFilter.
    /// </summary>
    private List<DropdpwnData> m_PlayerDropDown = new List<DropdpwnData>();
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgSingerAndSong", closeF, trs, "");
        // DoCloseAnimation pops this name only while it is still on top of the stack.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    public override void OnInit(GameObject Go)
    {
        // The lookups depend on the prefab's relatedGameObject order: 0 bottom anchor, 1 count
        // label, 2 pop menu, 3 song list.
        var go = m_Dlg.relatedGameObject;
        this._bottomAnchor = go[0].GetComponent<RectTransform>();
        this.labelText = go[1].GetComponent<UIText>();
        this._popMenu = go[2].GetComponent<UIPopMenu>();
        this._libContainer = go[3].GetComponent<UIUpdateableScrollingList>();
        this.curFilterIndex = 0;
        this.labelText.text = "共0首";

        // Starts the panel a full screen below; InitUI later repositions it by its own height
        // before sliding it in.
        _bottomAnchor.anchoredPosition = new Vector3(0, -Screen.height, 0);

        this.SetEvent((int)Player_Evt.close, -1, this.OnCloseButtonClick);
        this.SetEvent((int)Lib_Evt.OnUpdate, 300, OnLibItemUpdate);
        this.SetEvent((int)my_singlist_evt.Evt_PageReload, 300, OnPageReload);
        //下拉菜单
        this.SetEvent((int)Gift_evt.OnPopMenuInit, 10000, OnPopPlayerInit);//下拉菜单初始化事件
        this.SetEvent((int)Gift_evt.OnPopMenuItemUpdate, 10000, OnPopPlayerItemUpdate);//下拉菜单列表更新事件

        this.SetEvent((int)Player_Evt.clickdropdown, 8000, this.OnClickPlayerDropDown); //下拉菜单点击事件
    }

    private void OnPageReload(int arg1, object arg2)
    {
        this.ReloadPage();
    }

    private void ReloadPage()
    {
        // Shows the loading state before the asynchronous request; both branches of the callback
        // reset the list.
        _libContainer.UpdateLoadingState(true);
        TW_RoomMod.Inst.GetSongAndSingerInRoom((isSuccess, info) =>
        {
            if (!isSuccess)
            {
                // On failure the list is emptied, but any previously loaded room data and singer
                // map stay in place.
                _libContainer.ResetContentInViewList(isSuccess, 0);
            }
            else
            {
                _songAndSingerInRoom = info;

                _libContainer.ResetContentInViewList(isSuccess, _songAndSingerInRoom.song_num);

                // Reset because the singer list may have changed, which would make the old
                // dropdown index point at a different singer.
                curFilterIndex = 0;
                //刷新我的下拉菜单
                InitDropDownPlayer();

                // Example: song A with singer uids 5 and 7 yields {5: [A], 7: [A]}.
                _songForSingerMap = new Dictionary<int, List<Selrevio.SongList>>();

                if (_songAndSingerInRoom.song_list != null)
                {
                    for(int i=0;i< _songAndSingerInRoom.song_list.Count; i++)
                    {
                        var song = _songAndSingerInRoom.song_list[i];
                        // Each song's singer_list is read without a null check.
                        for(int j=0;j< song.singer_list.Count; j++)
                        {
                            var singerId = song.singer_list[j].uid;
                            if (_songForSingerMap.ContainsKey(singerId))
                            {
                                _songForSingerMap[singerId].Add(song);
                            }
                            else
                            {
                                _songForSingerMap.Add(singerId, new List<Selrevio.SongList>() {
                                    song
                                });
                            }
                        }
                    }
                }
                OnSelectFilter(0);
            }
        });


    }

    /// <summary>
    /// Updates the list size and the "共N首" count label for the chosen filter. Example: index 2
    /// selects singer[1]; if that uid has no entry in the map, the count is 0.
    /// </summary>
    private void OnSelectFilter(int arg0)
    {
        this.curFilterIndex = arg0;
        if(curFilterIndex == 0)
        {
            if (_songAndSingerInRoom.song_list == null) {
                this._libContainer.UpdatePage(true, 0);
                this.labelText.text = "共0首";
            }
            else
            {
                this._libContainer.UpdatePage(true, _songAndSingerInRoom.song_list.Count);
                this.labelText.text = string.Format("共{0}首", _songAndSingerInRoom.song_list.Count);
            }
           
        }
        else
        {
            // Requires arg0 to be at most singer.Count, which holds for indices produced by the
            // dropdown built in InitDropDownPlayer.
            var singerId = _songAndSingerInRoom.singer[curFilterIndex - 1].uid;
            int count = 0;
            if (_songForSingerMap.ContainsKey(singerId))
            {
                count = _songForSingerMap[singerId].Count;
            } 
            this._libContainer.UpdatePage(true, count);
            this.labelText.text = string.Format("共{0}首", count);
        }
    }

    private void OnLibItemUpdate(int arg1, object arg2)
    {
        // objs[0] is the row index and objs[1] the recycled row transform.
        object[] objs = arg2 as object[];
        int index = (int)objs[0];
        Transform tTrans = (Transform)objs[1];

        Selrevio.SongList song = null;

        if(curFilterIndex == 0 )
        {
            if (_songAndSingerInRoom.song_list != null && index < _songAndSingerInRoom.song_list.Count)
            {
                song = _songAndSingerInRoom.song_list[index];
            }
        }
        else
        {
            var singerId = _songAndSingerInRoom.singer[curFilterIndex-1].uid;

            if (_songForSingerMap != null && _songForSingerMap.ContainsKey(singerId) && index < _songForSingerMap[singerId].Count)
            {
                song = _songForSingerMap[singerId][index];
            }

        }

        // An index outside the current list leaves the row untouched.
        if (song == null)
        {
            return;
        }

        SetItem(arg1, tTrans, song);

    }
    /// <summary>
    /// Children 1, 2 and 3 of the row's relatedGameObject are the name text, the singer text and
    /// the order button.
    /// </summary>
    private void SetItem(int index, Transform tr, Selrevio.SongList item)
    {
        UIItem uitem = tr.GetComponent<UIItem>();
        if (uitem == null) return;
        tr.gameObject.SetActive(true);
        var go = uitem.relatedGameObject;
        UIText nameTxt= go[1].GetComponent<UIText>();
        UIText singerTxt= go[2].GetComponent<UIText>();
        UIButton btn= go[3].GetComponent<UIButton>();
        // Rows are recycled, so old listeners must be removed or one click would order several
        // songs.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            OrderSong(item);
        });

        nameTxt.text = item.name;

        if (curFilterIndex == 0)
        {
            if (item.singer_list.Count == 1)
            {
                singerTxt.text = "歌手："+item.singer_list[0].name;
            }
            else
            {
                // Each name is followed by "，", including the last one; singers X and Y give
                // "歌手：X，Y，".
                StringBuilder sb = new StringBuilder();
                sb.Append("歌手：");
                for (int i=0;i < item.singer_list.Count; i++)
                {
                    sb.Append(item.singer_list[i].name+"，");
                }
                singerTxt.text = sb.ToString();
            }
        }
        else
        {
            // In a filtered view only the selected singer is shown, even if the song has several.
            singerTxt.text = "歌手：" + _songAndSingerInRoom.singer[curFilterIndex - 1].name;
        }
    }

    private void OrderSong(Selrevio.SongList item)
    {
        // Unfiltered orders credit the song's first singer; filtered orders credit the selected
        // singer. No completion callback is passed.
        if (curFilterIndex == 0)
        {
            TW_RoomMod.Inst.OrderSong(item.song_id, item.singer_list[0].uid, null);
        }
        else
        {
            TW_RoomMod.Inst.OrderSong(item.song_id, _songAndSingerInRoom.singer[curFilterIndex-1].uid, null);
        }
    }

    private void InitUI()
    {
        //回到初始状态
        _bottomAnchor.anchoredPosition = new Vector3(0, -_bottomAnchor.rect.height, 0);
        // Slides up to 0 over 0.25 s with InBack easing after a 0.01 s delay.
        _bottomAnchor.DOAnchorPosY( 0, 0.25f).SetEase(Ease.InBack).SetDelay(0.01f);
    }

    public override void OnShow()
    {
        base.OnShow();
        // ReloadPage is asynchronous, so the slide-in starts before the data arrives.
        ReloadPage();
        InitUI();
    }
    void OnCloseButtonClick(int a, object b)
    {
        DoCloseAnimation();
    }

    public override void NativeBackBtnEvent(object b)
    {
        OnCloseButtonClick(0, null);
    }

    private void DoCloseAnimation()
    {
        Sequence seq = DOTween.Sequence();
        var ease = Ease.OutBack;

        // Close runs in a callback appended after the slide-down, so the dialog stays visible
        // until the tween finishes.
        seq.Append(_bottomAnchor.DOAnchorPosY(-_bottomAnchor.rect.height, 0.25f).SetEase(ease))               
            .AppendCallback(() =>
            {
                Close();
                // Pops only when this dialog is on top, and TopUIName is updated only if the stack
                // still has entries.
                if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
                {
                    DlgBase.UINameStack.Pop();
                    if (DlgBase.UINameStack.Count > 0)
                    {
                        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
                    }
                }
            }).Play();
    }
    /// <summary>
    /// 我的下拉菜单--初始化
    /// </summary>
    void InitDropDownPlayer()
    {
        m_PlayerDropDown.Clear();
        // Entry 0 is the "all singers" item; singer[i] gets value i+1, which matches
        // curFilterIndex.
        int val = 0;
        {
            DropdpwnData item = new DropdpwnData();
            item.title = "房间所有歌手";
            item.imageUrl = "";
            item.value = 0;
            m_PlayerDropDown.Add(item);
            val++;
        }
   
        if (_songAndSingerInRoom.singer != null)
        {
            for (int i = 0; i < _songAndSingerInRoom.singer.Count; i++)
            {
                DropdpwnData item = new DropdpwnData();
                item.title = _songAndSingerInRoom.singer[i].name;
                item.imageUrl = _songAndSingerInRoom.singer[i].avatar;
                item.value = val;
                m_PlayerDropDown.Add(item);
                val++;
            }
        }

        // Resets the menu label and icon to match the reset filter.
        _popMenu.SetText("房间所有歌手");
        _popMenu.SetIcon("");
        curFilterIndex = 0;
    }

    private void OnPopPlayerInit(int a, object b)
    {
        object[] objs = (object[])b;
        UIPopMenuContent content = (UIPopMenuContent)objs[0];
        // Sizes the menu background to the current entry count.
        content.ReSize(m_PlayerDropDown.Count, 4);//设置背景
    }

    private void OnClickPlayerDropDown(int sort, object objMsg)
    {
        // The clicked value serves as both the list index and the new filter index.
        int itemSort = System.Convert.ToInt32(objMsg);
        _popMenu.SetText(m_PlayerDropDown[itemSort].title);
        _popMenu.SetIcon(m_PlayerDropDown[itemSort].imageUrl);
        _popMenu.OnCloseClick();
        OnSelectFilter(itemSort);
   
    }

    private void OnPopPlayerItemUpdate(int a, object b)
    {
        object[] objs = (object[])b;
        int index = (int)objs[0];
        int lastSort = (int)objs[1];
        Transform tTrans = (Transform)objs[2];

        //我的cmp管理
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        Dictionary<string, object> target = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tTrans);
        if (target == null)
        {
            // A transform not seen before gets a wrapper that is registered so later updates reuse
            // it.
            target = DropDownPlayerItem.Make(tTrans);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], target);
        }

        DropdpwnData obj = null;
        List<DropdpwnData> values = m_PlayerDropDown;

        if (values != null)
        {
            // An index beyond the entries leaves the row unchanged.
            if (index < values.Count)
            {
                obj = values[index];
            }
        }

        if (obj != null)
        {
            DropDownPlayerItem.SetItem(target, obj, _popMenu.defaultIcon);
        }
    }
}
