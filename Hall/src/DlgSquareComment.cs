/*
 * Shows one square post with its comment thread and lets the user post a top-level comment, reply
 * to a comment, or reply to a sub-comment. Open stores the post id. OnInit binds the prefab's
 * related objects by index and wires the scroll and button handlers. OnShow calls GetPageData,
 * which fetches the post and then LoadAllCommentList, which pages through every comment before
 * RefreshPage draws rows from reusable pools. DoComment sets replyMode and the reply targets,
 * which OnSendButtonClick later reads to pick the save request. Server callbacks return early when
 * m_OnOpen is false, so results arriving after the dialog has closed are not applied.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DlgSquareComment : DlgBase
{
    /// <summary>
    /// Only overwritten when Open receives a non-null param, so opening without one keeps the
    /// previous post id. Both the detail request and the comment-list requests use it.
    /// </summary>
    private int postId;

    /// <summary>
    /// Used for the like-count text when isLike holds, and textOffColor otherwise. The components
    /// are 0–255 values divided by 255.
    /// </summary>
    private Color textOnColor = new(252f / 255f, 96f / 255f, 127f / 255f);
    private Color textOffColor = new(196f / 255f, 192f / 255f, 219f / 255f);

    private SquarePostInfo curPostInfo;
    private PostCommentList commentList;

    /// <summary>
    /// One-shot timer that hides loadingObj. Showloading replaces it and OnHide removes it, so it
    /// cannot fire after the dialog is hidden.
    /// </summary>
    private GmTimer m_ApplayTimer;
    private GameObject loadingObj;
    private GameObject reloadObj;
    private UIItem postItem;
    private GameObject emptyPage;
    private GameObject commentPage;
    private GameObject commentItem;

    private UIItem bottomItem;

    private UIInputField _inputField;
    private UIText placeHolder;
    private GameObject replyObj;
    private UIText replyTip;

    private UIScrollViewUpdateHelper _updateHelper;

    /// <summary>
    /// Pool of instantiated top-level comment rows. It stays index-aligned with subCommentItemList,
    /// whose entry i holds the sub-comment rows under row i. RefreshPage reuses and hides rows but
    /// never destroys them.
    /// </summary>
    private List<GameObject> commentItemList = new List<GameObject>();
    private List<List<GameObject>> subCommentItemList = new List<List<GameObject>>();

    /// <summary>
    /// Set only by DoComment. It starts at 0 and is not reset after a send, so later sends keep
    /// targeting the same reply until DoComment is called again.
    /// </summary>
    private int replyMode; // 0.发布  1.回复  2.回复评论

    /// <summary>
    /// Filled by DoComment for modes 1 and 2. OnSendButtonClick dereferences it in those modes.
    /// </summary>
    private PostCommentInfo curReplyInfo;
    private SubCommentInfo curSubReplyInfo;

    private SourceDlgType sourceType = SourceDlgType.None;
    /// <summary>
    /// Open resets sourceType, so SetSource must be called after Open for the close button to
    /// return to the right dialog. The param cast requires a boxed int. Pushing mz_Name lets
    /// NativeBackBtnEvent check whether this dialog is on top.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        sourceType = SourceDlgType.None;
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.SquareComment;
        if (param != null)
        {
            this.postId = (int)param;
        }
        LoadPrefab("DlgSquareComment", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public void SetSource(SourceDlgType source)
    {
        sourceType = source;
    }

    /// <summary>
    /// The indices into relatedGameObject must match the prefab's ordering. Pull-to-refresh calls
    /// GetPageData(true), which skips the loading overlay, and reaching the end of the list calls
    /// LoadMoreCommentList. The pools and data are cleared here so that a re-initialised prefab
    /// starts empty.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        GameObject[] init_related_objects = m_Dlg.relatedGameObject;

        loadingObj = init_related_objects[0];
        reloadObj = init_related_objects[1];
        postItem = init_related_objects[2].GetComponent<UIItem>();
        emptyPage = init_related_objects[3];
        commentPage = init_related_objects[4];
        commentItem = init_related_objects[5];

        bottomItem = init_related_objects[6].GetComponent<UIItem>();
        _inputField = bottomItem.relatedGameObject[0].GetComponent<UIInputField>();
        placeHolder = bottomItem.relatedGameObject[1].GetComponent<UIText>();
        replyObj = bottomItem.relatedGameObject[2];
        replyTip = bottomItem.relatedGameObject[3].GetComponent<UIText>();
        
        _updateHelper = init_related_objects[7].GetComponent<UIScrollViewUpdateHelper>();
        _updateHelper.SetUpdateable(true, () =>
        {
            GetPageData(true);
        });
        _updateHelper.SetLoadMoreable(true, () =>
        {
            LoadMoreCommentList();
        });

        this.commentItemList.Clear();
        this.subCommentItemList.Clear();
        this.curPostInfo = null;
        this.commentList = null;

        SetEvent(10, 2, OnCloseButtonClick);
        SetEvent(10, 3, OnMoreButtonClick);
        SetEvent(10, -100, OnReloadButtonClick);
        SetEvent(10, 100, OnSendButtonClick);
        SetEvent(61, 0, OnSendButtonClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        InitUI();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Cancels a pending loading-timer callback so it does not touch loadingObj after hiding.
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
    }

    public static DlgSquareComment _ins = new();

    public override void NativeBackBtnEvent(object b)
    {
        // Closes only when this dialog is the top entry recorded in UINameStack, so the back key
        // does not close it while another dialog is on top.
        if (TopUIName == mz_Name)
            OnCloseButtonClick(0, null);
    }

    void OnCloseButtonClick(int arg1, object arg2)
    {
        SquareTools.ToDlg(this, sourceType);
    }

    void OnMoreButtonClick(int arg1, object arg2)
    {
        if (this.curPostInfo == null)
            return;
        // Does nothing until the post detail has loaded. It passes 0, the author's user id and the
        // author's nickname to the more panel.
        DlgMorePanel.Ins.Open(null, null, new object[] { 0, this.curPostInfo.UserInfo.UserId, this.curPostInfo.UserInfo.NickName });
    }

    void OnReloadButtonClick(int a, object b)
    {
        GetPageData(false);
    }

    /// <summary>
    /// Input of only whitespace is still sent, because only null or empty text is rejected. The
    /// input is cleared only when the request succeeds, so a failed send keeps the typed text.
    /// </summary>
    void OnSendButtonClick(int arg1, object arg2)
    {
        if (string.IsNullOrEmpty(_inputField.text))
            return;

        switch (this.replyMode)
        {
            case 0:
                if (this.curPostInfo == null)
                    break;
                IxsaRa.Singleton<TW_SquareMod>.Inst.SquareCommentSavePost(this.curPostInfo.PostCommentId, _inputField.text, 2, (bool a, PostCommentInfo b) =>
                {
                    if (a)
                    {
                        _inputField.text = "";
                        if (this.commentList == null)
                        {
                            // A comment sent before any list has loaded triggers a full reload
                            // instead of a local append.
                            this.ReloadCommentList();
                        }
                        else
                        {
                            if (this.commentList.List == null)
                            {
                                this.commentList.List = new List<PostCommentInfo>();
                            }
                            // Mode 0 appends the returned comment locally and redraws, avoiding a
                            // full reload. The empty page is swapped out because the list now has
                            // at least one item.
                            this.commentList.List.Add(b);
                            this.emptyPage.SetActive(false);
                            this.commentPage.SetActive(true);

                            this.RefreshPage();
                        }
                    }
                });
                break;
            case 1:
                // Relies on curReplyInfo and commentList being set, as a click on a loaded comment
                // row does through DoComment(1, ...).
                IxsaRa.Singleton<TW_SquareMod>.Inst.SquareCommentSaveComment(this.curReplyInfo.ParentPostId, this.curReplyInfo.PostCommentId, _inputField.text, (bool a, PostCommentInfo b) =>
                {
                    if (a)
                    {
                        _inputField.text = "";
                        //刷新二级评论
                        for (var i = 0; i < this.commentList.List.Count; i++)
                        {
                            if (this.commentList.List[i].PostCommentId == this.curReplyInfo.PostCommentId)
                            {
                                if (this.commentList.List[i].Comments == null)
                                {
                                    this.commentList.List[i].Comments = new List<SubCommentInfo>();
                                }
                                // The returned PostCommentInfo is converted to a SubCommentInfo
                                // and attached to every loaded comment whose id matches.
                                // CreateTime uses the local clock with its offset so that
                                // NormalTime can parse it back; a fresh reply therefore falls in
                                // the under-one-hour branch.
                                SubCommentInfo subCommentInfo = new SubCommentInfo
                                {
                                    CommentId = b.PostCommentId,
                                    UserInfo = b.UserInfo,
                                    Content = b.PostContent,
                                    Reply = b.Reply,
                                    CreateTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                                };
                                this.commentList.List[i].Comments.Add(subCommentInfo);
                            }
                        }
                        RefreshPage();
                    }
                });
                break;
            case 2:
                // Replies to a sub-comment are not patched in locally; the whole comment list is
                // fetched again instead.
                IxsaRa.Singleton<TW_SquareMod>.Inst.SquareCommentSaveCommentThree(this.curReplyInfo.ParentPostId, this.curReplyInfo.PostCommentId, this.curSubReplyInfo.CommentId, _inputField.text, (bool a, PostCommentInfo b) =>
                {
                    if (a)
                    {
                        _inputField.text = "";
                        //刷新评论
                        this.ReloadCommentList();
                    }
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Convert.ToInt32(null) is 0, so calling with no argument hides the overlay. Passing 1 shows
    /// it and arms a 3-second timer that hides it again. The old timer is always removed first, so
    /// repeated calls with 1 restart the 3-second window.
    /// </summary>
    void Showloading(object b = null)
    {
        int a = Convert.ToInt32(b);
        loadingObj.SetActive(a == 1);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        if (a == 1)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false, 3, () =>
            {
                loadingObj.SetActive(false);
                m_ApplayTimer = null;
            });
        }
    }

    private void InitUI()
    {
        this.GetPageData(false);
    }

    /// <summary>
    /// refresh true, from pull-to-refresh, passes 0 and keeps the overlay hidden; the initial load
    /// and the reload button pass 1. On failure only the reload button appears. On success the post
    /// header is filled and then every comment page is loaded.
    /// </summary>
    private void GetPageData(bool refresh)
    {
        this.Showloading(refresh ? 0 : 1);
        this.reloadObj.SetActive(false);

        IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostDetail(this.postId, (bool a, SquarePostInfo b) =>
        {
            _updateHelper.OnUpdateFinish();
            this.Showloading();
            if (this.m_OnOpen == false)
            {
                return;
            }
            if (a == false)
            {
                this.reloadObj.SetActive(true);
            }
            else
            {
                this.curPostInfo = b;
                SquarePostItem squarePostItem = this.postItem.GetComponent<SquarePostItem>();
                // The SquarePostItem component is added and initialised only on the first
                // successful load; later loads reuse it.
                if (squarePostItem == null)
                {
                    squarePostItem = this.postItem.gameObject.AddComponent<SquarePostItem>();
                    squarePostItem.Init();
                }
                squarePostItem.SetItem(0, this.curPostInfo);

                this.ReloadCommentList();
            }
        });
    }

    private void ReloadCommentList()
    {
        this.LoadAllCommentList();
    }

    /// <summary>
    /// LoadAllCommentList keeps paging until More is false, so this usually just ends the load-more
    /// state. A request is only made when that loop stopped early on a failed page.
    /// </summary>
    private void LoadMoreCommentList()
    {
        if (this.commentList == null || this.commentList.More == false)
        {
            _updateHelper.OnLoadMoreFinish();
            return;
        }
        IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostCommentList(this.postId, this.commentList.PageCursor, 1, (bool a, PostCommentList b) =>
        {
            _updateHelper.OnLoadMoreFinish();
            if (this.m_OnOpen == false)
            {
                return;
            }
            if (a == true && b != null)
            {
                // Assumes commentList.List is non-null. On failure the list is left unchanged, but
                // the page is still redrawn.
                this.commentList.List.AddRange(b.List);
                this.commentList.More = b.More;
                this.commentList.PageCursor = b.PageCursor;
            }
            this.emptyPage.SetActive(false);
            this.commentPage.SetActive(true);
            this.RefreshPage();
        });
    }

    /// <summary>
    /// Pages are fetched strictly one after another. Each request sets doload, and the loop polls
    /// every 10 ms until the callback clears it. Paging stops on a failed or empty first page, a
    /// failed later page, More being false, or the dialog closing. For example, pages returning
    /// More true, true, false make three requests, and commentList ends up holding all three pages'
    /// items.
    /// </summary>
    private async void LoadAllCommentList()
    {
        bool load = true;
        this.commentList = null;
        // An empty cursor asks for the first page. Each response's PageCursor feeds the next
        // request.
        var pageCursor = "";
        while (load)
        {
            var doload = true;
            IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostCommentList(this.postId, pageCursor, 1, (bool a, PostCommentList b) =>
            {
                doload = false;
                if (this.m_OnOpen == false)
                {
                    load = false;
                    return;
                }
                // The first response is adopted whole, even when a is false or b is null. The
                // check further down then ends the loop and the empty page is shown.
                if (this.commentList == null)
                {
                    this.commentList = b;
                    pageCursor = this.commentList?.PageCursor;
                }
                else
                {
                    // A later page that fails stops paging but keeps the pages already loaded.
                    if (a == false || b == null || b.List == null)
                    {
                        load = false;
                        return;
                    }
                    this.commentList.List.AddRange(b.List);
                    this.commentList.PageCursor = b.PageCursor;
                    this.commentList.More = b.More;
                    pageCursor = this.commentList.PageCursor;
                }
                if (a == false || this.commentList == null || this.commentList.List == null || commentList.List.Count == 0)
                {
                    load = false;
                    return;
                }
                if (this.commentList.More == false)
                {
                    load = false;
                }
            });
            // If the request invokes its callback synchronously, doload is already false and no
            // delay happens.
            while (doload)
            {
                await Task.Delay(10);
            }
        }

        if (this.commentList == null || this.commentList.List == null || this.commentList.List.Count == 0)
        {
            this.emptyPage.SetActive(true);
            this.commentPage.SetActive(false);
        }
        else
        {
            this.emptyPage.SetActive(false);
            this.commentPage.SetActive(true);

            this.RefreshPage();
        }
    }

    /// <summary>
    /// Requires commentList.List to be non-null. Row i is reused from the pool or cloned from the
    /// commentItem template under the same parent, and an empty sub-row list is added alongside it
    /// to keep the pools aligned. Surplus rows are hidden. For example, if the list drops from 5 to
    /// 3 comments, rows 0–2 are refilled and rows 3–4 are hidden.
    /// </summary>
    void RefreshPage()
    {
        for (var i = 0; i < this.commentList.List.Count; i++)
        {
            GameObject commentItemObj = null;
            if (i < this.commentItemList.Count)
            {
                commentItemObj = this.commentItemList[i];
            }
            else
            {
                commentItemObj = UnityEngine.Object.Instantiate(commentItem, commentItem.transform.parent);
                this.commentItemList.Add(commentItemObj);
                this.subCommentItemList.Add(new List<GameObject>());
            }
            commentItemObj.SetActive(true);
            UIItem item = commentItemObj.GetComponent<UIItem>();
            SetCommentItem(item, commentList.List[i]);

            RectTransform commentSubs = item.relatedGameObject[8].GetComponent<RectTransform>();
            if (this.commentList.List[i].Comments != null && this.commentList.List[i].Comments.Count > 0)
            {
                commentSubs.gameObject.SetActive(true);
                GameObject commentSubItem = item.relatedGameObject[9];
                for (var j = 0; j < this.commentList.List[i].Comments.Count; j++)
                {
                    GameObject commentSubItemObj = null;
                    if (j < this.subCommentItemList[i].Count)
                    {
                        commentSubItemObj = this.subCommentItemList[i][j];
                    }
                    else
                    {
                        commentSubItemObj = UnityEngine.Object.Instantiate(commentSubItem, commentSubItem.transform.parent);
                        this.subCommentItemList[i].Add(commentSubItemObj);
                    }
                    commentSubItemObj.SetActive(true);
                    UIItem subItem = commentSubItemObj.GetComponent<UIItem>();
                    SetCommentItem(subItem, this.commentList.List[i].Comments[j]);
                    // Layouts are rebuilt bottom-up, from sub-row to row to commentPage to its
                    // parent, so that each container measures its children's updated sizes in the
                    // same frame.
                    UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(commentSubItemObj.transform.rectTransform());
                }
            }
            else
            {
                commentSubs.gameObject.SetActive(false);
            }
            // A null Comments list counts as 0, so every pooled sub-row for this comment is
            // hidden.
            int subCount = this.commentList.List[i].Comments?.Count ?? 0;
            for (var j = subCount; j < this.subCommentItemList[i].Count; j++)
            {
                this.subCommentItemList[i][j].SetActive(false);
            }
            // relatedGameObject[10] is shown on every row except the last.
            item.relatedGameObject[10].SetActive(i < this.commentList.List.Count - 1);
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(commentItemObj.transform.rectTransform());
        }
        for (var k = this.commentList.List.Count; k < this.commentItemList.Count; k++)
        {
            this.commentItemList[k].SetActive(false);
        }
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(commentPage.transform.rectTransform());
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(commentPage.transform.parent.rectTransform());
    }

    /// <summary>
    /// Rows are pooled, so the existing listeners are removed before new ones are added; otherwise
    /// a reused row would also react for the comment it showed earlier. Clicking the row calls
    /// DoComment in mode 1 targeting this comment. Clicking the avatar opens the author's main
    /// page.
    /// </summary>
    void SetCommentItem(UIItem item, PostCommentInfo commentInfo)
    {
        UIButton commentItemButton = item.GetComponent<UIButton>();
        commentItemButton.RemoveListener();
        commentItemButton.AddListener((object[] a) =>
        {
            DoComment(1, commentInfo, null);
        });

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(commentInfo.UserInfo.HeadImg, item.relatedGameObject[0].GetComponent<UIImage>(), null);

        UIButton headerButton = item.relatedGameObject[0].GetComponent<UIButton>();
        headerButton.RemoveListener();
        headerButton.AddListener((object[] a) =>
        {
            DlgUserMainPage._ins.Open(null, null, new object[] { commentInfo.UserInfo.UserId, 1 });
        });

        ((Text)item.relatedGameObject[1].GetComponent<UIText>()).text = commentInfo.UserInfo.NickName;
        ((Text)item.relatedGameObject[2].GetComponent<UIText>()).text = string.Format("{0} ID:{1}", NormalTime(commentInfo.CreateTime), commentInfo.UserInfo.UserId);
        ((Text)item.relatedGameObject[3].GetComponent<UIText>()).text = commentInfo.PostContent;
        UIButton replyButton = item.relatedGameObject[4].GetComponent<UIButton>();
        // Liked means IsLike is 1 and LikeCount is above 0. For example, IsLike 1 with LikeCount 0
        // gives empty count text, the off colour, [6] hidden and [7] shown.
        bool isLike = commentInfo.IsLike == 1 && commentInfo.LikeCount > 0;
        if (commentInfo.LikeCount > 0)
        {
            ((Text)item.relatedGameObject[5].GetComponent<UIText>()).text = commentInfo.LikeCount.ToString() + "";
        }
        else
        {
            ((Text)item.relatedGameObject[5].GetComponent<UIText>()).text = "";
        }
        ((Graphic)item.relatedGameObject[5].GetComponent<UIText>()).color = isLike ? textOnColor : textOffColor;
        item.relatedGameObject[6].SetActive(isLike);
        item.relatedGameObject[7].SetActive(!isLike);
    }

    #region 时间

    /// <summary>
    /// DateTime.Parse uses the current culture and throws on a null or unparsable CreateTime, which
    /// would stop the row from being filled.
    /// </summary>
    private string NormalTime(string time)
    {
        DateTime dateTime = System.DateTime.Parse(time);
        return NormalTime(dateTime);
    }

    /// <summary>
    /// Under 1 hour, including future times whose span is negative, returns the first literal.
    /// Under 24 hours returns the floored hour count, so 5.7 hours ago gives 5. Older times show
    /// month-day in the current year and the full date otherwise.
    /// </summary>
    private string NormalTime(DateTime dateTime)
    {
        var span = DateTime.Now.Subtract(dateTime);
        var hours = span.TotalHours;
        if (hours < 1)
        {
            return "刚刚";
        }
        else if (hours < 24)
        {
            return string.Format("{0}小时前", Math.Floor(hours));
        }
        else
        {
            if (dateTime.Year == DateTime.Now.Year)
            {
                return dateTime.ToString("MM-dd");
            }
            else
            {
                return dateTime.ToString("yyyy-MM-dd");
            }
        }
    }
    #endregion


    /// <summary>
    /// Unlike the top-level overload, it attaches no row click handler and shows no like state: the
    /// text at [5] is cleared and both [6] and [7] are hidden.
    /// </summary>
    void SetCommentItem(UIItem item, SubCommentInfo commentInfo)
    {
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(commentInfo.UserInfo.HeadImg, item.relatedGameObject[0].GetComponent<UIImage>(), null);

        UIButton headerButton = item.relatedGameObject[0].GetComponent<UIButton>();
        headerButton.RemoveListener();
        headerButton.AddListener((object[] a) =>
        {
            DlgUserMainPage._ins.Open(null, null, new object[] { commentInfo.UserInfo.UserId, 1 });
        });
        ((Text)item.relatedGameObject[1].GetComponent<UIText>()).text = commentInfo.UserInfo.NickName;
        ((Text)item.relatedGameObject[2].GetComponent<UIText>()).text = string.Format("{0} ID:{1}", NormalTime(commentInfo.CreateTime), commentInfo.UserInfo.UserId);
        ((Text)item.relatedGameObject[3].GetComponent<UIText>()).text = commentInfo.Content;
        UIButton replyButton = item.relatedGameObject[4].GetComponent<UIButton>();
        ((Text)item.relatedGameObject[5].GetComponent<UIText>()).text = "";
        item.relatedGameObject[6].SetActive(false);
        item.relatedGameObject[7].SetActive(false);
    }

    /// <summary>
    /// Mode 1 dereferences postCommentInfo, and mode 2 dereferences both arguments. In mode 2 the
    /// tip quotes the sub-comment while the placeholder names the parent comment's author.
    /// Switching modes does not clear text already typed.
    /// </summary>
    public void DoComment(int mode, PostCommentInfo postCommentInfo = null, SubCommentInfo subCommentInfo = null)
    {
        this.replyMode = mode;
        this.replyObj.SetActive(this.replyMode != 0);
        this._inputField.ActivateInputFieldNative();
        switch (this.replyMode)
        {
            case 0:
                this.placeHolder.text = "说点好听的……";
                break;
            case 1:
                this.curReplyInfo = postCommentInfo;
                this.replyTip.text = "回复 " + postCommentInfo.UserInfo.NickName + "：" + postCommentInfo.PostContent;
                this.placeHolder.text = "回复 " + postCommentInfo.UserInfo.NickName;
                break;
            case 2:
                this.curReplyInfo = postCommentInfo;
                this.curSubReplyInfo = subCommentInfo;
                this.replyTip.text = "回复 " + subCommentInfo.UserInfo.NickName + "：" + subCommentInfo.Content;
                this.placeHolder.text = "回复 " + postCommentInfo.UserInfo.NickName;
                break;
            default:
                break;
        }
    }
}
