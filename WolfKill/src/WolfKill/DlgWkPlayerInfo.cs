/*
 * Shows a card dialog for one player in a room. Open stores the passed PersonalInfo and its
 * response objects, then loads the prefab. OnInit binds click handlers by numeric id and maps the
 * prefab's relatedGameObject array to fields by fixed index. OnShow subscribes to four manager
 * events, picks one of two layouts depending on whether a seat is known, and fills in the profile,
 * mark tags, personalized card styling, team-audio button and vip uid badge. It then either
 * requests fresh view info or builds the permission buttons at once; RefreshViewInfo later swaps
 * in new response data and redraws. Button handlers forward the chosen action to room modules, and
 * most of them close the dialog.
 */
using Cysharp.Text;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using static ConstDefine;
using static WolfKill.Events;

namespace WolfKill
{
    /// <summary>
    /// One dialog object serves every showing, so fields not reset in Clear, OnHide or OnShow keep
    /// the values they had on the previous player.
    /// </summary>
    public class DlgWkPlayerInfo : DlgBase
    {
        /// <summary>
        /// Created when the type loads; Open is called on this same instance each time the card is
        /// shown.
        /// </summary>
        public static DlgWkPlayerInfo _ins = new DlgWkPlayerInfo();

        /// <summary>
        /// Bound to the gift wrap content. RefreshEmojiGiftList replaces it, and OnItemUpdate reads
        /// it by row index.
        /// </summary>
        List<PlayerEmojiResponse> giftItemList = new List<PlayerEmojiResponse>();
        /// <summary>
        /// Filled only as rows are drawn in OnItemUpdate and cleared on each list refresh, so
        /// ComfirmSendEmoji accepts only ids that have appeared in a drawn row.
        /// </summary>
        Dictionary<int, PlayerEmojiResponse> giftItemDic = new Dictionary<int, PlayerEmojiResponse>();

        UIText name;
        UIText uid;
        UIImage sex;
        GameObject contentMark;
        GameObject contentMark_Blood;
        GameObject Blood_Mark;
        UIButton tagIconBtn;

        UIRawImage uirawImage;
        CommonAvatarUI commonAvatarUI;
        GameObject btnJuBao;
        GameObject btnSendGift;
        GameObject guanzhuBtn;
        GameObject sendAvatarBtn;
        GameObject btnBan;
        GameObject btnDeduct;
        GameObject btnBanMatch; //禁止这个玩家所有比赛权限

        GameObject shangshuBtn;
        GameObject _inviteMemberBtn;
        GameObject _removeMemberBtn;
        GameObject _inviteRoomManagerBtn;
        GameObject _removeRoomManagerBtn;

        GameObject bottomBtns;
        GameObject topBtns_R;
        GameObject panelGiftList;
        GameObject panelInfo;

        GameObject tirenBtn;
        GameObject muteBtn;
        GameObject vipUid;
        UIImage vipUidBig;   
        UIImage vipBg;
        UIImage vipTitle;
        UIText vipuid_text;
        /// <summary>
        /// True shows the vip uid badge instead of the plain uid. OnShow sets it from liangCode
        /// &gt; 0, OnVipUidClick toggles it and Clear resets it.
        /// </summary>
        bool isShowVip = false;

        GameObject panelBg1;
        GameObject panelBg2;
        GameObject panelBg3;
        GameObject panelCenter;
        GameObject panelMark;
        UIImage bgImage1;
        UIImage bgImage2;
        UIImage imgVip;

        UIText textJuBao;
        UIText textSendGift;
        UIText textSendAvatar;
        UIText textShangShu;
        UIText textTiRen;
        UIText textInviteMember;
        UIText textRoomMgr;
        UIText textRemoveMember;
        UIText textRemoveRoomMgr;
        UIText textBanUser;
        UIText textDeductUser;

        GameObject giftListContent;
        UIWrapContent giftList;

        SvgaComponent frame;
        GifTextureContent head;
        UIText textMvp;
        UIText textChangci;
        UIText textDuanwei;
        UIText textLikeNum;
        GameObject mvpGameObject;
        UIText textGuanzhu;

        GameObject captainScoreBtn;
        UIText textCaptainScore;
        GameObject midGroup;
        RectTransform midGroupRect;
        UIText matchText;

        GameObject teamAudioParent;
        GameObject teamAudioButton;
        GameObject teamBeConfirmButton;
        UIText textBeConfirmText;

        /// <summary>
        /// Both uids are set in OnShow. Comparing them decides whether this is the viewer's own
        /// card, which hides gifting, following, reporting and permission buttons.
        /// </summary>
        int selfUid;
        int playerUid;
        int selectEmojiId;
        /// <summary>
        /// True when no seat info was passed. It picks the seatless layout, routes the background
        /// image to bgImage1, and suppresses permission buttons, gift refresh and team audio.
        /// </summary>
        bool showBG1;

        PersonalInfo personalInfo;
        SeatInfo playerSeatInfo;
        PlayerUserInfoResponse userInfo;
        PlayerTeamInfoResponse teamInfo;
        PlayerDataResponse playerInfo;
        Dictionary<string, string> appearanceDict; //个性化名片数据
        /// <summary>
        /// Reads the global game state on every access, so two reads in one method can differ if
        /// the state changes between them.
        /// </summary>
        EWKStates kCurState => GameState.CurrentState.State;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // The cast and the field reads below require param to be a PersonalInfo with a
            // non-null playerInfo. The later show and refresh steps read these cached objects, not
            // param.
            personalInfo = (PersonalInfo)param;
            playerSeatInfo = personalInfo.seatInfo;
            playerInfo = personalInfo.playerInfo;
            userInfo = playerInfo.userInfo;
            teamInfo = playerInfo.teamInfo;
            LoadPrefab("DlgWkPlayerInfo", closeF, trs);
        }
        public override void Clear()
        {
            // Only the vip toggle is reset here; the other cached fields are overwritten on the
            // next Open and OnShow.
            isShowVip = false;
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            InitUIEvent();
            InitUIObj();
        }

        private void InitUIObj()
        {
            try
            {
                // Indices are fixed positions in the prefab's array, and index 7 is not read. If
                // an index is out of range or an element is null, the first failing assignment
                // throws and is logged, and every field after that point keeps its earlier value.
                GameObject[] resArry = ((UIMod)m_Dlg).relatedGameObject;
                name = resArry[0].GetComponent<UIText>();
                uid = resArry[1].GetComponent<UIText>();
                sex = resArry[2].GetComponent<UIImage>();
                shangshuBtn = resArry[3];
                head = resArry[4].GetComponent<GifTextureContent>();
                frame = resArry[5].GetComponent<SvgaComponent>();
                contentMark = resArry[6];
                tagIconBtn = resArry[8].GetComponent<UIButton>();
                uirawImage = resArry[9].GetComponent<UIRawImage>();
                commonAvatarUI = resArry[10].GetComponent<CommonAvatarUI>();
                btnJuBao = resArry[11];
                giftListContent = resArry[12];
                // The same element at index 12 supplies both the raw GameObject and its
                // wrap-content component.
                giftList = resArry[12].GetComponent<UIWrapContent>();
                btnSendGift = resArry[13];
                _inviteMemberBtn = resArry[14];
                _inviteRoomManagerBtn = resArry[15];
                _removeMemberBtn = resArry[16];
                _removeRoomManagerBtn = resArry[17];
                bottomBtns = resArry[18];
                topBtns_R = resArry[19];
                panelGiftList = resArry[20];
                panelInfo = resArry[21];

                textMvp = resArry[22].GetComponent<UIText>();
                textChangci = resArry[23].GetComponent<UIText>();
                textDuanwei = resArry[24].GetComponent<UIText>();
                textLikeNum = resArry[25].GetComponent<UIText>();
                guanzhuBtn = resArry[26];
                textGuanzhu = resArry[27].GetComponent<UIText>();
                tirenBtn = resArry[28];
                panelBg1 = resArry[29];
                panelBg2 = resArry[30];
                panelBg3 = resArry[31];
                panelCenter = resArry[32];
                panelMark = resArry[33];
                bgImage1 = resArry[34].GetComponent<UIImage>();
                bgImage2 = resArry[35].GetComponent<UIImage>();
                textJuBao = resArry[36].GetComponent<UIText>();
                textSendGift = resArry[37].GetComponent<UIText>();
                textShangShu = resArry[38].GetComponent<UIText>();
                textTiRen = resArry[39].GetComponent<UIText>();
                textInviteMember = resArry[40].GetComponent<UIText>();
                textRoomMgr = resArry[41].GetComponent<UIText>();
                textRemoveMember = resArry[42].GetComponent<UIText>();
                textRemoveRoomMgr = resArry[43].GetComponent<UIText>();

                mvpGameObject = resArry[44];
                imgVip = resArry[45].GetComponent<UIImage>();
                teamAudioParent = resArry[46];
                teamAudioButton = resArry[47];
                teamBeConfirmButton = resArry[48];
                textBeConfirmText = resArry[49].GetComponent<UIText>();
                captainScoreBtn = resArry[50];
                textCaptainScore = resArry[51].GetComponent<UIText>();
                sendAvatarBtn = resArry[52];
                textSendAvatar = resArry[53].GetComponent<UIText>();
                midGroup = resArry[54];
                matchText = resArry[55].GetComponent<UIText>();
                btnBan = resArry[56];
                btnDeduct = resArry[57];
                textBanUser = resArry[58].GetComponent<UIText>();
                textDeductUser = resArry[59].GetComponent<UIText>();
                Blood_Mark = resArry[60];
                contentMark_Blood = resArry[61];
                // Cached so SetUserInfo can rebuild the stats row layout without a component
                // lookup each time.
                midGroupRect = midGroup.GetComponent<RectTransform>();
                btnBanMatch = resArry[62];
                muteBtn = resArry[63];
                vipUid = resArry[64];
                vipBg = resArry[65].GetComponent<UIImage>();
                vipTitle = resArry[66].GetComponent<UIImage>();
                vipuid_text = resArry[67].GetComponent<UIText>();
                vipUidBig = resArry[68].GetComponent<UIImage>();
            }
            catch (Exception ex)
            {
                Debugger.LogError(ex.ToString());
            }
        }

        private void InitUIEvent()
        {
            // Each handler is keyed by event type plus numeric id. Id 200 is used both for the
            // click at ShangShu and for the pool refresh below, and the event type keeps them
            // apart.
            SetEvent((int)EUIEventTypes.OnClick, 10, OnClick_juBaoBtn);
            SetEvent((int)EUIEventTypes.OnClick, 20, OnClick_GuanzhuBtn);
            SetEvent((int)EUIEventTypes.OnClick, 30, OnClickBtnSendGift);
            SetEvent((int)EUIEventTypes.OnClick, 40, OnClickBtnSendAvatar);
            SetEvent((int)EUIEventTypes.OnClick, 50, OnClick_tagBtn);
            SetEvent((int)EUIEventTypes.OnClick, 60, OnClickTeamAudio);
            SetEvent((int)EUIEventTypes.OnClick, 70, OnClickTeamBeConfirmed);
            SetEvent((int)EUIEventTypes.OnClick, 100, OnClick_CaptainScoreBtn);
            SetEvent((int)EUIEventTypes.OnClick, 200, OnClick_ShangShuBtn);
            SetEvent((int)EUIEventTypes.OnClick, 300, OnClick_TiRenBtn);
            SetEvent((int)EUIEventTypes.OnClick, 301, OnClick_MuteBtn);
            SetEvent((int)EUIEventTypes.OnClick, 400, OnInviteMemberBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 500, OnInviteRoomManagerBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 600, OnRemoveMemberBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 700, OnRemoveRoomManagerBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 800, OnBanBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 900, OnDeductBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 901, OnBanMatchBtnClick);
            SetEvent((int)EUIEventTypes.OnClick, 1000, OnClick_Bg_Black);

            SetEvent((int)EUIEventTypes.OnClick, 2000, OnGiftClick);
            // A value-changed event, not a click: its payload is the toggle index read by
            // OnMarkToggleClick.
            SetEvent((int)EUIEventTypes.OnValueChanged, 3000, OnMarkToggleClick);
            SetEvent((int)EUIEventTypes.OnClick, 4000, OnVipUidClick);

            // Fired by the gift wrap content for each row it needs drawn.
            SetEvent((int)EUIEventTypes.OnPoolRefresh, 200, OnItemUpdate);
        }

        public override void OnHide(int Code)
        {
            // Dropping the parsed card data makes GetShowPersonalCard report false until a new
            // card is parsed.
            if (appearanceDict != null)
            {
                appearanceDict.Clear();
                appearanceDict = null;
            }
            base.OnHide(Code);
            // Removes exactly the four handlers added in OnShow, so repeated showings do not stack
            // listeners.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshPlayerInfo", RefreshPlayerGuanzhu);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_InviteCutdownTimeChange", OnInviteCutdownTimeChange);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPlayerViewInfo", RefreshViewInfo);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Listeners are added before the view-info request further down, so an event raised
            // during that request already has a handler.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshPlayerInfo", RefreshPlayerGuanzhu);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_InviteCutdownTimeChange", OnInviteCutdownTimeChange);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPlayerViewInfo", RefreshViewInfo);

            // A positive liangCode opens the card on the vip uid view; SetVipLevel at the end
            // applies it.
            isShowVip = userInfo.liangCode > 0;
            selfUid = Selrevio.Const.Store.userData.uid;
            playerUid = userInfo.userId;
            SetPlayerAvatorInfo();
            SetBoardMarkInfo();

            // Without a seat, panelBg1 and panelBg3 are shown and panelBg2 is hidden; with a seat,
            // only panelBg2 is shown.
            showBG1 = playerSeatInfo == null;
            panelBg1.SetActive(showBG1);
            panelBg2.SetActive(!showBG1);
            panelBg3.SetActive(showBG1);

            if (playerSeatInfo != null)
            {
                SetPlayerInfo();
            }
            else
            {
                SetPlayerInfoWithoutSeatInfo();
            }
            // With a request string, permission buttons and the gift list wait for RefreshViewInfo
            // to deliver fresh data. Otherwise they are built now from the data passed to Open.
            if (!string.IsNullOrEmpty(personalInfo.requestStr))
            {
                RoomMod.Inst.RefreshPlayerViewInfo(playerUid, personalInfo.requestStr);
            }
            else
            {
                RefreshPlayerAuthsBtn();
            }
            // Parsing must come before SetPersonalizedCard, which reads appearanceDict.
            ParsePersonalizedCard();
            SetPersonalizedCard();
            SetTeamAudioInfo();
            // Rebuilds layout after the content and active states above have changed. SetVipLevel
            // runs last and overrides the uid visibility that SetUserInfo set.
            RefreshViewLayout();
            SetVipLevel();
        }

        void RefreshViewInfo(object obj)
        {
            // The payload must be a PlayerDataResponse; the `as` cast yields null otherwise, and
            // the next line then throws. The personalized card is not reparsed here.
            playerInfo = obj as PlayerDataResponse;
            userInfo = playerInfo.userInfo;
            teamInfo = playerInfo.teamInfo;
            SetUserInfo();
            // The gift list is refreshed only in the seated layout, because the seatless layout
            // hides panelGiftList.
            if (!showBG1)
                RefreshEmojiGiftList();
            RefreshPlayerAuthsBtn();
            SetTeamAudioInfo();
        }

        void RefreshPlayerAuthsBtn()
        {
            // The seatless layout, the viewer's own card, or a missing auth list hides the whole
            // bottom button group.
            if (showBG1 || playerUid == selfUid || userInfo.playerAuths == null)
            {
                bottomBtns.SetActive(false);
                return;
            }

            // Buttons are only switched on here, except ToWatch, KickOut and HeMute, which are set
            // either way. A button whose auth is not listed keeps the active state it already had.
            var isAudience = GetPlayerIsAudience();
            bottomBtns.SetActive(true);
            foreach (var item in userInfo.playerAuths)
            {
                // Each entry goes through Convert.ToInt32, so a numeric value or numeric string
                // maps to PlayerAuths; values matching no case are ignored.
                var auth = (PlayerAuths)Convert.ToInt32(item);
                switch (auth)
                {
                    case PlayerAuths.Rate:
                        captainScoreBtn.SetActive(true);
                        break;
                    case PlayerAuths.ToWatch:
                        // The stand-up button is available in any state except GAME.
                        shangshuBtn.SetActive(kCurState != EWKStates.GAME);
                        break;
                    case PlayerAuths.KickOut:
                        // Outside GAME, kick is always shown. In GAME it is shown only when the
                        // target is in the audience list, so a seated player mid-game cannot be
                        // kicked from here.
                        tirenBtn.SetActive(kCurState == EWKStates.GAME ? isAudience : true);
                        break;
                    case PlayerAuths.Forbidden:
                        btnBan.SetActive(true);
                        break;
                    case PlayerAuths.Deduct:
                        btnDeduct.SetActive(true);
                        break;
                    case PlayerAuths.ForbiddenMatch:
                        btnBanMatch.SetActive(true);
                        break;
                    case PlayerAuths.RemoveRoomManager:
                        _removeRoomManagerBtn.SetActive(true);
                        break;
                    case PlayerAuths.InviteRoomMember:
                        _inviteMemberBtn.SetActive(true);
                        break;
                    case PlayerAuths.RemoveRoomMember:
                        _removeMemberBtn.SetActive(true);
                        break;
                    case PlayerAuths.InviteRoomManager:
                        _inviteRoomManagerBtn.SetActive(true);
                        break;
                    case PlayerAuths.HeMute:
                        // Mute is the reverse of kick: shown only during GAME and only for a
                        // target who is not in the audience.
                        muteBtn.SetActive(kCurState == EWKStates.GAME && !isAudience);
                        break;
                }
            }
        }

        void RefreshViewLayout()
        {
            // Forces both panels to recompute their size at once, so buttons and texts toggled
            // this frame are laid out in their final state.
            CommonUIUtils.ForceRebuildLayoutImmediate(panelInfo.transform);
            CommonUIUtils.ForceRebuildLayoutImmediate(panelCenter.transform);
        }

        void SetPlayerInfo()
        {
            // Match-limited cards hide the top-right buttons entirely.
            topBtns_R.SetActive(!RoomMod.Inst.IsMatchLimitCard());
            panelGiftList.SetActive(true);
            // Gift and avatar buttons appear only on another player's card; the avatar button also
            // needs the ROOM state.
            bool isShowEmojiPanel = playerUid != selfUid;
            btnSendGift.SetActive(isShowEmojiPanel);
            sendAvatarBtn.SetActive(isShowEmojiPanel && GameState.CurrentState.State == EWKStates.ROOM);
            var isAudience = RoomMod.Inst.MySelfSeatInfo.isAudience;
            var isPlayerAudience = GetPlayerIsAudience();
            // Report needs all four conditions: the viewer is not audience, the target is someone
            // else, the state is GAME, and the target is not audience. MySelfSeatInfo must be
            // non-null here.
            btnJuBao.SetActive(!isAudience && isShowEmojiPanel && kCurState == EWKStates.GAME && !isPlayerAudience);
            SetUserInfo();
            if (string.IsNullOrEmpty(personalInfo.requestStr))
                RefreshEmojiGiftList();
        }

        /// <summary>
        /// Linear scan of the room's audience list by uid; a null list counts as not audience.
        /// </summary>
        bool GetPlayerIsAudience()
        {
            var list = RoomMod.Inst.audienceList;
            if (list == null)
            {
                return false;
            }
            foreach (var t in list)
            {
                if (t.uid == playerUid)
                {
                    return true;
                }
            }
            return false;
        }

        void SetUserInfo()
        {
            // Also runs on the seatless path, where it overwrites the name and uid set there with
            // values from userInfo.
            head.LoadGif(userInfo.headImg);
            name.text = userInfo.userNick;
            uid.text = playerUid.ToString();
            frame.PlaySvga(userInfo.userFrame);
            // A sex value of 1 picks the male icon; any other value, including 0, picks the female
            // icon.
            sex.SetSprite(userInfo.sex == 1 ? "male" : "female");
            HttpLoad.inst.LoadGifForAvatar(userInfo.vipIcon, imgVip);

            var color1 = "#BCAE94";
            var color2 = "#75612B";
            // Teacher accounts get a different color pair for the MVP label and count only.
            if (userInfo.isTeacher == 1)
            {
                color1 = "#FFBCB6";
                color2 = "#F23B61";
            }
            textMvp.text = "<color=" + color1 + ">MVP</color> <color=" + color2 + ">" + userInfo.seasonMvpCount.ToString() + "</color>";
            textChangci.text = "<color=#BCAE94>场次</color> <color=#75612B>" + userInfo.seasonCount.ToString() + "</color>";
            // A non-negative level is looked up as config row level + 1. For example,
            // seasonRankLevel 0 reads row 1, and a row whose rating_level is 6 gets the #ED791C
            // color instead of #ED571C. A negative level falls back to the server-supplied
            // ratingName. The config lookup must return a row.
            if (userInfo.seasonRankLevel >= 0)
            {
                var model = ConfTableRankStar.Get(userInfo.seasonRankLevel + 1);
                var colorHex = model.rating_level == 6 ? "#ED791C" : "#ED571C";
                textDuanwei.text = ZString.Format("<color={0}>{1}</color>", colorHex, SaiJiMod.Inst.GetSeasonLevelName(model.rating));
            }
            else
            {
                textDuanwei.text = userInfo.ratingName;
            }

            textLikeNum.text = "<color=#BCAE94>获赞</color> <color=#75612B>" + userInfo.beLikedCount.ToString() + "</color>";
            // The three stat texts just changed width, so the row is rebuilt before anything else
            // reads its size.
            LayoutRebuilder.ForceRebuildLayoutImmediate(midGroupRect);
            guanzhuBtn.SetActive(userInfo.userId != selfUid);
            textGuanzhu.text = userInfo.hasFollowed == 1 ? "已关注" : "关注";

            // In match-limit mode, the uid, vip icon and stats row are hidden and the fixed match
            // notice text is shown instead.
            uid.gameObject.SetActive(!RoomMod.Inst.IsMatchLimitCard());
            imgVip.gameObject.SetActive(!RoomMod.Inst.IsMatchLimitCard());
            midGroup.SetActive(!RoomMod.Inst.IsMatchLimitCard());
            matchText.gameObject.SetActive(RoomMod.Inst.IsMatchLimitCard());
            matchText.SetText("请公平公正参与比赛，遵守比赛规则");
        }

        void ParsePersonalizedCard()
        {
            try
            {
                // The old dictionary is emptied first. If source is missing or blank, or parsing
                // throws, no new data is added, and GetShowPersonalCard then returns false.
                appearanceDict?.Clear();
                if (playerInfo.appearance != null && playerInfo.appearance.source != null)
                {
                    var str = playerInfo.appearance.source.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The source text is parsed as a flat JSON object of string keys to string
                        // values. Input that does not fit that shape lands in the catch below.
                        appearanceDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e.ToString() ?? "");
            }
        }

        /// <summary>
        /// The background goes to bgImage1 in the seatless layout and to bgImage2 otherwise,
        /// matching which panel OnShow made visible.
        /// </summary>
        void SetBgImage(string bgPic)
        {
            if (showBG1)
            {
                HttpLoad.inst.LoadImage(bgPic, bgImage1);
            }
            else
            {
                HttpLoad.inst.LoadImage(bgPic, bgImage2);
            }
        }

        /// <summary>
        /// Card styling needs both conditions: not a match-limited card, and at least one parsed
        /// entry.
        /// </summary>
        bool GetShowPersonalCard()
        {
            if (RoomMod.Inst.IsMatchLimitCard())
            {
                return false;
            }
            if (appearanceDict == null || appearanceDict.Count == 0)
            {
                return false;
            }
            return true;
        }

        void SetPersonalizedCard()
        {
            if (!GetShowPersonalCard())
            {
                // Without card data, only the rating background is loaded, and every text and
                // button keeps its prefab look.
                SetLWImageBg();
                return;
            }
            //背景
            if (appearanceDict.TryGetValue("bg_pic", out string bgPic))
            {
                if (!string.IsNullOrWhiteSpace(bgPic))
                {
                    SetBgImage(bgPic);
                }
            }
            if (appearanceDict.TryGetValue("bottom_bg_pic", out string bottomPic))
            {
                if (!string.IsNullOrWhiteSpace(bottomPic))
                {
                    HttpLoad.inst.LoadImage(bottomPic, panelInfo.GetComponent<UIImage>());
                    // With a custom bottom image, the Image components of both mark panels are
                    // disabled.
                    contentMark.GetComponent<UIImage>().enabled = false;
                    contentMark_Blood.GetComponent<UIImage>().enabled = false;
                }
            }
            //文字
            if (appearanceDict.TryGetValue("attention_button_color", out string attentionColor))
            {
                if (!string.IsNullOrWhiteSpace(attentionColor))
                {
                    textGuanzhu.color = Utils.HexToColor(attentionColor);
                }
            }
            if (appearanceDict.TryGetValue("report_button_color", out string reportColor))
            {
                if (!string.IsNullOrWhiteSpace(reportColor))
                {
                    textJuBao.color = Utils.HexToColor(reportColor);
                }
            }
            if (appearanceDict.TryGetValue("gift_button_color", out string giftColor))
            {
                if (!string.IsNullOrWhiteSpace(giftColor))
                {
                    textSendGift.color = Utils.HexToColor(giftColor);
                }
            }
            // Reads the same gift_button_color key as the gift button, so the avatar and gift
            // labels always share one color.
            if (appearanceDict.TryGetValue("gift_button_color", out string sendAvatarColor))
            {
                if (!string.IsNullOrWhiteSpace(sendAvatarColor))
                {
                    textSendAvatar.color = Utils.HexToColor(sendAvatarColor);
                }
            }
            if (appearanceDict.TryGetValue("user_name_color", out string nameColor))
            {
                if (!string.IsNullOrWhiteSpace(nameColor))
                {
                    name.color = Utils.HexToColor(nameColor);
                }
            }
            if (appearanceDict.TryGetValue("user_id_color", out string uidColor))
            {
                if (!string.IsNullOrWhiteSpace(uidColor))
                {
                    uid.color = Utils.HexToColor(uidColor);
                }
            }
            // The MVP color is applied only when isTeacher is non-zero and the card is the
            // viewer's own.
            if (userInfo.isTeacher != 0 && playerUid == selfUid)
            {
                if (appearanceDict.TryGetValue("mvp_word_color", out string mvpColor))
                {
                    if (!string.IsNullOrWhiteSpace(mvpColor))
                    {
                        var color = Utils.HexToColor(mvpColor);
                        mvpGameObject.GetComponent<UIText>().color = color;
                        textMvp.color = color;
                    }
                }
            }
            // One image URL is loaded into each of the thirteen listed button backgrounds.
            if (appearanceDict.TryGetValue("operate_bg_pic", out string operateBg))
            {
                if (!string.IsNullOrWhiteSpace(operateBg))
                {
                    HttpLoad.inst.LoadImage(operateBg, captainScoreBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, shangshuBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, tirenBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, _inviteMemberBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, _removeMemberBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, _inviteRoomManagerBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, _removeRoomManagerBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, btnBan.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, btnDeduct.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, btnJuBao.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, btnSendGift.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, guanzhuBtn.gameObject.GetComponent<UIImage>());
                    HttpLoad.inst.LoadImage(operateBg, sendAvatarBtn.gameObject.GetComponent<UIImage>());
                }
            }
            // Colors only the eight management labels. The report, gift and follow labels use
            // their own keys above.
            if (appearanceDict.TryGetValue("operate_word_color", out string operateColor))
            {
                if (!string.IsNullOrWhiteSpace(operateColor))
                {
                    var color = Utils.HexToColor(operateColor);
                    textShangShu.color = color;
                    textTiRen.color = color;
                    textInviteMember.color = color;
                    textRoomMgr.color = color;
                    textRemoveMember.color = color;
                    textRemoveRoomMgr.color = color;
                    textBanUser.color = color;
                    textDeductUser.color = color;
                }
            }
        }

        /// <summary>
        /// Default background taken from the player's rating data.
        /// </summary>
        void SetLWImageBg()
        {
            SetBgImage(playerInfo.ratingBgImg);
        }

        void SetTeamAudioInfo()
        {
            // Hidden for match-limited cards, the seatless layout, missing team data, or the GAME
            // state.
            if (RoomMod.Inst.IsMatchLimitCard() || showBG1 || teamInfo == null || GameState.CurrentState.State == EWKStates.GAME)
            {
                Utils.SafeActive(teamAudioParent, false);
                return;
            }
            var isAddTeamApplyOpen = WkRoomAudioTeamMod.Inst.IsTeamAudioOpen();
            var isTeacher = teamInfo != null && teamInfo.isTeacher != 0;
            var isMyself = teamInfo != null && teamInfo.userId == userInfo.userId;
            var isTeamed = teamInfo != null && !string.IsNullOrEmpty(teamInfo.audioTeamId);
            // Shown only when applications are open, the teamInfo marks a teacher, its userId
            // differs from userInfo.userId, and no audio team id is set.
            if (isAddTeamApplyOpen && isTeacher && !isMyself && !isTeamed) //开启
            {
                Utils.SafeActive(teamAudioParent, true);
                // While at least one second of invite cooldown remains, the confirm button
                // replaces the invite button and shows the remaining time with "s" appended.
                if (teamInfo != null && WkRoomAudioTeamMod.Inst.LeftTeamInviteTime >= 1f)
                {
                    teamBeConfirmButton.SetActive(true);
                    teamAudioButton.SetActive(false);
                    textBeConfirmText.SetText($"{WkRoomAudioTeamMod.Inst.LeftTeamInviteTime}s");
                }
                else
                {
                    teamBeConfirmButton.SetActive(false);
                    teamAudioButton.SetActive(true);
                }
            }
            else
            {
                Utils.SafeActive(teamAudioParent, false);
            }
        }

        /// <summary>
        /// Called on each countdown change. It repeats the button swap from SetTeamAudioInfo but
        /// does not recheck the visibility conditions, and it returns early when teamInfo is null.
        /// </summary>
        void OnInviteCutdownTimeChange(object obj)
        {
            if (teamInfo == null)
            {
                return;
            }
            if (WkRoomAudioTeamMod.Inst.LeftTeamInviteTime >= 1f)
            {
                teamBeConfirmButton.SetActive(true);
                teamAudioButton.SetActive(false);
                textBeConfirmText.SetText($"{WkRoomAudioTeamMod.Inst.LeftTeamInviteTime}s");
            }
            else
            {
                teamBeConfirmButton.SetActive(false);
                teamAudioButton.SetActive(true);
            }
        }

        void RefreshPlayerGuanzhu(object b)
        {
            if (b == null)
            {
                return;
            }
            // A value of 1 means followed. Writing it back into userInfo makes the next follow
            // click take the opposite branch.
            var value = Convert.ToInt32(b);
            userInfo.hasFollowed = value;
            textGuanzhu.text = value == 1 ? "已关注" : "关注";
        }

        void SetPlayerInfoWithoutSeatInfo()
        {
            // The seated widgets are disabled first, then SetUserInfo overwrites this name and uid
            // with values from userInfo.
            name.text = personalInfo.NickName;
            uid.text = playerUid.ToString();

            bottomBtns.SetActive(false);
            topBtns_R.SetActive(false);
            panelGiftList.SetActive(false);

            SetUserInfo();
        }

        void SetPlayerAvatorInfo()
        {
            // The avatar image stays hidden until the render callback in OnAvatarDataLoad turns it
            // back on. The loaded data arrives through the AvatarDataLoad event, not as a return
            // value.
            uirawImage.gameObject.SetActive(false);
            AvatarNetMod.Inst.GetAvatarData(playerUid, false, AvatarDataLoadMode.OneByOne, 5);
        }

        void OnAvatarDataLoad(object obj)
        {
            // The avatar event is shared, so a load for any other uid, or an unset uid, is
            // ignored.
            if (playerUid <= 0)
            {
                return;
            }
            var data = obj as AvatarNetData;
            if (data != null)
            {
                if (data.Uid == playerUid)
                {
                    string jsonStr;
                    // When user info is match-limited, a default avatar for the player's sex is
                    // shown instead of the player's own.
                    if (RoomMod.Inst.IsMatchLimitUserInfo())
                    {
                        jsonStr = AvatarNetMod.Inst.GetDefaultJson(data.Sex);
                    }
                    else
                    {
                        AvatarNetMod.Inst.CheckAvatarResComplete(data, out jsonStr);
                    }
                    commonAvatarUI.SetData(playerUid, jsonStr, uirawImage, () =>
                    {
                        uirawImage.gameObject.SetActive(true);
                    });
                }
            }
        }

        void SetBoardMarkInfo()
        {
            // The mark panel is shown only when the caller asked for tags and the state is GAME.
            if (!personalInfo.showTag || kCurState != EWKStates.GAME)
            {
                panelMark.SetActive(false);
                return;
            }
            panelMark.SetActive(true);
            Blood_Mark.SetActive(RoomMod.Inst.GetGameTypeIsBct());
            // The status panel starts hidden; OnMarkToggleClick switches between the two panels.
            contentMark_Blood.gameObject.SetActive(false);

            // The mark ids and status ids come from the current board's config row, which must
            // exist.
            int boardId = TableBoardMod.Inst.CurTableBoard.BoardId;
            var table = ConfTableBoardBase.Get(boardId);
            int[] signIdMarkArr = table.roleMarkIDs;
            int[] signIdAttrArr = table.roleStatusIDs;

            // Old icons from a previous showing are removed before new clones are added.
            foreach (Transform tr in contentMark.transform)
            {
                UnityEngine.Object.Destroy(tr.gameObject);
            }
            Utils.ClearChild(contentMark_Blood.transform);

            for (int i = 0; i < signIdMarkArr.Length; i++)
            {
                // Each config id gets a clone of tagIconBtn, and the id stored in value identifies
                // the tag.
                UIButton signObj = UnityEngine.Object.Instantiate(tagIconBtn, contentMark.transform);
                signObj.gameObject.SetActive(true);
                var roleMarkData = ConfTableBoardRoleMark.Get(signIdMarkArr[i]);
                // If the config row is missing, the error is logged and the icon is still added
                // with the template's sprite.
                if (roleMarkData != null)
                {
                    signObj.GetComponent<UIImage>().SetSprite(roleMarkData.gameCardMarkImageName);
                }
                else
                {
                    Debugger.LogError($"===找策划改表，配置有问题，身份标记配置确实，角色ID是：【{signIdMarkArr[i]}】===");
                }
                signObj.value = signIdMarkArr[i];
            }

            // Same build as above, for status ids in the second panel.
            for (int i = 0; i < signIdAttrArr.Length; i++)
            {
                UIButton signObj = UnityEngine.Object.Instantiate(tagIconBtn, contentMark_Blood.transform);
                signObj.gameObject.SetActive(true);
                var roleMarkData = ConfTableBoardRoleMark.Get(signIdAttrArr[i]);
                if (roleMarkData != null)
                {
                    signObj.GetComponent<UIImage>().SetSprite(roleMarkData.gameCardMarkImageName);
                }
                else
                {
                    Debugger.LogError($"===找策划改表，配置有问题，身份标记配置确实，角色ID是：【{signIdAttrArr[i]}】===");
                }
                signObj.value = signIdAttrArr[i];
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelMark.GetComponent<RectTransform>());
        }

        void OnClick_CaptainScoreBtn(int conId, object b)
        {
            // Ignores clicks while the button is not active in the hierarchy. The last argument is
            // 4 on Android and 3 on other platforms.
            if (!captainScoreBtn.activeInHierarchy)
            {
                return;
            }
            RALBETOR.OpenWebView(LE_API_WolfKill.CaptainScore, "", Application.platform == RuntimePlatform.Android ? 4 : 3);
        }

        void OnClick_ShangShuBtn(int a, object b)
        {
            // Opens a confirmation dialog, and the stand-up request is sent only from its
            // callback.
            CommonUIUtils.ShowDialogCommon(10190032, 10180002, 10180001, CommitShangShu);
        }

        void CommitShangShu()
        {
            // Without a seat, there is no one to stand up, so the dialog simply closes.
            if (showBG1)
            {
                Close();
                return;
            }
            RoomMod.Inst.OnRequestStandUp(playerUid, EStandUpState.other);
            Close();
        }

        void OnClickTeamAudio(int a, object b)
        {
            if (teamInfo != null)
            {
                // Sends the invite with the room id as a string and starts a cooldown of
                // teamInfo.cd. The confirm button is shown at once, without waiting for the
                // countdown event.
                WkRoomAudioTeamMod.Inst.CSWWRoomAudioTeamInvite(userInfo.userId, RoomMod.Inst.RoomID.ToString());
                WkRoomAudioTeamMod.Inst.OpenCutdownTime(teamInfo.cd);

                teamBeConfirmButton.SetActive(true);
                teamAudioButton.SetActive(false);
                textBeConfirmText.SetText($"{WkRoomAudioTeamMod.Inst.LeftTeamInviteTime}s");
            }
        }

        /// <summary>
        /// The confirm button only closes the card; the invite was already sent.
        /// </summary>
        void OnClickTeamBeConfirmed(int a, object b)
        {
            Close();
        }

        void OnClick_juBaoBtn(int a, object b)
        {
            // Closes this card first, then opens the credit-score dialog with the same seat info.
            Close();
            DlgWKCreditScore.Ins.Open(null, null, playerSeatInfo);
        }

        void OnClick_TiRenBtn(int a, object b)
        {
            RoomMod.Inst.SendScKickInfo(playerUid);
            Close();
        }

        void OnClick_MuteBtn(int a, object b)
        {
            Close();
            DlgWKMutePlayer._ins.Open(null, null, playerSeatInfo);
        }

        void OnInviteMemberBtnClick(int a, object b)
        {
            // Member invites pass 4; the manager invite below passes 1 and needs seat info for the
            // user id.
            DeluxeRoomMod.Inst.InviteMember(playerUid, 4);
            Close();
        }

        void OnInviteRoomManagerBtnClick(int a, object b)
        {
            DeluxeRoomMod.Inst.InviteMember(playerSeatInfo.UserID, 1);
            Close();
        }

        void OnRemoveMemberBtnClick(int a, object b)
        {
            // The confirmation text includes the target's nickname, and removal runs only from the
            // callback.
            CommonUIUtils.ShowDialogCommon(ZString.Format("是否确认将{0}从成员中移出？", userInfo.userNick), 10180002, 10180001, CommitRemovePlayer);
        }

        void OnBanBtnClick(int a, object b)
        {
            CommonUIUtils.ShowDialogCommon(10191049, 10180002, 10180001, CommitBanPlayer);
        }

        void OnBanMatchBtnClick(int a, object b)
        {
            // Ban, match ban and deduct each show a confirmation first; their Commit methods send
            // the request and close.
            CommonUIUtils.ShowDialogCommon(10191103, 10180002, 10180001, CommitBanMatch);
        }

        void OnDeductBtnClick(int a, object b)
        {
            CommonUIUtils.ShowDialogCommon(10191050, 10180002, 10180001, CommitDeductPlayer);
        }

        void CommitBanMatch()
        {
            RoomMod.Inst.SendBanMatch(playerUid);
            Close();
        }

        void CommitBanPlayer()
        {
            RoomMod.Inst.SendBanPlayer(playerUid);
            Close();
        }

        void CommitDeductPlayer()
        {
            RoomMod.Inst.SendDeductPlayer(playerUid);
            Close();
        }

        void CommitRemovePlayer()
        {
            // Removes the player from the permanent members of the current room.
            var roomId = RoomMod.Inst.RoomID;
            DeluxeRoomMod.Inst.RemovePermanentMembers(playerUid, roomId);
            Close();
        }

        void OnRemoveRoomManagerBtnClick(int a, object b)
        {
            var roomId = RoomMod.Inst.RoomID;
            // Unlike member removal, manager removal is sent at once, without a confirmation.
            DeluxeRoomMod.Inst.RemoveRoomManager(playerUid, roomId);
            Close();
        }

        void OnClick_tagBtn(int a, object b)
        {
            // Requires seat info, since tags are stored per seat.
            int seatId = playerSeatInfo.SeatID;
            int tagId = Convert.ToInt32(b);
            TableBoard tableBoard = TableBoardMod.Inst.CurTableBoard;
            var table = ConfTableBoardBase.Get(tableBoard.BoardId);
            // Ids in the board's status list go to the status tag store; all others go to the mark
            // tag store.
            if (table.roleStatusIDs.Contains(tagId))
            {
                var curList = RoomMod.Inst.GetPlayerStatusMarkTag();
                bool current = false;
                if (curList != null)
                {
                    for (int i = 0; i < curList.Count; i++)
                    {
                        if (curList[i].seatId == seatId && curList[i].tagId == tagId)
                        {
                            current = true;
                            break;
                        }
                    }
                }
                // Saves the opposite of the current state, then raises the event with the new
                // state. For example, if seat 3 already has tag 12, this saves false and raises
                // (false, 3, 12).
                RoomMod.Inst.SavePlayerMarkStatusTag(seatId, tagId, !current);
                PlayerInfo.OnSltStatusTag.SafeInvoke(!current, seatId, tagId);
            }
            else
            {
                var curList = RoomMod.Inst.GetPlayerMarkTag();
                bool current = false;
                if (curList != null)
                {
                    for (int i = 0; i < curList.Count; i++)
                    {
                        if (curList[i].seatId == seatId && curList[i].tagId == tagId)
                        {
                            current = true;
                            break;
                        }
                    }
                }
                RoomMod.Inst.SavePlayerMarkTag(seatId, tagId, !current);
                PlayerInfo.OnSltTag.SafeInvoke(!current, seatId, tagId);
            }

            Close();
        }

        void OnClick_Bg_Black(int a, object b)
        {
            Close();
        }

        void OnClick_GuanzhuBtn(int a, object b)
        {
            // This only sends the request. The label changes when UI_RefreshPlayerInfo arrives at
            // RefreshPlayerGuanzhu.
            if (userInfo.hasFollowed == 1)
            {
                RoomMod.Inst.RemoveFollowPlayer(userInfo.userId);
            }
            else
            {
                RoomMod.Inst.AddFollowPlayer(userInfo.userId);
            }
        }

        void OnClickBtnSendGift(int a, object b)
        {
            // The gift dialog receives 0 and the seat info as an object array.
            DlgWKGift._ins.Open(null, null, new object[] { 0, playerSeatInfo });
            Close();
        }

        void OnClickBtnSendAvatar(int a, object b)
        {
            Close();
            // The avatar screen is opened through an event carrying the source, the target user id
            // and the room id.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AVATAR_ONOPEN", new object[]
            {
                AvatarOpenFrom.PlayerInfo,
                userInfo.userId,
                RoomMod.Inst.RoomID
            });
            DaDianSystem.DaDian(new ClickIdEvent<int>((int)eClickId.Avatar_PlayerInfoBtnClick), "selrevio_show", "selrevio_show", "");
        }

        void OnVipUidClick(int a, object b)
        {
            // A payload of 0 switches to the vip badge, and any other value shows the plain uid.
            // Clicks do nothing without a liangCode.
            int value = Convert.ToInt32(b);
            if (userInfo.liangCode <= 0)
            {
                return;
            }
            isShowVip = value == 0;
            SetVipLevel();
        }

        void SetVipLevel()
        {
            // The badge needs no match limit, the toggle on, and a positive code. The plain uid
            // needs no match limit and the toggle off.
            vipUid.SetActive(!RoomMod.Inst.IsMatchLimitCard() && isShowVip && userInfo.liangCode > 0);
            uid.gameObject.SetActive(!RoomMod.Inst.IsMatchLimitCard() && !isShowVip);
            if (userInfo.liangCode <= 0)
            {
                return;
            }
            // liangType 2 with a picture loads an animated badge. Type 1 uses the set-1 sprites,
            // and any other type, including 2 without a picture, uses the set-0 sprites.
            if (userInfo.liangType == 2 && !string.IsNullOrEmpty(userInfo.liangPic))
            {
                vipUidBig.gameObject.SetActive(true);
                vipBg.gameObject.SetActive(false);
                vipTitle.gameObject.SetActive(false);
                vipuid_text.gameObject.SetActive(false);
                HttpLoad.inst.LoadGif(userInfo.liangPic, vipUidBig);
            }
            else if (userInfo.liangType == 1)
            {
                vipUidBig.gameObject.SetActive(false);
                vipBg.gameObject.SetActive(true);
                vipTitle.gameObject.SetActive(true);
                vipuid_text.gameObject.SetActive(true);
                vipTitle.SetSprite("playerInfo_1");
                vipBg.SetSprite("playerInfo_bg1");
                vipuid_text.SetText(userInfo.liangCode.ToString());
            }
            else
            {
                vipUidBig.gameObject.SetActive(false);
                vipBg.gameObject.SetActive(true);
                vipTitle.gameObject.SetActive(true);
                vipuid_text.gameObject.SetActive(true);
                vipTitle.SetSprite("playerInfo_0");
                vipBg.SetSprite("playerInfo_bg0");
                vipuid_text.SetText(userInfo.liangCode.ToString());
            }
        }

        void OnMarkToggleClick(int a, object b)
        {
            // Index 0 shows the mark panel and 1 shows the status panel; any other value hides
            // both. The visible panel is rebuilt, then its parent.
            var index = Convert.ToInt32(b);
            contentMark.SetActive(index == 0);
            contentMark_Blood.SetActive(index == 1);
            if (index == 0)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(contentMark.GetComponent<RectTransform>());
            }
            else
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(contentMark_Blood.GetComponent<RectTransform>());
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelMark.GetComponent<RectTransform>());
        }

        void OnGiftClick(int a, object b)
        {
            // Checked in order: a match limit on gifts, then gifting to oneself, then an id below
            // 1 (silently ignored).
            if (RoomMod.Inst.IsMatchLimitGift())
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10191007));
                return;
            }

            if (playerUid == selfUid)
            {
                CommonUIUtils.ShowToast("不能给自己送礼哦");
                return;
            }
            int giftId = Convert.ToInt32(b);
            if (giftId < 1)
            {
                return;
            }
            ComfirmSendEmoji(giftId);
        }

        void ComfirmSendEmoji(int emojiId)
        {
            // Only ids already registered by a drawn row are sent; anything else is logged.
            if (giftItemDic.TryGetValue(emojiId, out var g))
            {
                selectEmojiId = emojiId;
                GiveEmoji();
                return;
            }
            Debugger.LogError($"check giftItemDic, emojiId is {emojiId}");
        }

        void GiveEmoji()
        {
            // Sends a count of 1 to the target uid as a string.
            RoomMod.Inst.RequestSendEmoji(selectEmojiId, 1, playerUid.ToString());
            Close();
        }

        void RefreshEmojiGiftList()
        {
            List<PlayerEmojiResponse> list = playerInfo.emojis;
            // Props are appended after emojis, so the list shows all emojis first, then props.
            if (playerInfo.props != null)
            {
                list.AddRange(playerInfo.props);
            }
            giftItemList = list;
            giftItemDic.Clear();
            // An empty list sets the wrap content to zero rows and leaves the panel's active state
            // unchanged.
            if (giftItemList.Count == 0)
            {
                giftList.SetDataNum(0, 0);
                return;
            }
            panelGiftList.SetActive(true);
            // The first entry's id becomes the selected one passed to the wrap content.
            selectEmojiId = Convert.ToInt32(giftItemList[0].emojiId);
            giftList.SetDataNum(giftItemList.Count, selectEmojiId, resourceLoad: true);
        }

        public void OnItemUpdate(int a, object b)
        {
            object[] objs = b as object[];
            // The payload array holds the row index, the row transform, and a third value that is
            // read but not used.
            int index = (int)objs[0];
            Transform tr = (Transform)objs[1];
            _ = (int)objs[2];

            // The row is hidden first and shown again only when the index has data.
            tr.gameObject.SetActive(false);
            Transform item = tr.transform;
            // One GiftItem is created per row transform and cached in m_Cmp["bagTrs"], so recycled
            // rows reuse theirs instead of being rebuilt.
            if (!m_Cmp.ContainsKey("bagTrs"))
            {
                m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
            }
            var bagTrs = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], item);
            if (bagTrs == null)
            {
                bagTrs = GiftItem.Make(item);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], bagTrs);
            }

            PlayerEmojiResponse jsonObj = null;
            var list = giftItemList;
            if (list != null)
            {
                if (index < list.Count)
                {
                    jsonObj = list[index];
                    // A null entry leaves the row unfilled but still shows it. A filled row
                    // registers its id so a click on it can be sent.
                    if (jsonObj != null)
                    {
                        GiftItem.SetItem(bagTrs, jsonObj, appearanceDict);
                        giftItemDic[jsonObj.emojiId] = jsonObj;
                    }

                    tr.gameObject.SetActive(true);
                }
            }
        }
    }
}
