/*
 * Fills and drives one card in a feed of square posts: user info, text, attachments, a sub-label,
 * a location and share, comment, like and follow counters. Init must run first: it resolves every
 * child widget by its fixed position in the relatedGameObject arrays and wires all click handlers.
 * SetItem then binds a SquarePostInfo, choosing between the single-attachment section a3 and the
 * six-slot grid a4, and forces layout so the card's size is current. SetBelongPanel tags the card
 * with its source dialog; only SquarePage cards send DaDian events, and only they auto-play and
 * pause a single video from Update as it scrolls.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquarePostItemNew : MonoBehaviour
{
    /// <summary>
    /// Source dialog of this card. SetItem resets it to None, so SetBelongPanel must be called
    /// after SetItem or the card loses its DaDian calls and video tracking.
    /// </summary>
    public SourceDlgType belongDlg { get; private set; }
    public int index { get; private set; }

    /// <summary>
    /// Guards Init so listeners are added only once, however often Init is called.
    /// </summary>
    private bool inited;

    /// <summary>
    /// Background tint for the age and gender badge: maleColor when Sex is 1, femaleColor for any
    /// other value.
    /// </summary>
    private Color maleColor = new Color32(58, 172, 255, 255);
    private Color femaleColor = new Color32(255, 109, 191, 255);

    /// <summary>
    /// Counter text tint for the like and follow labels: textOnColor when the flag is 1,
    /// textOffColor otherwise.
    /// </summary>
    private Color textOnColor = new Color32(252, 96, 127, 255);
    private Color textOffColor = new Color32(196, 192, 219, 255);

    /// <summary>
    /// Container rebuilt at the end of SetItem together with the card itself.
    /// </summary>
    private RectTransform area;

    private UIItem a1;
    private UIItem a2;
    private UIItem a3;
    private UIItem a4;
    private UIItem a5;
    private UIItem a6;

    #region A1 用户信息$

    private UIImage a1_head;
    private GameObject a1_head_frame;
    private GameObject a1_label_obj;
    private UIText a1_label;
    private UIText a1_name;
    private UIImage a1_gender_bg;
    private GameObject a1_male;
    private GameObject a1_female;
    private UIText a1_age;
    private UIButton a1_go_chat;

    #endregion

    #region A2 文本$

    private UIText a2_content;

    #endregion

    #region A3 一图一视频$

    private GameObject a3_full_pic_mask;
    private UIImage a3_full_pic;

    private GameObject a3_full_movie_mask;
    private UIImage a3_full_video_pic;
    private VideoComponent a3_full_movie;

    #endregion

    #region A4 多图$

    private List<GameObject> a4_pic_mask_list;
    private List<UIImage> a4_pic_list;

    #endregion

    #region A5 标签位置标记$

    private UIButton a5_btn;
    private UIText a5_btn_label;
    private UIText a5_location;

    #endregion

    #region A6 操作按钮分享评论点赞关注$

    private UIText a6_btn_share_label;

    private UIButton a6_btn_comment;
    private UIText a6_btn_comment_label;

    private UIButton a6_btn_thumbs_up;
    private UIText a6_btn_thumbs_up_label;
    private GameObject a6_btn_thumbs_up_on;
    private GameObject a6_btn_thumbs_up_off;

    private UIButton a6_btn_follow;
    private UIText a6_btn_follow_label;
    private GameObject a6_btn_follow_on;
    private GameObject a6_btn_follow_off;

    #endregion

    public void Init()
    {
        if (inited)
        {
            return;
        }

        inited = true;

        var canvas = UIRoot.instance.GetComponent<Canvas>();
        // Cached for RefreshVideoState, which converts rect sizes and border margins into screen
        // pixels.
        scaleFactor = canvas.scaleFactor;

        // The indices below are a layout contract with the prefab: objs[0..5] are sections a1..a6
        // and objs[6] is the area. Reordering children in the prefab silently binds the wrong
        // widgets.
        GameObject[] objs = GetComponent<UIItem>().relatedGameObject;
        a1 = objs[0].GetComponent<UIItem>();
        a2 = objs[1].GetComponent<UIItem>();
        a3 = objs[2].GetComponent<UIItem>();
        a4 = objs[3].GetComponent<UIItem>();
        a5 = objs[4].GetComponent<UIItem>();
        a6 = objs[5].GetComponent<UIItem>();
        area = objs[6].GetComponent<RectTransform>();

        a1_head = a1.relatedGameObject[0].GetComponent<UIImage>();       // 头像
        a1_head_frame = a1.relatedGameObject[1];                         // 头像框
        a1_label_obj = a1.relatedGameObject[2];
        a1_label = a1.relatedGameObject[3].GetComponent<UIText>();       // 标签，目前用来显示是否在线
        a1_name = a1.relatedGameObject[4].GetComponent<UIText>();        // 昵称标签
        a1_gender_bg = a1.relatedGameObject[5].GetComponent<UIImage>();  // 年龄性别黑框背景
        a1_male = a1.relatedGameObject[6];                               // 性别图片 男
        a1_female = a1.relatedGameObject[7];                             // 性别图片 女
        a1_age = a1.relatedGameObject[8].GetComponent<UIText>();         // 年龄标签
        a1_go_chat = a1.relatedGameObject[9].GetComponent<UIButton>();   // 打招呼按钮

        a2_content = a2.relatedGameObject[0].GetComponent<UIText>();     // 文本

        a3_full_pic_mask = a3.relatedGameObject[0];                      // 大图遮罩
        a3_full_pic = a3.relatedGameObject[1].GetComponent<UIImage>();   // 大图

        a3_full_movie_mask = a3.relatedGameObject[2];                    // 视频遮罩
        a3_full_video_pic = a3.relatedGameObject[3].GetComponent<UIImage>(); // 视频替代大图
        a3_full_movie = a3.relatedGameObject[4].GetComponent<VideoComponent>(); // 视频

        // Set once here, so every video this card binds afterwards loops.
        a3_full_movie.isLooping = true;

        // Grid slots start at index 1 of a4's related objects: masks are 1..6 and images 7..12, so
        // the grid holds at most six pictures.
        a4_pic_mask_list = new List<GameObject>() { a4.relatedGameObject[1], a4.relatedGameObject[2], a4.relatedGameObject[3], a4.relatedGameObject[4], a4.relatedGameObject[5], a4.relatedGameObject[6] };
        a4_pic_list = new List<UIImage>() { a4.relatedGameObject[7].GetComponent<UIImage>(), a4.relatedGameObject[8].GetComponent<UIImage>(), a4.relatedGameObject[9].GetComponent<UIImage>(), a4.relatedGameObject[10].GetComponent<UIImage>(), a4.relatedGameObject[11].GetComponent<UIImage>(), a4.relatedGameObject[12].GetComponent<UIImage>() };

        a5_btn = a5.relatedGameObject[0].GetComponent<UIButton>();       // 一级标签
        a5_btn_label = a5.relatedGameObject[1].GetComponent<UIText>();   // 一级标签文本
        a5_location = a5.relatedGameObject[2].GetComponent<UIText>();    // 定位标签

        a6_btn_share_label = a6.relatedGameObject[1].GetComponent<UIText>();         // 分享标签

        a6_btn_comment = a6.relatedGameObject[2].GetComponent<UIButton>();           // 评论按钮
        a6_btn_comment_label = a6.relatedGameObject[3].GetComponent<UIText>();       // 评论标签

        a6_btn_thumbs_up = a6.relatedGameObject[4].GetComponent<UIButton>();         // 点赞按钮
        a6_btn_thumbs_up_label = a6.relatedGameObject[5].GetComponent<UIText>();     // 点赞标签
        a6_btn_thumbs_up_on = a6.relatedGameObject[6];                               // 点赞按钮亮
        a6_btn_thumbs_up_off = a6.relatedGameObject[7];                              // 点赞按钮灭

        a6_btn_follow = a6.relatedGameObject[8].GetComponent<UIButton>();            // 关注按钮
        a6_btn_follow_label = a6.relatedGameObject[9].GetComponent<UIText>();        // 关注标签
        a6_btn_follow_on = a6.relatedGameObject[10];                                 // 关注按钮亮
        a6_btn_follow_off = a6.relatedGameObject[11];                                // 关注按钮灭

        fullBtn = GetComponent<UIButton>();

        fullBtn.onClick.AddListener(OnFullBtnClick);

        a1_head.GetComponent<UIButton>().onClick.AddListener(OnHeadBtnClick);
        a1_go_chat.onClick.AddListener(OnGoChatBtnClick);
        a1_name.GetComponent<UIButton>().onClick.AddListener(OnA1NameBtnClick);
        a3_full_pic.GetComponent<UIButton>().onClick.AddListener(() => OnPicBtnClick(0));
        for (int i = 0; i < a4_pic_list.Count; i++)
        {
            // Copy of the loop variable. Lambdas in a for loop capture the shared variable, so
            // without this copy every button would pass 6.
            int id = i;
            a4_pic_list[i].GetComponent<UIButton>().onClick.AddListener(() => OnPicBtnClick(id));
        }

        a3_full_video_pic.GetComponent<UIButton>().onClick.AddListener(OnVideoBtnClick);
        a3_full_movie.GetComponent<UIButton>().onClick.AddListener(OnVideoBtnClick);

        a5_btn.onClick.AddListener(OnLabelBtnClick);

        a6_btn_comment.onClick.AddListener(OnCommentBtnClick);
        a6_btn_thumbs_up.onClick.AddListener(OnThumbsBtnClick);
        a6_btn_follow.onClick.AddListener(OnFollowBtnClick);

        // The follow button starts hidden, and nothing in this class shows it again, although its
        // handler and refresh logic stay wired.
        a6_btn_follow.gameObject.SetActive(false);
    }

    private SquarePostInfo dataInfo;
    /// <summary>
    /// Declared but never read or written in this class.
    /// </summary>
    private int showImgDefaultId;

    public void SetItem(int index, SquarePostInfo item)
    {
        // Skips rebinding when the same object reference and index come again, which avoids
        // restarting image loads and video playback. A changed object at the same index still
        // rebinds.
        if (item == dataInfo && index == this.index)
        {
            Debugger.Log($"SetItem 不用重复赋值：{index} ");
            return;
        }

        this.index = index;
        dataInfo = item;

        belongDlg = SourceDlgType.None;

        HttpLoad.inst.LoadGifForAvatar(item.UserInfo.HeadImg, a1_head);
        // Online > 0 shows both the avatar frame and the label, whose text is always set to
        // online.
        a1_head_frame.SetActive(item.UserInfo.Online > 0);

        a1_label_obj.SetActive(item.UserInfo.Online > 0);
        a1_label.text = "在线";
        a1_name.text = item.UserInfo.NickName;
        a1_gender_bg.color = item.UserInfo.Sex == 1 ? maleColor : femaleColor;
        // For Sex 1 the male icon shows, for 2 the female icon; any other value shows neither icon
        // but still uses femaleColor.
        a1_male.SetActive(item.UserInfo.Sex == 1);
        a1_female.SetActive(item.UserInfo.Sex == 2);
        a1_age.text = item.UserInfo.Age.ToString();

        a2_content.text = item.PostContent;

        // Rebuilt right after setting the text so the text block's height matches the new content
        // before the sections below are laid out.
        LayoutRebuilder.ForceRebuildLayoutImmediate(a2.GetComponent<RectTransform>());

        if (item.Attachments.Count == 1)
        {
            a3.gameObject.SetActive(true);
            a4.gameObject.SetActive(false);

            // fileType records what is shown: 1 is an image, 2 a video, 3 the multi-picture grid.
            // Update polls visibility only while it is 2.
            fileType = item.Attachments[0].FileType;
            switch (fileType)
            {
                case 1: // 图片
                    a3_full_pic_mask.SetActive(true);
                    a3_full_movie_mask.SetActive(false);
                    // Multiplying by 1f forces float division; a 1080×1920 attachment gives 0.5625
                    // instead of integer 0.
                    a3_full_pic.GetComponent<AspectRatioFitter>().aspectRatio = (item.Attachments[0].Width * 1f) / item.Attachments[0].Height;
                    HttpLoad.inst.LoadGif(item.Attachments[0].CoverUrl, a3_full_pic);
                    break;
                case 2: // 视频
                    a3_full_pic_mask.SetActive(false);
                    a3_full_movie_mask.SetActive(true);
                    a3_full_video_pic.GetComponent<AspectRatioFitter>().aspectRatio = (item.Attachments[0].Width * 1f) / item.Attachments[0].Height;
                    HttpLoad.inst.LoadGif(item.Attachments[0].CoverUrl, a3_full_video_pic);

                    // The video starts muted and playing as soon as it is bound. On a SquarePage
                    // card, RefreshVideoState then pauses or hides it by screen position.
                    a3_full_movie.url = item.Attachments[0].FileUrl;
                    a3_full_movie.mute = true;
                    a3_full_movie.SafeActive(true);
                    a3_full_movie.Play();
                    break;
                default:
                    break;
            }

        }
        else if (item.Attachments.Count > 1)
        {
            fileType = 3;

            a3.gameObject.SetActive(false);
            a4.gameObject.SetActive(true);

            // Slots are enabled only for existing attachments. With three attachments, slots 0–2
            // load covers and 3–5 are hidden. Attachments past the sixth are not shown in the
            // grid.
            for (var i = 0; i < a4_pic_mask_list.Count; i++)
            {
                a4_pic_mask_list[i].SetActive(i < item.Attachments.Count);
                if (i < item.Attachments.Count)
                {
                    a4_pic_list[i].GetComponent<AspectRatioFitter>().aspectRatio = (item.Attachments[i].Width * 1f) / item.Attachments[i].Height;
                    HttpLoad.inst.LoadGif(item.Attachments[i].CoverUrl, a4_pic_list[i]);
                }
            }
        }
        else
        {
            a3.gameObject.SetActive(false);
            a4.gameObject.SetActive(false);
        }

        a5_location.text = item.City;
        // The location's parent object is hidden when the city is null or empty.
        a5_location.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(a5_location.text));

        if (string.IsNullOrEmpty(item.SubLableName))
        {
            a5_btn.gameObject.SetActive(false);
        }
        else
        {
            a5_btn.gameObject.SetActive(true);
            a5_btn_label.text = item.SubLableName;
            // The label is rebuilt first so its rect width is current. The button then becomes
            // that width plus 80; a 120-wide label gives a 200-wide button, and its height is
            // kept.
            LayoutRebuilder.ForceRebuildLayoutImmediate(a5_btn_label.rectTransform);
            a5_btn.rectTransform().sizeDelta = new Vector2(a5_btn_label.rectTransform.rect.width + 80, a5_btn.rectTransform().sizeDelta.y);
        }

        a6_btn_share_label.text = $"{item.ShareCount}";
        a6_btn_comment_label.text = $"{item.CommentCount}";
        RefreshLikeState(item);
        RefreshFollowState(item);

        // Rebuilt inner area first, then the whole card, so the card's rect reflects the sections
        // just switched on or off in this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(area);
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.rectTransform());
    }

    /// <summary>
    /// Click anywhere on the card. It opens the comment dialog for this post only when that dialog
    /// is not already open.
    /// </summary>
    protected virtual void OnFullBtnClick()
    {
        if (belongDlg == SourceDlgType.SquarePage)
        {
            DlgSquarePageNew._ins.DaDian("name", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
        }

        if (!DlgSquareComment._ins.m_OnOpen)
        {
            DlgSquareComment._ins.Open(null, null, dataInfo.PostCommentId);
            DlgSquareComment._ins.SetSource(belongDlg);
        }
    }

    /// <summary>
    /// When the post has a chatroom with Id &gt; 0, the head click enters that room. Otherwise it
    /// opens the user's main page, passing 0 as the second parameter for SquarePage cards and 1 for
    /// any other source.
    /// </summary>
    protected virtual void OnHeadBtnClick()
    {
        if (dataInfo.ChatroomInfo != null && dataInfo.ChatroomInfo.Id > 0)
        {
            if (belongDlg == SourceDlgType.SquarePage)
            {
                DlgSquarePageNew._ins.DaDian("picture_room");
            }

            TW_RoomMod.Inst.GetRoomInfo(dataInfo.ChatroomInfo.Id, true, null, false, (int)Mod.Room.RoomModel.UserSource.Square, EnterRoomType.SquareHead);
        }
        else
        {
            if (belongDlg == SourceDlgType.SquarePage)
            {
                DlgSquarePageNew._ins.DaDian("picture_person");
            }
            DlgUserMainPage._ins.Open(null, null, new object[] { dataInfo.UserInfo.UserId, belongDlg == SourceDlgType.SquarePage ? 0 : 1 });
        }
    }

    protected virtual void OnGoChatBtnClick()
    {
        // The trailing 1 and the DlgUserCenter source type are passed unchanged to the private
        // message dialog.
        object[] param = new object[] { (int)DlgPrivateMsg.SourceType.DlgUserCenter, dataInfo.UserInfo.UserId, 1 };

        if (belongDlg == SourceDlgType.SquarePage)
        {
            DlgSquarePageNew._ins.DaDian("hi", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
        }
        DlgPrivateMsg._ins.Open(() => { }, null, param);
    }

    protected virtual void OnA1NameBtnClick()
    {
        DlgUserMainPage._ins.Open(null, null, new object[] { dataInfo.UserInfo.UserId, belongDlg == SourceDlgType.SquarePage ? 0 : 1 });
    }

    /// <summary>
    /// picId is the slot index: 0 from the single image, 0–5 from the grid. The viewer gets every
    /// attachment, not only the visible ones, and starts at picId.
    /// </summary>
    protected virtual void OnPicBtnClick(int picId)
    {
        if (belongDlg == SourceDlgType.SquarePage)
        {
            DlgSquarePageNew._ins.DaDian("view", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
        }

        ImageListData data = new ImageListData();
        data.DefaultIndex = picId;
        for (int i = 0; i < dataInfo.Attachments.Count; i++)
        {
            var image = new ImageData
            {
                CurPic = a3_full_pic.sprite,
                Height = dataInfo.Attachments[i].Height,
                Width = dataInfo.Attachments[i].Width,
                NeedLoad = true,
                Url = dataInfo.Attachments[i].FileUrl
            };
            data.ImageList.Add(image);
        }
        DlgShowImageNew._ins.Open(null, null, data);
    }

    protected virtual void OnVideoBtnClick()
    {
        if (belongDlg == SourceDlgType.SquarePage)
        {
            DlgSquarePageNew._ins.DaDian("play", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
        }
        // Always plays attachment 0, since the video section is shown only when there is exactly
        // one attachment.
        DlgShowVideo._ins.Open(null, null, dataInfo.Attachments[0].FileUrl);
    }

    protected virtual void OnLabelBtnClick()
    {
        if (belongDlg == SourceDlgType.SquarePage)
        {
            DlgSquarePageNew._ins.DaDian("talk", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
        }

        DlgSquareLabelPage._ins.Open(null, null, Convert.ToInt32(dataInfo.SubLableId));
    }

    /// <summary>
    /// When the comment dialog is closed, it opens it for this post. When it is already open, it
    /// calls DoComment(0) on it instead.
    /// </summary>
    protected virtual void OnCommentBtnClick()
    {
        if (!DlgSquareComment._ins.m_OnOpen)
        {
            DlgSquareComment._ins.Open(null, null, dataInfo.PostCommentId);
            DlgSquareComment._ins.SetSource(belongDlg);
        }
        else
        {
            DlgSquareComment._ins.DoComment(0);
        }
    }

    /// <summary>
    /// Changes the UI before the server answers. For IsLike 0 and LikeCount 10, the click gives
    /// IsLike 1 and LikeCount 11 and sends 1 (2 means unlike). If the callback reports failure, the
    /// same toggle runs again and restores 0 and 10.
    /// </summary>
    protected virtual void OnThumbsBtnClick()
    {
        dataInfo.IsLike = dataInfo.IsLike == 1 ? 0 : 1;
        dataInfo.LikeCount += dataInfo.IsLike == 1 ? 1 : -1;
        RefreshLikeState(dataInfo);

        if (belongDlg == SourceDlgType.SquarePage)
        {
            if (dataInfo.IsLike == 1)
            {
                DlgSquarePageNew._ins.DaDian("like", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
            }
            else
            {
                DlgSquarePageNew._ins.DaDian("unlike", dataInfo.UserInfo.UserId, dataInfo.PostCommentId);
            }
        }

        TW_SquareMod.Inst.SquarePostLike(dataInfo.PostCommentId, dataInfo.IsLike == 1 ? 1 : 2, (success) =>
        {
            if (!success)
            {
                dataInfo.IsLike = dataInfo.IsLike == 1 ? 0 : 1;
                dataInfo.LikeCount += dataInfo.IsLike == 1 ? 1 : -1;
                RefreshLikeState(dataInfo);
            }
        });
    }

    /// <summary>
    /// Same change-then-roll-back flow as liking, for IsFavs, without a counter: 1 is sent to
    /// collect, 2 to uncollect, and a failed request flips the flag back.
    /// </summary>
    protected virtual void OnFollowBtnClick()
    {
        dataInfo.IsFavs = dataInfo.IsFavs == 1 ? 0 : 1;
        RefreshFollowState(dataInfo);

        TW_SquareMod.Inst.SquarePostCollect(dataInfo.PostCommentId, dataInfo.IsFavs == 1 ? 1 : 2, (success) =>
        {
            if (!success)
            {
                dataInfo.IsFavs = dataInfo.IsFavs == 1 ? 0 : 1;
                RefreshFollowState(dataInfo);
            }
        });
    }

    #region 视频播放相关$

    /// <summary>
    /// Margins near the screen edges in which the video pauses. Top and bottom are multiplied by
    /// scaleFactor in RefreshVideoState; left and right are compared as given.
    /// </summary>
    public float borderTop = 100;
    public float borderBottom = 100;
    public float borderLeft = 10;
    public float borderRight = 10;
    /// <summary>
    /// Update calls RefreshVideoState once every maxEmptyFrame frames, not every frame.
    /// </summary>
    private int maxEmptyFrame = 3;

    private int fileType;
    private float scaleFactor;

    public void SetBelongPanel(SourceDlgType belongDlg)
    {
        this.belongDlg = belongDlg;
    }

    private void Update()
    {
        if (belongDlg == SourceDlgType.SquarePage)
        {
            if (fileType == 2)
            {
                // With maxEmptyFrame 3, the counter reaches 1 and 2 with no check, then 3 triggers
                // a refresh and resets to 0.
                emptyFrame++;
                if (emptyFrame >= maxEmptyFrame)
                {
                    emptyFrame = 0;
                    RefreshVideoState();
                }
            }
        }
    }

    private int emptyFrame;
    private UIButton fullBtn;

    public void RefreshVideoState()
    {
        // The bounds below treat the card's position as its top-center point. The rect is scaled
        // to pixels: with scaleFactor 2 and a 300×400 rect, w is 300 and h is 800, so a point at
        // (540, 1000) gives left 240, right 840, top 1000 and bottom 200.
        Vector2 screenPoint = UnityEngine.RectTransformUtility.WorldToScreenPoint(UIRoot.instance.GetUICamera(), transform.position);
        float w = ((RectTransform)transform).rect.width * 0.5f * scaleFactor;
        float h = ((RectTransform)transform).rect.height * scaleFactor;
        float top = screenPoint.y;
        float bottom = screenPoint.y - h;
        float left = screenPoint.x - w;
        float right = screenPoint.x + w;
        // A card entirely off screen deactivates the video object instead of only pausing it.
        if (right <= 0 || left >= Screen.width || top <= 0 || bottom >= Screen.height)
        {
            a3_full_movie.SafeActive(false);
            return;
        }

        a3_full_movie.SafeActive(true);

        // Partly visible but within a border band: it pauses. With Screen.height 1920, scaleFactor
        // 2 and borderTop 100, the limit is a top above 1720. A bottom of exactly 200 is not below
        // 200, so that card still plays.
        if (top > Screen.height - borderTop * scaleFactor || bottom < borderBottom * scaleFactor)
        {
            if (a3_full_movie.isPlaying)
            {
                a3_full_movie.Pause();
            }
        }
        else if (right < borderLeft || left > Screen.width - borderRight)
        {
            if (a3_full_movie.isPlaying)
            {
                a3_full_movie.Pause();
            }
        }
        else if (!a3_full_movie.isPlaying)
        {
            a3_full_movie.Play();
        }
    }
    #endregion

    #region 刷新显示状态$

    /// <summary>
    /// Shows only IsLike 1 as liked; the on and off icons are toggled for 1 and 0, so any other
    /// value hides both icons.
    /// </summary>
    private void RefreshLikeState(SquarePostInfo item)
    {
        a6_btn_thumbs_up_label.text = item.LikeCount.ToString();
        a6_btn_thumbs_up_label.color = item.IsLike == 1 ? textOnColor : textOffColor;
        a6_btn_thumbs_up_off.SetActive(item.IsLike == 0);
        a6_btn_thumbs_up_on.SetActive(item.IsLike == 1);
    }

    private void RefreshFollowState(SquarePostInfo item)
    {
        // The label reads 已关注 when IsFavs is 1 and 关注 otherwise. As with likes, only 0 and 1 each
        // show one of the two icons.
        a6_btn_follow_label.text = item.IsFavs == 1 ? "已关注" : "关注";
        a6_btn_follow_label.color = item.IsFavs == 1 ? textOnColor : textOffColor;
        a6_btn_follow_off.SetActive(item.IsFavs == 0);
        a6_btn_follow_on.SetActive(item.IsFavs == 1);
    }

    #endregion
}
