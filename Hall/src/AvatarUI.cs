/*
 * Holds the references for the avatar screen and switches its pieces by mode. The type tab bar
 * reports scrolling through sre, which toggles its edge arrows. SetUI slides the top and center
 * panels with DOTween for full-screen viewing. CloseBtn, SetCustomerMode, SetBuyMode and
 * SetUseMode each hide all seven character action buttons before showing the ones for the current
 * state. Red points and the draw prize button read their state from DlgAvatar._ins.
 */
using Common.Config;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using DG.Tweening;

public class AvatarUI : MonoBehaviour
{
    public GameObject topRoot;                              //最外层的root
    public GameObject btnBack;                              //返回按钮 
    public GameObject moneyBar;                             //货币按鈕
    public GameObject sex;                                  //性別按鈕
    public GameObject leftPart;                             //左边部分
    public GameObject rightPart;                            //右边部分
    public GameObject bottom;                               //底部UI
    public GameObject btnDrawPrize;                         //捏脸抽奖按钮

    public AvatarUILoading loadingObj;                      //下载中界面
    public GameObject playerDataLoadingObj;                 //获取玩家数据中界面

    public UIText UIText_diamond;                           //钻石文本
    public UIText UIText_diamond_1;                         //钻石文本
    public UIText UIText_money;                             //金币文本
    public UIText UIText_money_1;                           //金币文本
    public UIText UIText_xiuTicket;                         //秀币文本
    public UIText UIText_xiuTicket_1;                       //秀币文本
    public float diamondMoneyW = 108.31f;
    public float blinkMaxInterval = 6f;
    public float blinkMinInterval = 3f;

    public SAvatarShow3D role3D;                            //3D形象
    public UIWrapContent avatarTypeContent;                 //类型tabs
    public UIScrollView avatarTypeScrollView;               //类型tabs 滚动脚本
    public GameObject avatarTypeLeftArrow;                  //类型tabs左端箭头
    public GameObject avatarTypeRightArrow;                 //类型tabs右端箭头
    public GameObject avatarListEmpty;                      //当前类型服饰列表为空时
    public UIText emptyText;                                //当前类型服饰列表为空时提示文本
    public GameObject normalScrollView;
    public UIWrapContent avatarListContent;                 //服饰列表
    public RectTransform top;
    /// <summary>
    /// m_StartY is never assigned in this class, so the open position is y 0; m_EndY is where
    /// center moves when closed.
    /// </summary>
    private float m_StartY;
    private float m_EndY = -900;
    public RectTransform center;
    public Transform U3DShowCameraTrans;
    public CinemachineVirtualCamera U3DShowCamera;
    public GameObject btn_Save;                             //保存形象界面保存按钮（最左边）
    public UIButton saveButton;                             //save_button
    public UIImage btn_Save_image;                          //btn_Save对应UIImage
    public UIText btn_Save_text;
    public UIText Text_Save;

    public GameObject btn_Buy;                              //购买按钮
    public UIText Text_Buy;

    public GameObject btn_SendGift;                         //赠送按钮
    public UIText Text_SendGift;

    public GameObject midLeft;
    public GameObject clothRedPoint;                        //服装页签红点
    public GameObject faceRedPoint;                         //脸型页签红点

    public GameObject btn_normal;                           //整个正常界面（其下包含放大缩小按钮，以及3D形象）
    public GameObject btn_scene;                            //整个场景界面（包括场景图标，以及商店，商店列表等）

    public UIButton btn_Back;                               //场景列表横向翻页按钮（左）
    public UIImage sprite_Back;                             //场景列表横向翻页按钮（左）对应的UIImage
    public UIButton btn_Next;                               //场景列表横向翻页按钮（右）
    public UIImage sprite_Next;                             //场景列表横向翻页按钮（右）对应的UIImage
    public ScrollRect typeScrollRect;


    public GameObject btn_full_screen;                      //全屏按钮
    public GameObject btn_normal_screen;                    //正常按钮

    public GameObject sex_man;                              //切换男
    public GameObject sex_woman;                            //切换女


    public Transform objRoot;                               //缓存物体存放根节点
    public UI3DShow u_Role3D;                               //UI上的3D角色
    public GameObject Btn_Color;                            //当前玩家性别变色按钮
    public UIToggle clothToggle;                            //保存形象界面上的衣服toggle
    public UIToggle faceToggle;                             //保存形象界面上的脸型toggle
    public HorizontalLayoutGroup layoutGroup;               //保存形象界面上的衣服与脸型toggle组件
    public RectTransform diamondRoot;                        //装钻石部分

    [Label("全屏机位")]
    public Transform cameraPos_fullScreen;
    public Transform stageRoot;

    public AvatarCaptureScreenshot avatarCapture;
    public UnityEngine.UI.Image shopMyToggleImage;
    public UnityEngine.UI.HorizontalLayoutGroup shopMyLayoutGroup;
    public UIToggle shopToggle;
    public UIToggle myToggle;
    [Space]
    public GameObject sceneStoreScrollView;                 //场景商店滑动组件
    public UIWrapContent itemListContent;                   //场景商店滑动组件  主体
    public ScrollRect scrollRect;                           //场景商店滑动组件  滑动组件
    public GameObject btnBuy;                               //购买按钮
    public GameObject btnChange;                            //切换按钮

    [Space]
    public GameObject saveScrollView;                       //保存形象界面滑动组件
    public UIWrapContent saveItemListContent;               //保存形象界面滑动组件   主体
    public ScrollRect saveScrollRect;                       //保存形象界面滑动组件  滑动组件

    [Space]
    public RectTransform step_2;
    public RectTransform step_3;
    public RectTransform step_4;
    public RectTransform step_5;
    public RectTransform step_6;
    public RectTransform step_7;

    public void RefreshRedPoint()
    {
        // The cloth red point is always hidden here; only the face red point follows
        // AvatarRedPointManager for the current player and sex.
        bool clothRed = false;
        bool faceRed = AvatarRedPointManager.GetMainTabRedPoint(DlgAvatar._ins.avatarPlayerID, DlgAvatar._ins.playerSex, false);
        clothRedPoint.SetActive(clothRed);
        faceRedPoint.SetActive(faceRed);
    }

    public UnityEngine.RectTransform step_1
    {
        get
        {
            // Looked up on each read by reaching into the first wrap-content cell for its
            // "backimage" child; returns null while the list has no cells.
            if (avatarListContent.transform.childCount > 0)
            {
                return avatarListContent.transform.GetChild(0).GetChild(0).Find("backimage").GetComponent<RectTransform>();
            }
            return null;
        }
    }

    public void SetPlayerDataLoadingObj(bool active)
    {
        playerDataLoadingObj.SetActive(active);
    }

    public void SetOnlyShopTab()
    {
        // Hides the toggle background and the my tab, locks the shop toggle and left-aligns the
        // remaining shop tab.
        shopMyToggleImage.enabled = false;
        shopMyLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
        myToggle.gameObject.SetActive(false);
        shopToggle.interactable = false;
    }

    ScrollRect.ScrollRectEvent sre;     // 监听 服饰页签 滑动时 显示左右箭头

    private void Awake()
    {
        // Localized labels for the character action buttons are filled once from DlgAvatar's
        // config by id.
        textFreeGet.text = DlgAvatar.GetConfLocalize(10020099);
        textActivityGet.text = DlgAvatar.GetConfLocalize(10020100);
        textUse.text = DlgAvatar.GetConfLocalize(10020101);
        textUsing.text = DlgAvatar.GetConfLocalize(10020102);
        textHave.text = DlgAvatar.GetConfLocalize(10020103);

        sre = new ScrollRect.ScrollRectEvent();
        sre.AddListener(vec =>
        {
            // Within 1% of either end counts as being at that end.
            bool isLeftActive = avatarTypeScrollView.horizontalNormalizedPosition <= 0.01f;
            bool isRightActive = avatarTypeScrollView.horizontalNormalizedPosition >= 0.99f;

            // Being at both ends at once means the content fits without scrolling, so no arrow is
            // needed.
            if (isLeftActive && isRightActive)
            {
                apl(avatarTypeLeftArrow, false);
                apl(avatarTypeRightArrow, false);
            }
            else if (isLeftActive)
            {
                // At the left end only the right arrow shows; the next branch mirrors this for the
                // right end.
                apl(avatarTypeLeftArrow, false);
                apl(avatarTypeRightArrow, true);
            }
            else if (isRightActive)
            {
                apl(avatarTypeLeftArrow, true);
                apl(avatarTypeRightArrow, false);
            }
            else
            {
                // Mid-scroll, both arrows are hidden.
                apl(avatarTypeLeftArrow, false);
                apl(avatarTypeRightArrow, false);
            }
        });

    }

    private void OnEnable()
    {
        // The listener is attached only while enabled and replaces the whole event, so any other
        // onValueChanged handler on the scroll view is dropped.
        avatarTypeScrollView.onValueChanged = sre;
    }

    private void OnDisable()
    {
        avatarTypeScrollView.onValueChanged = null;
    }

    public void SetUI(bool isCloseCenter, bool direct = false)
    {
        if (direct)
        {
            var pos = center.localPosition;
            // The direct path snaps only center and leaves top where it is.
            pos.y = isCloseCenter ? m_EndY : m_StartY;
            center.localPosition = pos;
        }
        else
        {
            // Closing moves top to y 300 and center to y -900 over 0.4 s; opening returns both to
            // y 0 over 0.25 s.
            top.DOLocalMoveY(isCloseCenter ? 300 : m_StartY, isCloseCenter ? 0.4f : 0.25f);
            center.DOLocalMoveY(isCloseCenter ? m_EndY : m_StartY, isCloseCenter ? 0.4f : 0.25f);
        }
        // The full-screen button shows while the panels are open, and the normal-screen button
        // shows while they are closed.
        btn_full_screen.SetActive(!isCloseCenter);
        btn_normal_screen.SetActive(isCloseCenter);
    }

    /// <summary>
    /// Null-safe SetActive that skips the call when the object's own active state already matches.
    /// </summary>
    internal static void apl(GameObject obj, bool enable)
    {
        if (obj != null)
        {
            if (obj.activeSelf != enable)
            {
                obj.SetActive(enable);
            }
        }
    }

    public void SetBtnDrawPrizeEnable(ConstDefine.AvatarOpenFrom avatarOpenFrom)
    {
        // Shown only when the lottery is open and the screen was opened from one of these four
        // entry points; any other source hides it.
        btnDrawPrize.SetActive(DlgAvatar._ins.lotteryOpen &&
            (avatarOpenFrom == ConstDefine.AvatarOpenFrom.hall_icon ||
            avatarOpenFrom == ConstDefine.AvatarOpenFrom.hall_floor_btn_avatar ||
            avatarOpenFrom == ConstDefine.AvatarOpenFrom.js_ring_avatar ||
            avatarOpenFrom == ConstDefine.AvatarOpenFrom.js_move_avatar));
    }

    public void SetListEmpty(bool isEmpty)
    {
        avatarListEmpty.SetActive(isEmpty);
    }

    [Space]
    public GameObject btnCustomer;                          //角色形象界面——"形象定制"按钮
    public GameObject btnCharacterBuy;                      //角色形象界面——"购买按钮"
    public GameObject btnUse;                               //角色形象界面——"使用按钮"
    public GameObject btnUseing;                            //角色形象界面——"使用中按钮"
    public GameObject btnHave;                              //角色形象界面——"已拥有按钮"
    public GameObject btnFreeGet;                           //角色形象界面——"免费领取按钮"
    public GameObject btnActivityGet;                       //角色形象界面——"活动直接领取按钮"

    [Space]
    public UIText textFreeGet;
    public UIText textActivityGet;
    public UIText textUse;
    public UIText textUsing;
    public UIText textHave;

    /// <summary>
    /// Hides every character action button; each mode setter below starts here so only its own
    /// buttons remain.
    /// </summary>
    public void CloseBtn()
    {
        btnCustomer.SetActive(false);
        btnCharacterBuy.SetActive(false);
        btnUse.SetActive(false);
        btnUseing.SetActive(false);
        btnHave.SetActive(false);
        btnFreeGet.SetActive(false);
        btnActivityGet.SetActive(false);
    }

    public void SetCustomerMode(bool isInUse)
    {
        CloseBtn();
        // The customize button pairs with either use or in-use, depending on isInUse.
        btnCustomer.SetActive(true);
        btnUse.SetActive(!isInUse);
        btnUseing.SetActive(isInUse);
    }

    public void EnableCharacterBuy()
    {
        CloseBtn();
        btnCharacterBuy.SetActive(true);
    }

    public void SetBuyMode(ConfAvatarCharacter data)
    {
        CloseBtn();
        // The character's sn is used directly as the ConfAvatarParts key.
        ConfAvatarParts vo = ConfAvatarParts.Get(data.sn);
        if (vo != null)
        {
            // Part type 0 is bought; types 1 and 2 show owned if DlgAvatar already has the item,
            // otherwise the free claim or activity claim button; a missing config or any other
            // type leaves every button hidden.
            if (vo.type == 0)
            {
                btnCharacterBuy.SetActive(true);
            }
            else if (vo.type == 1)
            {
                if (DlgAvatar._ins.HaveItem(vo.sn))
                {
                    btnHave.SetActive(true);
                }
                else
                {
                    btnFreeGet.SetActive(true);
                }
            }
            else if (vo.type == 2)
            {
                if (DlgAvatar._ins.HaveItem(vo.sn))
                {
                    btnHave.SetActive(true);
                }
                else
                {
                    btnActivityGet.SetActive(true);
                }
            }
        }
    }

    public void SetUseMode(bool isInUse)
    {
        CloseBtn();
        // Exactly one of use and in-use is visible.
        btnUse.SetActive(!isInUse);
        btnUseing.SetActive(isInUse);
    }

    [Space]
    public UIWrapContent wrapContent;
    public UIScrollView listScrollView;

    public GameObject CharacterSelectBtns;                 //商城下部  选择按钮
}
