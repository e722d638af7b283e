/*
 * Renders one post in a square feed: the author row, the text, then either a single picture, a
 * looping muted video or a grid of up to six pictures, then a topic tag, a location and the share,
 * comment, like and follow counters. Init resolves every child widget once from the UIItem
 * relatedGameObject arrays, so it must run before SetItem. SetItem fills the content from a
 * SquarePostInfo and replaces every button listener. The listener closures read the belongDlg
 * field when clicked, so a later SetBelongPanel call decides whether DlgSquarePage._ins.DaDian is
 * called and in which mode the user page opens. While the item belongs to BroadcastDlg and shows a
 * video, Update checks every third frame where the item sits on screen and hides, pauses or plays
 * the video.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using Hall;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class SquarePostItem : MonoBehaviour
{
    /// <summary>
    /// Set to None by every SetItem call, so SetBelongPanel has to be called after SetItem for the
    /// BroadcastDlg behaviour to apply.
    /// </summary>
    public SourceDlgType belongDlg { get; private set; }

    /// <summary>
    /// Background tint for the gender badge: Sex 1 gets maleColor, and every other value gets
    /// femaleColor.
    /// </summary>
    private Color maleColor = new Color32(0x3A, 0xAC, 0xFF, 0xFF);
    private Color femaleColor = new Color32(0xFF, 0x6D, 0xBF, 0xFF);

    /// <summary>
    /// Label colours for the like and follow buttons: textOnColor when the flag is 1, textOffColor
    /// otherwise.
    /// </summary>
    private Color textOnColor = new Color32(0xFC, 0x60, 0x7F, 0xFF);

    private Color textOffColor = new Color32(0xC4, 0xC0, 0xDB, 0xFF);

    /// <summary>
    /// Guards Init, so repeated calls do not look the children up again.
    /// </summary>
    private bool inited = false;

    /// <summary>
    /// Container that gets a forced layout rebuild at the end of SetItem.
    /// </summary>
    private RectTransform area;

    private UIItem a1;
    private UIItem a2;
    private UIItem a3;
    private UIItem a4;
    private UIItem a5;
    private UIItem a6;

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

    private UIText a2_content;

    private GameObject a3_full_pic_mask;
    private UIImage a3_full_pic;
    private GameObject a3_full_movie_mask;
    private UIImage a3_full_video_pic;
    private VideoComponent a3_full_movie;

    private Transform a4_rect;
    private List<GameObject> a4_pic_mask_list;

    private List<UIImage> a4_pic_list;

    private UIButton a5_btn;

    private UIText a5_btn_label;

    private UIText a5_location;

    private UIButton a6_btn_share;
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

    private UIButton fullBtn;

    /// <summary>
    /// Binds the child widgets by fixed array position, so the prefab has to keep this exact order.
    /// That means at least 7 root entries, 10 under a1, 5 under a3, 13 under a4, 3 under a5 and 12
    /// under a6, or the indexing throws. It also caches the root canvas scaleFactor, which
    /// RefreshVideoState uses to turn rect sizes into screen pixels.
    /// </summary>
    public void Init()
    {
        if (inited)
            return;
        inited = true;
        scaleFactor = UIRoot.instance.GetComponent<Canvas>().scaleFactor;

        GameObject[] objs = GetComponent<UIItem>().relatedGameObject;
        a1 = objs[0].GetComponent<UIItem>();
        a2 = objs[1].GetComponent<UIItem>();
        a3 = objs[2].GetComponent<UIItem>();
        a4 = objs[3].GetComponent<UIItem>();
        a5 = objs[4].GetComponent<UIItem>();
        a6 = objs[5].GetComponent<UIItem>();
        area = objs[6].GetComponent<RectTransform>();

        a1_head = a1.relatedGameObject[0].GetComponent<UIImage>();
        a1_head_frame = a1.relatedGameObject[1];
        a1_label_obj = a1.relatedGameObject[2];
        a1_label = a1.relatedGameObject[3].GetComponent<UIText>();
        a1_name = a1.relatedGameObject[4].GetComponent<UIText>();
        a1_gender_bg = a1.relatedGameObject[5].GetComponent<UIImage>();
        a1_male = a1.relatedGameObject[6];
        a1_female = a1.relatedGameObject[7];
        a1_age = a1.relatedGameObject[8].GetComponent<UIText>();
        a1_go_chat = a1.relatedGameObject[9].GetComponent<UIButton>();

        a2_content = a2.relatedGameObject[0].GetComponent<UIText>();

        a3_full_pic_mask = a3.relatedGameObject[0];
        a3_full_pic = a3.relatedGameObject[1].GetComponent<UIImage>();
        a3_full_movie_mask = a3.relatedGameObject[2];
        a3_full_video_pic = a3.relatedGameObject[3].GetComponent<UIImage>();
        a3_full_movie = a3.relatedGameObject[4].GetComponent<VideoComponent>();
        // Looping is set once here, and SetItem only changes the URL, so every video this item
        // plays loops.
        a3_full_movie.isLooping = true;
        a4_rect = a4.relatedGameObject[0].GetComponent<RectTransform>();
        // The grid has six slots. Entries 1 to 6 are the visibility masks and entries 7 to 12 are
        // the matching images, so mask i and image i belong together.
        a4_pic_mask_list = new List<GameObject>() { a4.relatedGameObject[1], a4.relatedGameObject[2], a4.relatedGameObject[3], a4.relatedGameObject[4], a4.relatedGameObject[5], a4.relatedGameObject[6] };
        a4_pic_list = new List<UIImage>() { a4.relatedGameObject[7].GetComponent<UIImage>(), a4.relatedGameObject[8].GetComponent<UIImage>(), a4.relatedGameObject[9].GetComponent<UIImage>(), a4.relatedGameObject[10].GetComponent<UIImage>(), a4.relatedGameObject[11].GetComponent<UIImage>(), a4.relatedGameObject[12].GetComponent<UIImage>() };

        a5_btn = a5.relatedGameObject[0].GetComponent<UIButton>();
        a5_btn_label = a5.relatedGameObject[1].GetComponent<UIText>();
        a5_location = a5.relatedGameObject[2].GetComponent<UIText>();

        a6_btn_share = a6.relatedGameObject[0].GetComponent<UIButton>();
        a6_btn_share_label = a6.relatedGameObject[1].GetComponent<UIText>();
        a6_btn_comment = a6.relatedGameObject[2].GetComponent<UIButton>();
        a6_btn_comment_label = a6.relatedGameObject[3].GetComponent<UIText>();
        a6_btn_thumbs_up = a6.relatedGameObject[4].GetComponent<UIButton>();
        a6_btn_thumbs_up_label = a6.relatedGameObject[5].GetComponent<UIText>();
        a6_btn_thumbs_up_on = a6.relatedGameObject[6];
        a6_btn_thumbs_up_off = a6.relatedGameObject[7];
        a6_btn_follow = a6.relatedGameObject[8].GetComponent<UIButton>();
        a6_btn_follow_label = a6.relatedGameObject[9].GetComponent<UIText>();
        a6_btn_follow_on = a6.relatedGameObject[10];
        a6_btn_follow_off = a6.relatedGameObject[11];

        fullBtn = GetComponent<UIButton>();
        // The follow button is deactivated here and never reactivated in this class, yet SetItem
        // still wires its listener and state.
        a6_btn_follow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called again whenever the item is reused for another post. Each button's listeners are
    /// removed before a new one is added, so a recycled item never fires callbacks for an earlier
    /// post. The index parameter is not read.
    /// </summary>
    public void SetItem(int index, SquarePostInfo item)
    {
        // Resets the source so nothing from a previous post carries over; the owner sets the real
        // source afterwards through SetBelongPanel.
        belongDlg = SourceDlgType.None;

        fullBtn.RemoveListener();
        fullBtn.AddListener(delegate
        {
            if (belongDlg == SourceDlgType.BroadcastDlg)
            {
                DlgSquarePage._ins.DaDian("name", item.UserInfo.UserId, item.PostCommentId);
            }

            // Opens the comment dialog only if it is not already open; a tap while it is open does
            // nothing.
            if (!DlgSquareComment._ins.m_OnOpen)
            {
                DlgSquareComment._ins.Open(null, null, item.PostCommentId);
                DlgSquareComment._ins.SetSource(belongDlg);
            }
        });

        a1_head.GetComponent<UIButton>().RemoveListener();
        a1_head.GetComponent<UIButton>().AddListener(delegate
        {
            // An author in a chatroom with a positive Id sends the tap into that room; otherwise
            // the tap opens the author's main page.
            if (item.ChatroomInfo != null && item.ChatroomInfo.Id > 0)
            {
                if (belongDlg == SourceDlgType.BroadcastDlg)
                    DlgSquarePage._ins.DaDian("picture_room", -1, -1);
                IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(item.ChatroomInfo.Id, true, null, false, 0, EnterRoomType.SquareHead);
            }
            else
            {
                if (belongDlg == SourceDlgType.BroadcastDlg)
                    DlgSquarePage._ins.DaDian("picture_person", -1, -1);
                // Mode passed to the user page: 0 when the item sits in BroadcastDlg, 1 for any
                // other source, including None.
                int _type = belongDlg == SourceDlgType.BroadcastDlg ? 0 : 1;
                DlgUserMainPage._ins.Open(null, null, new object[] { item.UserInfo.UserId, _type });
            }
        });
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(item.UserInfo.HeadImg, a1_head);
        // Online greater than 0 shows both the avatar frame and the status label; 0 or below hides
        // both.
        a1_head_frame.SetActive(item.UserInfo.Online > 0);
        a1_label_obj.SetActive(item.UserInfo.Online > 0);
        a1_label.text = "在线";

        a1_name.GetComponent<UIButton>().RemoveListener();
        a1_name.GetComponent<UIButton>().AddListener(delegate
        {
            int _type = belongDlg == SourceDlgType.BroadcastDlg ? 0 : 1;
            DlgUserMainPage._ins.Open(null, null, new object[] { item.UserInfo.UserId, _type });
        });
        a1_name.text = item.UserInfo.NickName;
        a1_gender_bg.color = item.UserInfo.Sex == 1 ? maleColor : femaleColor;
        // The male icon shows only for Sex 1 and the female icon only for Sex 2, so any other
        // value shows neither icon on the female-coloured badge.
        a1_male.SetActive(item.UserInfo.Sex == 1);
        a1_female.SetActive(item.UserInfo.Sex == 2);
        a1_age.text = item.UserInfo.Age + "";

        a1_go_chat.RemoveListener();
        a1_go_chat.AddListener(delegate
        {
            // Arguments passed as they stand to DlgPrivateMsg, with the author's UserId in the
            // middle.
            object[] _param = new object[] { 0, item.UserInfo.UserId, 1 };
            if (belongDlg == SourceDlgType.BroadcastDlg)
            {
                DlgSquarePage._ins.DaDian("hi", item.UserInfo.UserId, item.PostCommentId);
            }

            DlgPrivateMsg._ins.Open(() => { }, null, _param);
        });

        a2_content.text = item.PostContent;

        // Rebuilds the text block now, so its height already matches the new content when the
        // outer layout is rebuilt at the end of this method.
        LayoutRebuilder.ForceRebuildLayoutImmediate(a2.GetComponent<RectTransform>());
        // Exactly one attachment uses the large a3 view; two or more use the a4 grid; zero hides
        // both views.
        if (item.Attachments.Count == 1)
        {
            a3.gameObject.SetActive(true);
            a4.gameObject.SetActive(false);
            fileType = item.Attachments[0].FileType;
            // FileType 1 is a picture and 2 is a video. Any other value leaves a3 active with both
            // masks in their previous state. The value is also stored in fileType, which Update
            // checks.
            switch (fileType)
            {
                case 1:
                    a3_full_pic_mask.SetActive(true);
                    a3_full_movie_mask.SetActive(false);
                    // The fitter keeps the real proportions, for example 1080 by 1920 gives
                    // 0.5625. The 1f makes the division floating point, so a Height of 0 gives
                    // infinity rather than an exception.
                    a3_full_pic.GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio = item.Attachments[0].Width * 1f / item.Attachments[0].Height;
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(item.Attachments[0].CoverUrl, a3_full_pic);

                    var btnListener = a3_full_pic.GetComponent<UIButton>();
                    btnListener.RemoveListener();
                    ImageListData listData = new ImageListData();
                    listData.DefaultIndex = 0;
                    // CurPic takes whatever sprite a3_full_pic holds at this moment, which can
                    // still be the previous one because LoadGif has only just been started. The
                    // viewer then loads the full FileUrl, since NeedLoad is true.
                    ImageData _imgData = new ImageData()
                    {
                        CurPic = a3_full_pic.sprite,
                        Height = item.Attachments[0].Height,
                        Width = item.Attachments[0].Width,
                        NeedLoad = true,
                        Url = item.Attachments[0].FileUrl,
                    };

                    listData.ImageList.Add(_imgData);
                    btnListener.AddListener(delegate
                    {
                        if (belongDlg == SourceDlgType.BroadcastDlg)
                        {
                            DlgSquarePage._ins.DaDian("view", item.UserInfo.UserId, item.PostCommentId);
                        }

                        DlgShowImageNew._ins.Open(null, null, listData);
                    });
                    break;

                case 2:
                    Debugger.Log("打开广场帖子视频");
                    a3_full_pic_mask.SetActive(false);
                    a3_full_movie_mask.SetActive(true);
                    // The cover image takes the video's aspect ratio, so the frame already has its
                    // final size before the video itself plays.
                    a3_full_video_pic.GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio = item.Attachments[0].Width * 1f / item.Attachments[0].Height;
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(item.Attachments[0].CoverUrl, a3_full_video_pic);
                    var btnListener2 = a3_full_video_pic.GetComponent<UIButton>();
                    btnListener2.RemoveListener();
                    btnListener2.AddListener(delegate
                    {
                        if (belongDlg == SourceDlgType.BroadcastDlg)
                        {
                            DlgSquarePage._ins.DaDian("play", item.UserInfo.UserId, item.PostCommentId);
                        }

                        DlgShowVideo._ins.Open(null, null, item.Attachments[0].FileUrl);
                    });

                    // The inline preview is muted and starts at once. RefreshVideoState may pause
                    // it or hide it later, depending on where the item is on screen.
                    a3_full_movie.url = item.Attachments[0].FileUrl;
                    a3_full_movie.mute = true;
                    Debugger.Log("广场帖子视频 URL:" + a3_full_movie.url);
                    Utils.SafeActive(a3_full_movie, true);
                    a3_full_movie.Play();
                    // The video surface has its own click listener that does the same as the
                    // cover's, so a tap opens the full-screen player whichever of the two is on
                    // top.
                    var movieBtnListener = a3_full_movie.GetComponent<UIButton>();
                    movieBtnListener.RemoveListener();
                    movieBtnListener.AddListener(delegate
                    {
                        if (belongDlg == SourceDlgType.BroadcastDlg)
                        {
                            DlgSquarePage._ins.DaDian("play", item.UserInfo.UserId, item.PostCommentId);
                        }

                        DlgShowVideo._ins.Open(null, null, item.Attachments[0].FileUrl);
                    });
                    break;

                default:
                    break;
            }
        }
        else
        {
            if (item.Attachments.Count > 1)
            {
                // Stores 3 for the grid, so Update never runs the video visibility check on this
                // item.
                fileType = 3;
                a3.gameObject.SetActive(false);
                a4.gameObject.SetActive(true);
                ImageListData listData = new ImageListData();
                listData.DefaultIndex = 0;
                // Builds the list the viewer pages through, with one entry per attachment up to
                // the six slots; attachments past the sixth are neither shown nor listed.
                for (int i = 0; i < a4_pic_mask_list.Count; i++)
                {
                    if (i < item.Attachments.Count)
                    {
                        ImageData _imgData = new ImageData()
                        {
                            CurPic = a3_full_pic.sprite,
                            Height = item.Attachments[i].Height,
                            Width = item.Attachments[i].Width,
                            NeedLoad = true,
                            Url = item.Attachments[i].FileUrl,
                        };
                        listData.ImageList.Add(_imgData);
                    }
                }

                // Slots up to the attachment count are shown and the rest are hidden. For example,
                // four attachments show slots 0 to 3 and hide slots 4 and 5.
                for (int i = 0; i < a4_pic_mask_list.Count; i++)
                {
                    a4_pic_mask_list[i].SetActive(i < item.Attachments.Count);
                    if (i < item.Attachments.Count)
                    {
                        // This ImageData is built but never read; the viewer uses the entries
                        // already put in listData above.
                        ImageData _imgData = new ImageData()
                        {
                            CurPic = a3_full_pic.sprite,
                            Height = item.Attachments[i].Height,
                            Width = item.Attachments[i].Width,
                            NeedLoad = true,
                            Url = item.Attachments[i].FileUrl,
                        };
                        a4_pic_list[i].GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio = item.Attachments[i].Width * 1f / item.Attachments[i].Height;
                        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(item.Attachments[i].CoverUrl, a4_pic_list[i]);
                        var btnListener = a4_pic_list[i].GetComponent<UIButton>();
                        btnListener.RemoveListener();
                        ShowImageData _showImageData = new ShowImageData();
                        _showImageData.Url = item.Attachments[i].FileUrl;
                        _showImageData.FileExtension = "";
                        // Copies the loop index, so each closure keeps its own slot number rather
                        // than the final value of i.
                        int curId = i;
                        btnListener.AddListener(delegate
                        {
                            // All thumbnails share one listData, so the tapped index is written
                            // just before the viewer opens, and the viewer starts on the picture
                            // that was tapped.
                            listData.DefaultIndex = curId;
                            if (belongDlg == SourceDlgType.BroadcastDlg)
                            {
                                DlgSquarePage._ins.DaDian("view", item.UserInfo.UserId, item.PostCommentId);
                            }

                            DlgShowImageNew._ins.Open(null, null, listData);
                        });
                    }
                }
            }
            else
            {
                a3.gameObject.SetActive(false);
                a4.gameObject.SetActive(false);
            }
        }

        a5_location.text = item.City;
        // Hides the whole location row, parent included, when City is null or empty.
        a5_location.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(a5_location.text));
        if (string.IsNullOrEmpty(item.SubLableName))
        {
            a5_btn.gameObject.SetActive(false);
        }
        else
        {
            a5_btn.gameObject.SetActive(true);
            a5_btn_label.text = item.SubLableName;
            // The label is laid out first, so its width matches the new text. The button is then
            // resized to that width plus 80 while its height is kept; for example, a 120-wide
            // label gives a 200-wide button.
            LayoutRebuilder.ForceRebuildLayoutImmediate(a5_btn_label.rectTransform);
            a5_btn.rectTransform().sizeDelta = new Vector2(a5_btn_label.rectTransform.rect.width + 80, a5_btn.rectTransform().sizeDelta.y);
            a5_btn.RemoveListener();
            a5_btn.AddListener(delegate
            {
                if (belongDlg == SourceDlgType.BroadcastDlg)
                {
                    DlgSquarePage._ins.DaDian("talk", item.UserInfo.UserId, item.PostCommentId);
                }

                // Convert.ToInt32 throws if SubLableId cannot be converted.
                DlgSquareLabelPage._ins.Open(null, null, Convert.ToInt32(item.SubLableId));
            });
        }

        a6_btn_share_label.text = item.ShareCount + "";
        a6_btn_comment_label.text = item.CommentCount + "";
        a6_btn_comment.RemoveListener();
        // The first tap opens the comment dialog for this post; a tap while the dialog is open
        // calls DoComment(0, null, null) on it instead.
        a6_btn_comment.AddListener(delegate
        {
            if (!DlgSquareComment._ins.m_OnOpen)
            {
                DlgSquareComment._ins.Open(null, null, item.PostCommentId);
                DlgSquareComment._ins.SetSource(belongDlg);
            }
            else
            {
                DlgSquareComment._ins.DoComment(0, null, null);
            }
        });

        RefreshLikeState(item);
        a6_btn_thumbs_up.RemoveListener();
        // Updates the display before the server answers: the flag is flipped and the count moves
        // by 1. For example, IsLike 0 with 5 likes becomes 1 with 6.
        a6_btn_thumbs_up.AddListener(delegate
        {
            item.IsLike = item.IsLike == 1 ? 0 : 1;
            item.LikeCount += item.IsLike == 1 ? 1 : -1;
            RefreshLikeState(item);
            if (belongDlg == SourceDlgType.BroadcastDlg)
            {
                if (item.IsLike == 1)
                {
                    //进行点赞
                    DlgSquarePage._ins.DaDian("like", item.UserInfo.UserId, item.PostCommentId);
                }
                else
                {
                    //取消点赞
                    DlgSquarePage._ins.DaDian("unlike", item.UserInfo.UserId, item.PostCommentId);
                }
            }

            // Sends 1 to like and 2 to unlike. If the call fails, the same flip is applied again,
            // which undoes the earlier change, so 1 with 6 goes back to 0 with 5.
            IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostLike(item.PostCommentId, item.IsLike == 1 ? 1 : 2, delegate (bool b)
            {
                if (!b)
                {
                    item.IsLike = item.IsLike == 1 ? 0 : 1;
                    item.LikeCount += item.IsLike == 1 ? 1 : -1;
                    RefreshLikeState(item);
                }
            });
        });
        RefreshFollowState(item);
        a6_btn_follow.RemoveListener();
        // Works like the like button, with the IsFavs flag and no counter: flip it first, send 1
        // to follow or 2 to unfollow, and flip it back if the request fails.
        a6_btn_follow.AddListener(delegate
        {
            item.IsFavs = item.IsFavs == 1 ? 0 : 1;
            RefreshFollowState(item);
            IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostCollect(item.PostCommentId, item.IsFavs == 1 ? 1 : 2, delegate (bool b)
            {
                if (!b)
                {
                    item.IsFavs = item.IsFavs == 1 ? 0 : 1;
                    RefreshFollowState(item);
                }
            });
        });

        // The inner area is rebuilt first and the item's own rect after it, so the item's size
        // includes every section just turned on or off in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(area);
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.rectTransform());
    }


    public void SetBelongPanel(SourceDlgType belongDlg)
    {
        this.belongDlg = belongDlg;
    }

    /// <summary>
    /// Update runs the video visibility check once every maxEmptyFrame frames, and emptyFrame
    /// counts the frames in between.
    /// </summary>
    private int maxEmptyFrame = 3;
    private int emptyFrame = 0;


    /// <summary>
    /// Runs only for a video post in BroadcastDlg. With maxEmptyFrame at 3, RefreshVideoState runs
    /// on every third frame.
    /// </summary>
    void Update()
    {
        if (belongDlg == SourceDlgType.BroadcastDlg && fileType == 2)
        {
            emptyFrame++;
            if (emptyFrame >= maxEmptyFrame)
            {
                emptyFrame = 0;
                RefreshVideoState();
            }
        }
    }

    /// <summary>
    /// Turns the item's rect into a screen-space box around its centre. A box wholly off screen
    /// hides the video. A box that crosses the margins pauses it, and a box wholly inside them
    /// plays it.
    /// </summary>
    public void RefreshVideoState()
    {
        Vector2 posView = RectTransformUtility.WorldToScreenPoint(UIRoot.instance.GetUICamera(), transform.position);
        // Half sizes are in canvas units times scaleFactor, which gives screen pixels. For
        // example, a 600 by 400 rect at scaleFactor 2 gives halfW 600 and halfH 400.
        float halfW = ((RectTransform)transform).rect.width * 0.5f * scaleFactor;
        float halfH = ((RectTransform)transform).rect.height * 0.5f * scaleFactor;
        float yMax = posView.y + halfH;
        float yMin = posView.y - halfH;
        float xMin = posView.x - halfW;
        float xMax = posView.x + halfW;

        if (xMax <= 0 || xMin >= Screen.width || yMax <= 0 || yMin >= Screen.height)
        {
            Utils.SafeActive(a3_full_movie, false);
        }
        else
        {
            Utils.SafeActive(a3_full_movie, true);
            // The top and bottom margins are scaled. With Screen.height 1920, scaleFactor 2 and
            // borderTop 100, the limit is 1720, so a centre at y 1500 with halfH 400 has yMax 1900
            // and the video pauses.
            if (yMax > Screen.height - borderTop * scaleFactor || yMin < borderBottom * scaleFactor)
            {
                if (a3_full_movie.isPlaying)
                {
                    a3_full_movie.Pause();
                }
            }
            else if (xMax < borderLeft || xMin > Screen.width - borderRight)
            {
                if (a3_full_movie.isPlaying)
                {
                    a3_full_movie.Pause();
                }
            }
            else
            {
                // Play is called only when the video is stopped, and Pause only when it is
                // playing, so a frame with no change in state makes no call.
                if (!a3_full_movie.isPlaying)
                {
                    a3_full_movie.Play();
                }
            }
        }
    }

    /// <summary>
    /// Margins that RefreshVideoState uses: the top and bottom values are multiplied by
    /// scaleFactor, and the left and right values are used as they stand.
    /// </summary>
    public float borderTop = 100;
    public float borderBottom = 100;
    public float borderLeft = 10;
    public float borderRight = 10;

    /// <summary>
    /// Stores 1 or 2 for a single attachment's type and 3 for a grid; Update reads it to decide
    /// whether the video needs position checks.
    /// </summary>
    private int fileType;

    private float scaleFactor;


    /// <summary>
    /// Shows the count and switches the label colour and icons on IsLike. Only a value of 0 shows
    /// the off icon and only 1 shows the on icon, so any other value shows neither.
    /// </summary>
    private void RefreshLikeState(SquarePostInfo item)
    {
        a6_btn_thumbs_up_label.text = item.LikeCount + "";
        a6_btn_thumbs_up_label.color = item.IsLike == 1 ? textOnColor : textOffColor;
        a6_btn_thumbs_up_off.SetActive(item.IsLike == 0);
        a6_btn_thumbs_up_on.SetActive(item.IsLike == 1);
    }

    /// <summary>
    /// Follows the same rules as RefreshLikeState, with IsFavs, and sets the label text as well as
    /// the colour.
    /// </summary>
    private void RefreshFollowState(SquarePostInfo item)
    {
        a6_btn_follow_label.text = (item.IsFavs == 1 ? "已关注" : "关注");
        a6_btn_follow_label.color = item.IsFavs == 1 ? textOnColor : textOffColor;
        a6_btn_follow_off.SetActive(item.IsFavs == 0);
        a6_btn_follow_on.SetActive(item.IsFavs == 1);
    }

    /// <summary>
    /// Polls every 10 ms for the image's sprite to become non-null and gives up after 5000 ms. The
    /// callback runs in both cases, so the caller cannot tell whether the sprite loaded or the wait
    /// timed out.
    /// </summary>
    private async void WaitForTextureLoad(UIImage image, System.Action callback)
    {
        int remainTime = 5000;
        while (image.sprite == null)
        {
            await Task.Delay(10);
            remainTime -= 10;
            if (remainTime <= 0)
                break;
        }

        callback?.Invoke();
    }
}
