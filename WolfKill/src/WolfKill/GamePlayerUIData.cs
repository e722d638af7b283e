/*
 * Drives one seat's avatar widget across the ready screen, the in-game table and the settlement
 * screen, switching between player, empty, null and locked layouts and showing death, vote, buff,
 * mark, frame and speaking overlays. While the object is enabled it listens to table-board and
 * voice-channel events and uses the current seat id and uid to decide whether each speech event is
 * for this seat. SetData_Ready or SetData_GameIng chooses the left or right ready background and
 * "me" marker from the head type, so later calls that use readyBg or Icon_me (SetOwner, SetIsSelf)
 * must come after one of them. The death, offline and mute overlays share one spot: CheckUniqueGo
 * keeps the first active one in its original place and moves the rest out of view.
 * SetGrainAnimation records whether a complete mic animation has loaded, and CheckAndActiveMic
 * reads those flags to choose which speaking visuals to show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Selrevio;
using GameCode.Scripts.Manager;
using DG.Tweening;
using Spine.Unity;
using Spine;
using System;
using Newtonsoft.Json;
using Sirenix.Utilities;
using Events = WolfKill.Events;

namespace WolfKill
{
    /// <summary>
    /// Each instance is one seat; all state below is per seat, and the event handlers compare their
    /// seat id or uid arguments against thisSeatId and thisUid.
    /// </summary>
    public class GamePlayerUIData : MonoBehaviour
    {
        public UIButton mask;//点击头像区域
        public UIImage Icon;//人物头像
        public GameObject iconLoading;//头像加载进度
        public GameObject Mask_Death;//遮罩头像（死亡后头像）
        public GameObject Mask_NoVote;//存放在警长归票信息
        public UIImage Icon_Death;//死亡时的头像
        public UIButton PlayerButton;//点击按钮
        public UIImage identity;//可推断的人物身份
        public UIImage bg_frame;//人物边框
        public UIImage skill_tips;//技能描述内容
        public UIImage skill_tips_bg;//技能描述框
        public GameObject ticketItem;//票
        public Transform ticketRoot;
        public GameObject ticket;
        public UIImage SeatIndex_Image;//玩家顺序
        public WkAgoraSoundItem soundItem;//语音动画
        public UIImage BuffIcon;//buff标记--例如：守卫保护被守卫者
        public GameObject LockItem;//人物锁定
        public UIImage imgLock;//人物锁定图片
        public GameObject bg_huan;//底座
        public GameObject headbg;//遮罩底座
        public GameObject recordTicketItem;//记录回放对局中投票
        public Transform recordTicketRoot;
        public Transform recordTextRoot;
        public GameObject recordSpeakSort;//记录回放警长竞选顺序:1.0

        public GameObject PolicePk;//pk对手
        public GameObject PoliceIcon;//警徽的显示
        public GameObject JoinChoosePolice;//玩家上警之前的状态变化

        public GameObject SpeakingImg;//等待发言

        public UIImage imgSpeaking;
        
        /// <summary>
        /// Set from game data, from SetSeatID or SetSeatIDAndUID, and on the luxury ready screen;
        /// empty and locked seats store -1, so no speech event matches them and PlayRoleInviteStart
        /// returns early.
        /// </summary>
        public int thisSeatId = 0;//用来判断是否是说话人
        /// <summary>
        /// Only InitSoundItem sets this; OnIntoWolfChannel and the settlement like item use it, so
        /// it stays 0 until InitSoundItem runs.
        /// </summary>
        private int thisUid = 0;

        /// <summary>
        /// Hide timer for the current speech. OnSpeakNotice and OnItemLastWord replace it,
        /// OnIntoWolfChannel and OnOtherSpeechEnd cancel it, and OnDestroy removes it.
        /// </summary>
        private GmTimer _timer;

        public UIImage markTag;
        public UIImage markStatusTag;
        public UIImage guardsMarkTag;
        public UIImage Icon_me_left;//头像标记自己的我
        public UIImage Icon_me_right;//头像标记自己的我
        UIImage Icon_me;//头像标记自己的我
        public GamePlayerUIData_ReadyBg readyBg_Left;
        public GamePlayerUIData_ReadyBg readyBg_Right;
        GamePlayerUIData_ReadyBg readyBg;
        public UIButton SitDownBtn;//准备界面的玩家自己

        /// <summary>
        /// 头像框
        /// </summary>
        public SvgaComponent Frame;
        /// <summary>
        /// 胜利标志
        /// </summary>
        public UIImage winTips;
        public GamePlayerUIData_settlementBgItem settlementBg_Left;
        public GamePlayerUIData_settlementBgItem settlementBg_Right;
        GamePlayerUIData_settlementBgItem settlementBg;
        public GameObject mvpGameObject;
        public Transform effectLayer;
        /// <summary>
        /// 仅房主显示的头像框
        /// </summary>
        public GameObject RoomCreatorExclusiveHeadFrame;
        /// <summary>
        /// 宝箱动画按照Owner配置进行相关切换（order为3时）
        /// </summary>
        [SerializeField]
        private GameObject GrainObjectParent;

        /// <summary>
        /// GetComponent runs on every access, so each read looks up the component on
        /// GrainAnimationObject again.
        /// </summary>
        private ILDownloadSpine ilDownloadSpine => GrainAnimationObject.GetComponent<ILDownloadSpine>();

        [SerializeField]
        private GameObject GrainAnimationObject;

        [HideInInspector]
        private bool IsMicAniWhole;        //完整的麦序列帧动画
        [HideInInspector]
        private bool IsOwnerMicAni;        //根据房间类型确认动画播放
        [SerializeField]
        private GameObject GrainVoiceObject;        //头像框放置的层 层级上在头像之上

        /// <summary>
        /// 离线遮罩
        /// </summary>
        public GameObject OnlineObject;
        public GameObject rootTrans;

        [SerializeField]
        public GameObject skillRangeSpineGo;
        /// <summary>
        /// Separate from _timer, so the guard range alert and the speech indicator can hide at
        /// their own times.
        /// </summary>
        private GmTimer _skillRangeAlertHideTimer;
        [SerializeField]
        private GameObject MuteGo;        //语音禁言标
        [SerializeField]
        private GameObject imgCJObj;        //使用成就装饰物展示
        [SerializeField]
        private UIText txtCJShow;        //佩戴成就展示的文字
        [SerializeField] private GamePlayerLoopSpineController roleInviteSpineController;

        /// <summary>
        /// Reads the material of GrainVoiceObject's image. CheckAndActiveMic sets its intensity and
        /// SetThemeImage sets its colour.
        /// </summary>
        private Material GrainVoiceMat => GrainVoiceObject.GetComponent<UIImage>().material;
        /// <summary>
        /// Subscriptions here are removed in OnDisable, so a pooled or hidden seat gets no speech
        /// events.
        /// </summary>
        void OnEnable()
        {
            Events.TableBoard.OnSpeakNotice += OnSpeakNotice;
            Events.TableBoard.OnLastWordNotice += OnItemLastWord;
            Events.TableBoard.OnOtherSpeechEnd += OnOtherSpeechEnd;
            Events.WkAgora.OnIntoWolfChannel += OnIntoWolfChannel;
            if (BuffIcon != null)
            {
                BuffIcon.enabled = false;
            }
            // Theme sprites and the voice colour are applied again on every enable, so a seat
            // reused in another room takes that room's theme.
            SetThemeImage();
            // The priority list is built on the first enable, and each entry stores the local
            // position its object has at that moment.
            if (_uniqueGoInfoList != null && _uniqueGoInfoList.Count == 0)
            {
                InitUniqueGoInfo();
            }
        }
        /// <summary>
        /// Unsubscribes the same four handlers added in OnEnable; the two lists must be kept in
        /// step, or a disabled seat would still react to events.
        /// </summary>
        void OnDisable()
        {
            Events.TableBoard.OnSpeakNotice -= OnSpeakNotice;
            Events.TableBoard.OnLastWordNotice -= OnItemLastWord;
            Events.TableBoard.OnOtherSpeechEnd -= OnOtherSpeechEnd;
            Events.WkAgora.OnIntoWolfChannel -= OnIntoWolfChannel;
        }

        /// <summary>
        /// Timers are owned by TimerManager and not by this object, so they are removed here to
        /// stop their callbacks from touching destroyed objects. Setting the list to null makes
        /// CheckUniqueGo and OnEnable skip it afterwards.
        /// </summary>
        void OnDestroy()
        {
            TimerManager.Instance.RemoveTimer (_timer);
            _timer = null;
            if (_skillRangeAlertHideTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_skillRangeAlertHideTimer);
                _skillRangeAlertHideTimer = null;
            }
            if (_uniqueGoInfoList != null)
            {
                _uniqueGoInfoList.Clear();
                _uniqueGoInfoList = null;
            }
        }

        /// <summary>
        /// 我这个界面有些东西因为队伍魔改等原因需要统一控制位置显示和隐藏，所以重新实现了收集GO和管理的逻辑
        /// </summary>
        private List<UniqueGoInfo> _uniqueGoInfoList = new List<UniqueGoInfo>();
        /// <summary>
        /// 相关Go信息结构
        /// </summary>
        class UniqueGoInfo
        {
            /// <summary>
            /// Saves the object's local position when the entry is built, which is the first
            /// OnEnable. HidePos keeps x and z and moves y to 10000, far outside the avatar. For a
            /// null object both positions stay zero, and CheckUniqueGo skips the entry.
            /// </summary>
            public UniqueGoInfo(GameObject go)
            {
                Go = go;
                if (go != null)
                {
                    Vector3 pos = go.transform.rectTransform().localPosition;
                    OriPos = new Vector3(pos.x, pos.y, pos.z);
                    HidePos = new Vector3(pos.x, 10000, pos.z);
                }
            }
            public GameObject Go;
            public Vector3 OriPos;//原始坐标
            public Vector3 HidePos;//被别人挤占时要走到的坐标
        }
        /// <summary>
        /// 初始化unique Go对象
        /// </summary>
        private void InitUniqueGoInfo()
        {
            // List order is priority: death mask, then offline mask, then mute mark. Changing the
            // order changes which overlay wins the shared spot.
            _uniqueGoInfoList.Clear();
            //看到别人时头像上需要超级手动调整的Go列表在初始化处按位置加进去，激活的业务按飘动效果进行handle
            _uniqueGoInfoList.Add(new UniqueGoInfo(Mask_Death));
            _uniqueGoInfoList.Add(new UniqueGoInfo(OnlineObject));
            _uniqueGoInfoList.Add(new UniqueGoInfo(MuteGo));
        }
        /// <summary>
        /// 检测显示隐藏影响管理的go的位置
        /// </summary>
        private void CheckUniqueGo()
        {
            if (_uniqueGoInfoList == null)
            {
                return;
            }
            bool holdFront = false;//是否有优先级高的go占位，如果有，后置go置后
            for (int i = 0; i < _uniqueGoInfoList.Count; i++)
            {
                UniqueGoInfo goInfo = _uniqueGoInfoList[i];
                if (goInfo.Go != null)
                {
                    if (holdFront)
                    {//被占位，手动置后
                        goInfo.Go.transform.rectTransform().localPosition = goInfo.HidePos;
                    }
                    else
                    {//未被占位，按原始位置显示
                        goInfo.Go.transform.rectTransform().localPosition = goInfo.OriPos;
                    }
                    // The active check comes after the entry's own placement, so the first active
                    // object itself stays visible and only the ones after it are pushed away.
                    if (goInfo.Go.activeSelf)
                    {
                        holdFront = true;
                    }
                }
            }
        }

        /// <summary>
        /// In-game layout for one seat. A null SeatInfo changes nothing. The left or right variants
        /// are chosen before the switch so later calls use the correct side. Any status other than
        /// the three handled here changes only that choice.
        /// </summary>
        public void SetData_GameIng(SeatInfo _headInfo)
        {
            if(_headInfo == null)
            {
                return;
            }
            readyBg = _headInfo.headType == EHeadType.Left ? readyBg_Left : readyBg_Right;
            Icon_me = _headInfo.headType == EHeadType.Left ? Icon_me_left : Icon_me_right;
            Debugger.Log("enter into SetData_GameIng:" + _headInfo.RoomOwner.ToString());
            switch (_headInfo.seatStatus)
            {
                // An occupied seat gets its avatar base, frame, grain animation, online and mute
                // state, and the overlay positions are then settled once both online and mute are
                // set.
                case ESeatStatus.HasPlayer:
                    thisSeatId = _headInfo.seatId;
                    SeatIndex_Image.gameObject.SetActive(true);
                    identity.gameObject.SetActive(false);
                    Icon.gameObject.SetActive(true);
                    LockItem.SetActive(false);
                    mask.gameObject.SetActive(true);
                    bg_huan.SetActive(true);
                    headbg.SetActive(true);
                    Debugger.Log("SetData_GameIng:" + _headInfo.HeadFrame);
                    SetRoomCreatorExclusiveHeadFrame(_headInfo.HeadFrame, _headInfo.UserID);
                    SetHeadFrame(_headInfo.HeadFrame);
                    SetGrainAnimation(_headInfo.GrainUrl);
                    OnlineObject.SetActive(!_headInfo.Online);
                    MuteGo.SetActive(_headInfo.IsMuted);
                    CheckUniqueGo();
                    break;
                // Empty and locked seats get the same layout: the lock art shows, and every
                // player-specific layer, including the "me" marker and speaking visuals, is
                // hidden.
                case ESeatStatus.NoPlayer:
                    thisSeatId = -1;
                    SeatIndex_Image.gameObject.SetActive(false);
                    identity.gameObject.SetActive(false);
                    LockItem.SetActive(true);
                    mask.gameObject.SetActive(false);
                    bg_huan.SetActive(false);
                    headbg.SetActive(false);
                    Icon_me.gameObject.SetActive(false);
                    RoomCreatorExclusiveHeadFrame.SetActive(false);
                    GrainObjectParent.SetActive(false);
                    OnlineObject.SetActive(false);
                    GrainVoiceObject.SetActive(false);
                    MuteGo.SetActive(false);
                    break;
                case ESeatStatus.Lock:
                    thisSeatId = -1;
                    SeatIndex_Image.gameObject.SetActive(false);
                    identity.gameObject.SetActive(false);
                    LockItem.SetActive(true);
                    mask.gameObject.SetActive(false);
                    bg_huan.SetActive(false);
                    headbg.SetActive(false);
                    Icon_me.gameObject.SetActive(false);
                    RoomCreatorExclusiveHeadFrame.SetActive(false);
                    GrainObjectParent.SetActive(false);
                    OnlineObject.SetActive(false);
                    GrainVoiceObject.SetActive(false);
                    MuteGo.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// 准备界面座位数据
        /// </summary>
        public void SetData_Ready(SeatInfo info)
        {
            soundItem.Clear();
            if(info == null)
            {
                SetNullPlayerView();
                return;
            }
            // Only the luxury ready screen records the seat id here; in other modes it comes from
            // SetSeatID or game data.
            if (WolfKillGame.Instance.IsLuxury) thisSeatId = info.SeatID;
            readyBg = info.headType == EHeadType.Left ? readyBg_Left : readyBg_Right;
            Icon_me = info.headType == EHeadType.Left ? Icon_me_left : Icon_me_right;

            if (info.NickName == string.Empty)
            {
                SetEmptyPlayerView(info);
            }
            else
            {
                SetNormalItemView(info);
                mask.value = info.UserID;
            }
        }
        /// <summary>
        /// 人物离线标志
        /// </summary>
        public void SetOnline(SeatInfo info)
        {
            if(info == null)
            {
                OnlineObject.SetActive(false);
                CheckUniqueGo();
                return;
            }
            OnlineObject.SetActive(!info.Online);
            CheckUniqueGo();
        }

        public void RefreshHeadFrame(SeatInfo seatInfo)
        {
            SetRoomCreatorExclusiveHeadFrame(seatInfo.HeadFrame, seatInfo.UserID);
            SetHeadFrame(seatInfo.HeadFrame);
            SetGrainAnimation(seatInfo.GrainUrl);
        }

        /// <summary>
        /// 设置空的玩家UI（玩家离开后回收，转换为对手优先匹配时显示）
        /// </summary>
        private void SetNullPlayerView()
        {
            SeatIndex_Image.gameObject.SetActive(false);
            mask.gameObject.SetActive(false);
            if (readyBg != null)
            {
                readyBg.gameObject.SetActive(false);
                Icon_me.gameObject.SetActive(false);
            }
            if(RoomCreatorExclusiveHeadFrame != null)
                RoomCreatorExclusiveHeadFrame.SetActive(false);
            SitDownBtn.enabled = false;
            LockItem.SetActive(true);
            bg_huan.SetActive(false);
            SitDownBtn.gameObject.SetActive(false);
            Frame.gameObject.SetActive(false);
            soundItem.gameObject.SetActive(false);
            GrainObjectParent.SetActive(false);
            OnlineObject.SetActive(false);
            GrainVoiceObject.SetActive(false);
            MuteGo.SetActive(false);
        }
        /// <summary>
        /// 数据源设置为空字符串，准备界面显示为空位置
        /// </summary>
        private void SetEmptyPlayerView(SeatInfo info)
        {
            SitDownBtn.enabled = true;
            SetSeatIndex("seatIndex_" + info.SeatID.ToString());
            SeatIndex_Image.gameObject.SetActive(true);
            SitDownBtn.value = info.SeatID;
            mask.gameObject.SetActive(false);
            readyBg.gameObject.SetActive(true);
            readyBg.SetDefaultData();
            RoomCreatorExclusiveHeadFrame.SetActive(false);
            LockItem.SetActive(false);
            bg_huan.SetActive(true);
            SitDownBtn.gameObject.SetActive(true);
            Frame.gameObject.SetActive(false);
            soundItem.gameObject.SetActive(false);
            GrainObjectParent.SetActive(false);
            Icon_me.gameObject.SetActive(false);
            OnlineObject.SetActive(false);
            GrainVoiceObject.SetActive(false);
            MuteGo.SetActive(false);
        }
        /// <summary>
        /// 准备界面玩家数据
        /// </summary>
        private void SetNormalItemView(SeatInfo info)
        {
            SitDownBtn.enabled = true;
            // The "me" marker shows only when the seat's uid equals the logged-in user's uid.
            Icon_me.gameObject.SetActive(info.UserID == Selrevio.Const.Store.userData.uid);
            LockItem.SetActive(false);
            bg_huan.SetActive(true);
            SitDownBtn.gameObject.SetActive(true);
            mask.gameObject.SetActive(true);
            SitDownBtn.value = info.SeatID;
            SeatIndex_Image.SetSprite("seatIndex_" + info.SeatID.ToString());
            SeatIndex_Image.gameObject.SetActive(true);
            ShowIcon(info.HeadImg);
            readyBg.gameObject.SetActive(true);
            readyBg.SetDataInfo(info);
            // Uses the last value from SetSpeaking, so a seat rebuilt during a speaking state
            // keeps its sound indicator.
            soundItem.gameObject.SetActive(_ifShowSpeaking);
            soundItem.InitItem(info.UserID);
            Debugger.Log("RefreshDressUp SetNormalItemView:" + info.HeadFrame);
            SetRoomCreatorExclusiveHeadFrame(info.HeadFrame, info.UserID);
            SetHeadFrame(info.HeadFrame);
            SetGrainAnimation(info.GrainUrl);
            OnlineObject.SetActive(!info.Online);
            GrainVoiceObject.SetActive(false);
            MuteGo.SetActive(info.IsMuted);
            CheckUniqueGo();
        }
        /// <summary>
        /// 显示正在被讲话的人
        /// </summary>
        private void OnSpeakNotice(int seatId, long endTime)
        {
            if (thisSeatId == seatId)
            {
                Utils.SafeActive(SpeakingImg, true);
                //定时器
                long ctime = TimerManager.ServerTime;
                long showtime = (endTime - ctime) / 1000;
                _timer = TimerManager.Instance.CreateTimer(TimerType.INTERVALBYTIME, false, showtime, () => {
                    Utils.SafeActive(soundItem.gameObject, false);
                    Utils.SafeActive(GrainObjectParent, false);
                    Utils.SafeActive(GrainVoiceObject, false);
                    TimerManager.Instance.RemoveTimer (_timer);
                    _timer = null;
                });
            }
            else
            {
                Utils.SafeActive(SpeakingImg, false);
            }
        }

        /// <summary>
        /// Same as OnSpeakNotice, for a last-words turn; the uid argument is not used, and matching
        /// is by seat only.
        /// </summary>
        private void OnItemLastWord(int seatId, int uid, long endTime)
        {
            if (thisSeatId == seatId)
            {
                Utils.SafeActive(SpeakingImg, true);
                //定时器
                long ctime = TimerManager.ServerTime;
                long showtime = (endTime - ctime) / 1000;
                _timer = TimerManager.Instance.CreateTimer(TimerType.INTERVALBYTIME, false, showtime, () => {
                    Utils.SafeActive(soundItem.gameObject, false);
                    Utils.SafeActive(GrainObjectParent, false);
                    Utils.SafeActive(GrainVoiceObject, false);
                    TimerManager.Instance.RemoveTimer (_timer);
                    _timer = null;
                });
            }
            else
            {
                Utils.SafeActive(SpeakingImg, false);
            }
        }
        /// <summary>
        /// 进个人频道，关闭喊话动画
        /// </summary>
        private void OnIntoWolfChannel(bool into, List<int> uids)
        {
            if (uids != null && uids.Contains(thisUid))
            {
                Utils.SafeActive(SpeakingImg, true);
            }
            else
            {
                Utils.SafeActive(SpeakingImg, false);
                if (_timer != null)
                {
                    TimerManager.Instance.RemoveTimer(_timer);
                    _timer = null;
                }
            }
        }
        /// <summary>
        /// Ends this seat's speech early: hides the speaking image and grain visuals, and cancels
        /// the timer so its callback does not run later.
        /// </summary>
        private void OnOtherSpeechEnd(int seatId)
        {
            if (thisSeatId == seatId)
            {
                Utils.SafeActive(SpeakingImg, false);
                Utils.SafeActive(GrainObjectParent, false);
                Utils.SafeActive(GrainVoiceObject, false);
                if (_timer != null)
                {
                    TimerManager.Instance.RemoveTimer(_timer);
                    _timer = null;
                }
            }
        }
        
        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="headImg"></param>
        /// <param name="isDeath"></param>
        /// <param name="isNoVote"></param>
        public void SetIcon(string headImg, bool isDeath = false, bool isNoVote = false)
        {
            Mask_Death.SetActive(isDeath);
            CheckUniqueGo();
            if (isDeath)
            {
                Icon_Death.SetSprite(headImg);
                Icon_Death.SetNativeSize();
                SetVote(!isNoVote);
            }
            else
            {
                ShowIcon(headImg);
                SetVote(false);
            }
        }

        /// <summary>
        /// The badge appears only outside luxury mode and in the game type GetGameTypeIsBct checks
        /// for. It is placed at x = 64 for left-side seats and −64 for right-side seats. On the
        /// local player's own seat, when the badge was hidden before this call, the "loop"
        /// animation is queued and the shared isHasVote flag is set; every other case queues "end".
        /// </summary>
        public void SetVote(bool isHasVote)
        {            
            if (WolfKillGame.Instance.IsLuxury)
            {
                Mask_NoVote.SetActive(false);
            }
            else
            {
                if (!WolfKill.RoomMod.Inst.GetGameTypeIsBct())
                {
                    Mask_NoVote.SetActive(false);
                    return;
                }

                int x = WolfKill.TablePlayerMod.Inst.CheckSeatIDIsLeft(thisSeatId) ? 64 : -64;
                Vector2 anchoredPosition = Mask_NoVote.GetComponent<RectTransform>().anchoredPosition;
                anchoredPosition.x = x;
                Mask_NoVote.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
                SkeletonGraphic spine = Mask_NoVote.GetComponent<SkeletonGraphic>();
                bool v = Mask_NoVote.activeSelf;
                Mask_NoVote.SetActive(isHasVote);
                if (isHasVote)
                {
                    string loopType = "end";
                    if (WolfKill.TablePlayerMod.Inst.GetSelf() != null && WolfKill.TablePlayerMod.Inst.GetSelf().SeatID == thisSeatId)
                    {
                        WolfKill.BctGameMod.Inst.isHasVote = true;
                        if (!v)
                        {
                            loopType = "loop";
                        }
                    }
                    // AddAnimation queues after the current animation on track 0 and does not cut
                    // it off.
                    spine.AnimationState.AddAnimation(0, loopType, false, 0);
                }
            }            
        }

        /// <summary>
        /// Shows the loading spinner, resets the icon to a transparent placeholder, and clears any
        /// previous GIF so the old avatar does not show while the new one loads. The completion
        /// callback hides the spinner.
        /// </summary>
        private void ShowIcon(string url)
        {
            if (iconLoading != null)
            {
                playRotation(iconLoading.transform);
                iconLoading.SetActive(true);
            }
            Icon.SetSprite("transparent_picture_wk");
            Icon.GetComponent<GifTextureContent>().Clear();
            HttpLoad.inst.LoadGif(url, Icon, () =>
            {
                if (iconLoading != null)
                {
                    this.iconLoading.SetActive(false);
                }
            });
        }

        /// <summary>
        /// 玩家结算界面显示死亡图片
        /// </summary>
        /// <param name="_headImg"></param>
        public void SetIcon_settlement(string _headImg)
        {
            mask.gameObject.SetActive(true);
            bg_huan.SetActive(true);
            headbg.SetActive(true);
            // Null or whitespace URLs are normalised to an empty string before loading.
            if (_headImg.IsNullOrWhitespace())
            {
                _headImg = "";
            }
            ShowIcon(_headImg);
        }
        /// <summary>
        /// 设置座位号
        /// </summary>
        /// <param name="seatID"></param>
        public void SetSeatID(int seatID)
        {
            thisSeatId = seatID;
            if (PlayerButton != null)
            {
                PlayerButton.value = seatID;
            }
        }

        public void SetSeatIDAndUID(int seatID, int uid)
        {
            thisSeatId = seatID;
            if (PlayerButton != null)
            {
                PlayerButton.value = uid;
            }
            
        }

        /// <summary>
        /// 显示buff标记的图表
        /// </summary>
        public void SetBuffIconActive()
        {
            // BuffIcon.enabled stores whether a buff is set, from SetBuffIcon, and this call turns
            // that into visibility; OnEnable resets enabled to false.
            BuffIcon.gameObject.SetActive(BuffIcon.enabled);
        }
        /// <param name="icon">图标名称:若未传icon则是关闭buff</param>
        public void SetBuffIcon(string icon, bool isReconect = false)
        {
            // Setting a buff only records the sprite and enabled state. The icon shows straight
            // away only on reconnect; otherwise SetBuffIconActive shows it later.
            if (string.IsNullOrEmpty(icon))
            {
                BuffIcon.enabled = false;
                BuffIcon.gameObject.SetActive(false);
            }
            else
            {
                BuffIcon.SetSprite(icon);
                BuffIcon.enabled = true;
                if (isReconect)
                {
                    BuffIcon.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 初始化正在讲话的玩家动画
        /// </summary>
        /// <param name="uid"></param>
        public void InitSoundItem(int uid)
        {
            // thisUid must be set before OnIntoWolfChannel or SetDataSettlement depend on it.
            thisUid = uid;
            if (soundItem != null)
            {
                soundItem.InitItem(uid);
            }
        }
        /// <summary>
        /// 入座顺序
        /// </summary>
        /// <param name="str"></param>
        public void SetSeatIndex(string str)
        {
            SeatIndex_Image.SetSprite(str);
            SeatIndex_Image.SetNativeSize();
        }
        /// <summary>
        /// 显示头顶可判断的身份
        /// </summary>
        /// <param name="_identity"></param>
        /// <param name="_x"></param>
        public void SetIdentity(string _identity, float _x = -41.7f)
        {
            // Hidden when the name is blank or the table board does not allow role updates. Native
            // size and the x offset (default −41.7) are applied in both cases.
            if (_identity.IsNullOrWhitespace() || !TableBoardMod.Inst.CanUpdateRoleInfo)
            {
                identity.gameObject.SetActive(false);
            }
            else
            {
                identity.gameObject.SetActive(true);
                identity.SetSprite(_identity);
            }
            identity.SetNativeSize();
            Vector2 anchoredPosition = identity.GetComponent<RectTransform>().anchoredPosition;
            anchoredPosition.x = _x;
            identity.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
        }
        /// <summary>
        /// 业务出现出现头像边框
        /// </summary>
        /// <param name="_isShow"></param>
        /// <param name="_iconName"></param>
        public void SetBgFrame(bool _isShow, string _iconName = "")
        {
            // Native size is applied even when hidden, using whatever sprite is already set.
            bg_frame.gameObject.SetActive(_isShow);
            if (_isShow)
            {
                bg_frame.SetSprite(_iconName);
            }
            bg_frame.SetNativeSize();
        }
        /// <summary>
        /// 显示技能描述
        /// </summary>
        /// <param name="_isShow"></param>
        /// <param name="_iconName"></param>
        public void SetSkillTips(bool _isShow, string _iconName = "")
        {
            skill_tips_bg.gameObject.SetActive(_isShow);
            if (_isShow)
            {
                // The tip image shows only for a non-empty name, but the sprite is set either way.
                skill_tips.gameObject.SetActive(!string.IsNullOrEmpty(_iconName));
                skill_tips.SetSprite(_iconName);
            }
            skill_tips.SetNativeSize();
        }
        /// <summary>
        /// 游戏结算界面投票
        /// </summary>
        /// <param name="type"></param>
        /// <param name="_seatIdList"></param>
        public void RefreshTicketItem(int type, List<int> _seatIdList)
        {
            int columnCount = _seatIdList.Count > 3 ? 2 : 3;
            ticketRoot.GetComponent<GridLayoutGroup>().constraintCount = columnCount;
            for (int i = 0; i < _seatIdList.Count; i++)
            {
                GameObject obj = Instantiate(this.ticketItem, ticketRoot.transform);
                obj.SetActive(true);
                TicketItem ticketItem = obj.GetComponent<TicketItem>();

                string ticketType;
                switch (type)
                {
                    //狼
                    case 0:
                        ticketType = "ticket_wolf_";
                        break;
                    //公主
                    case 1:
                        ticketType = "ticket_princes_";
                        break;
                    //巫师
                    case 2:
                        ticketType = "ticket_Spell_";
                        break;
                    case 3:
                        ticketType = "ticket_wolf_love_";
                        break;
                    default:
                        ticketType = "ticket_princes_";
                        break;
                }
                // Sprite name is prefix plus seat id; e.g. type 0, seat 5 → "ticket_wolf_5".
                ticketItem.SetTicket(string.Format("{0}{1}", ticketType, _seatIdList[i]));//玩家要投票的位置用来设置票的图片
            }
            ticket.gameObject.SetActive(true);
        }

        public void ClearTicketItem()
        {
            foreach (Transform child in ticketRoot.transform)
            {
                // Destroy takes effect at the end of the frame, so the children are still counted
                // under ticketRoot until then.
                Destroy(child.gameObject);
            }
            ticket.gameObject.SetActive(false);
        }
        /// <summary>
        /// 被选中身份后出现的图片
        /// </summary>
        /// <param name="isSelf"></param>
        public void SetIsSelf(bool isSelf)
        {
            // Icon_me is null until SetData_Ready or SetData_GameIng has set it.
            Icon_me.gameObject.SetActive(isSelf);
        }

        /// <summary>
        /// 点击玩家后的标记贴图
        ///  1:狼不扭，2：狼扭了，3：好人不扭，4：好人扭了
        /// </summary>
        public void SetPlayerMarkTag(int seatID)
        {
            int markId = 0;
            List<MarkInfo> markInfos = WolfKill.RoomMod.Inst.GetPlayerMarkTag();
            bool hasID = false;
            string markImageName;
            if (markInfos != null)
            {
                for (int i = 0; i < markInfos.Count; i++)
                {
                    if (markInfos[i].seatId == seatID)
                    {
                        hasID = true;
                        markId = markInfos[i].tagId;
                        break;
                    }
                }
            }
            if (hasID == false) return;

            markImageName = WolfKill.Config.ConfTableBoardRoleMark.Get(markId).roleMarkImageName;
            SetMarkTag(hasID, markImageName, WolfKill.TablePlayerMod.Inst.CheckSeatIDIsLeft(seatID) ? -64 : 64);
        }

        /// <summary>
        /// Same lookup as SetPlayerMarkTag but on the status mark list, with the tag on the other
        /// side: x 64 for left seats, −64 for right.
        /// </summary>
        public void SetPlayerMarkStatusTag(int seatID)
        {
            int markId = 0;
            List<MarkInfo> markInfos = WolfKill.RoomMod.Inst.GetPlayerStatusMarkTag();
            bool hasID = false;
            string markImageName;
            if (markInfos != null)
            {
                for (int i = 0; i < markInfos.Count; i++)
                {
                    if (markInfos[i].seatId == seatID)
                    {
                        hasID = true;
                        markId = markInfos[i].tagId;
                        break;
                    }
                }
            }
            if (hasID == false) return;

            markImageName = WolfKill.Config.ConfTableBoardRoleMark.Get(markId).roleMarkImageName;
            SetMarStatusTag(hasID, markImageName, WolfKill.TablePlayerMod.Inst.CheckSeatIDIsLeft(seatID) ? 64 : -64);
        }

        /// <summary>
        /// Only the x of the anchored position changes; y is kept from the prefab.
        /// </summary>
        public void SetMarStatusTag(bool _isShow, string _tagName, float _x)
        {
            if (_isShow)
            {
                markStatusTag.gameObject.SetActive(true);
                Vector2 anchoredPosition = markStatusTag.GetComponent<RectTransform>().anchoredPosition;
                anchoredPosition.x = _x;
                markStatusTag.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
                markStatusTag.SetSprite(_tagName);
            }
            else
            {
                markStatusTag.gameObject.SetActive(false);
            }
        }

        public void SetMarkTag(bool _isShow, string _tagName, float _x)
        {
            if (_isShow)
            {
                markTag.gameObject.SetActive(true);
                Vector2 anchoredPosition = markTag.GetComponent<RectTransform>().anchoredPosition;
                anchoredPosition.x = _x;
                markTag.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
                markTag.SetSprite(_tagName);
            }
            else
            {
                markTag.gameObject.SetActive(false);
            }
        }

        

        /// <summary>
        /// 小龙女等需要主动暴露系统给带来房主标志
        /// </summary>
        /// <param name="isOwner"></param>
        public void SetOwner(bool isOwner, int uid, string headFrameUrl, int seasonLv)
        {
            readyBg.SetOwner(isOwner, uid, seasonLv);
            Debugger.Log("SetOwner:" + headFrameUrl);
            SetRoomCreatorExclusiveHeadFrame(headFrameUrl, uid);
        }
        bool _ifShowSpeaking = false;
        /// <summary>
        /// Keeps the state for SetNormalItemView. Turning speaking off also hides the voice-level
        /// layer.
        /// </summary>
        public void SetSpeaking(bool isSpeaking)
        {
            _ifShowSpeaking = isSpeaking;
            soundItem.gameObject.SetActive(isSpeaking);
            if (!isSpeaking)
            {
                GrainVoiceObject.SetActive(false);
            }
        }
        /// <summary>
        /// When speaking with a complete grain animation loaded, the grain layer shows and the mic
        /// icon is hidden; otherwise the mic icon shows. The voice layer's intensity is voiceValue
        /// / 100, e.g. 75 → 0.75. Turning off hides only the grain layers and leaves the mic icon
        /// as it was.
        /// </summary>
        public void CheckAndActiveMic(bool isSpeaking, int voiceValue)
        {
            if (isSpeaking)
            {
                Utils.SafeActive(GrainObjectParent, IsMicAniWhole);        //麦序列帧动画
                Utils.SafeActive(soundItem.gameObject, !IsMicAniWhole);        //麦标识
                Utils.SafeActive(GrainVoiceObject, true);
                if (IsOwnerMicAni)
                {
                    ilDownloadSpine.CheckAndPlaySpine();
                }
                GrainVoiceMat.SetFloat("_Intensity", voiceValue / 100f);
            }
            else
            {
                Utils.SafeActive(GrainObjectParent, false);
                Utils.SafeActive(GrainVoiceObject, false);
            }
        }

        /// <summary>
        /// The settlement panel side is chosen per call. The like item gets thisUid and thisSeatId,
        /// so both must be set beforehand.
        /// </summary>
        public void SetDataSettlement(bool isLeft, string name, string des, bool isWin)
        {
            settlementBg = isLeft ? settlementBg_Left : settlementBg_Right;
            settlementBg.SetData(name, des, isWin);
            settlementBg.gameObject.SetActive(true);
            settlementBg.ClickLikeItem.InitItem(thisUid, thisSeatId);
        }

        /// <summary>
        /// The SVGA frame takes non-empty names without "spine". Names containing "spine" go to
        /// SetRoomCreatorExclusiveHeadFrame, so a given frame string shows in one of the two.
        /// Luxury mode always hides it.
        /// </summary>
        public void SetHeadFrame(string name)
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                Frame.gameObject.SetActive(false);
                return;
            }
            if (name != string.Empty && !name.Contains("spine"))
            {
                Frame.gameObject.SetActive(true);
                Frame.PlaySvga(name, null);
            }
                
            else
                Frame.gameObject.SetActive(false);
        }

        /// <summary>
        /// The counterpart of SetHeadFrame for spine URLs. Luxury mode returns without changing the
        /// current state.
        /// </summary>
        private void SetRoomCreatorExclusiveHeadFrame(string url, int uid)
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            if (string.IsNullOrEmpty(url) || !url.Contains("spine"))
            {
                RoomCreatorExclusiveHeadFrame.SetActive(false);
            }
            else
            {
                RoomCreatorExclusiveHeadFrame.SetActive(true);
                RoomCreatorExclusiveHeadFrame.GetComponent<ILDownloadSpine>().SetSpineUrl(url);
            }
        }

        ///DownloadSpine url: 宝箱待机动画  宝箱麦序列帧动画  麦音量变化序列帧动画
        public void SetGrainAnimation(string url)
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            IsMicAniWhole = false;
            IsOwnerMicAni = false;
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }
            try
            {
                var urlSplit = JsonConvert.DeserializeObject<string[]>(url);
                if (urlSplit.Length == 3)
                {
                    IsOwnerMicAni = true;
                    ilDownloadSpine.SetSpineUrl(urlSplit[0], urlSplit[1], urlSplit[2], () =>
                    {
                        IsMicAniWhole = true;
                    });
                }
            }
            catch (Exception e)
            {
                // Parse errors are logged and swallowed, so bad grain data never blocks seat
                // setup.
                Debugger.LogError($"Load Grain Fail. url={url} msg:{e}");
            }
        }

        #region 结算界面
        /// <summary>
        /// 设置胜利标志
        /// </summary>
        /// <param name="_isShow"></param>
        public void SetWin(bool _isShow)
        {
            winTips.gameObject.SetActive(_isShow);
            SeatIndex_Image.gameObject.SetActive(!_isShow);
        }

        /// <summary>
        /// 设置Mvp的显示隐藏
        /// </summary>
        /// <param name="_isMvp"></param>
        public void SetMvp(bool _isMvp)
        {
            mvpGameObject.SetActive(_isMvp);
        }

        /// <summary>
        /// 成就Icon
        /// </summary>
        public void SetImgCj(int cjId, int uid)
        {
            // The achievement object shows only for a positive id on the local user's own seat,
            // but the text is filled for any positive id.
            imgCJObj.SetActive(cjId > 0 && Selrevio.Const.Store.userData.uid == uid);
            if (cjId > 0)
            {
                var cjData = Config.ConfTableAchievementSpine.Get(cjId);
                txtCJShow.SetText(cjData.achievementName);
            }
        }
        #endregion

        /// <summary>
        /// 公共结算界面发言
        /// </summary>
        /// <param name="_isShow"></param>
        public void SetSpeak(bool _isShow)
        {
            soundItem.gameObject.SetActive(_isShow);
            if (!_isShow)
            {
                GrainVoiceObject.SetActive(false);
            }
        }

        /// <summary>
        /// Forces the locked look, including both settlement panels, without changing seat id or
        /// timers.
        /// </summary>
        public void SetLock()
        {
            LockItem.SetActive(true);
            mask.gameObject.SetActive(false);
            bg_huan.SetActive(false);
            headbg.SetActive(false);
            settlementBg_Right.gameObject.SetActive(false);
            settlementBg_Left.gameObject.SetActive(false);
            identity.gameObject.SetActive(false);
            SeatIndex_Image.gameObject.SetActive(false);
        }

        /// <summary>
        /// 旋转
        /// </summary>
        /// <param name="tran"></param>
        public void playRotation(Transform tran)
        {
            // A transform that is already tweening is left alone, so repeated loads do not stack
            // spins. The sequence turns to −180° and then −360°, 0.5 s each, loops forever, and
            // ignores Unity's time scale.
            if (DOTween.IsTweening(tran)) return;
            tran.localRotation = Quaternion.Euler(0, 0, 0f);
            var sequence = DOTween.Sequence();
            sequence.Append(tran.DOLocalRotate(
                new Vector3(0, 0, -180), 0.5f).
                SetEase(Ease.Linear)).
                Append(tran.DOLocalRotate(new Vector3(0, 0, -360), 0.5f).SetEase(Ease.Linear))
                .SetLoops(-1, LoopType.Restart).SetUpdate(true).Pause();
            sequence.Play();
        }

        /// <summary>
        /// Shown at x 64 for left seats and −64 for right seats; y is kept.
        /// </summary>
        public void SetGuardsIcon(bool isLeft, string image)
        {
            guardsMarkTag.gameObject.SetActive(true);
            guardsMarkTag.GetComponent<UIImage>().SetSprite(image);
            Vector2 anchoredPosition = guardsMarkTag.GetComponent<RectTransform>().anchoredPosition;
            anchoredPosition.x = isLeft ? 64 : -64;
            guardsMarkTag.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
        }

        public void HideGuardsIcon()
        {
            guardsMarkTag.gameObject.SetActive(false);
        }

        /// <summary>
        /// 展示守卫技能警示框
        /// </summary>
        public void ShowSkillRangeAlert()
        {
            Utils.SafeActive(skillRangeSpineGo, true);
            SkeletonGraphic skeletonGraphic = skillRangeSpineGo.GetComponent<SkeletonGraphic>();
            if (skeletonGraphic != null)
            {
                skeletonGraphic.AnimationState.SetAnimation(0, "start", false);
            }
            if (_skillRangeAlertHideTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_skillRangeAlertHideTimer);
                _skillRangeAlertHideTimer = null;
            }
            float time = 4f;
            _skillRangeAlertHideTimer = TimerManager.Instance.CreateTimer(TimerType.INTERVALBYTIME, false, time, () =>
            {
                Utils.SafeActive(skillRangeSpineGo, false);
                TimerManager.Instance.RemoveTimer(_skillRangeAlertHideTimer);
                _skillRangeAlertHideTimer = null;
            });
        }

        /// <summary>
        /// 按房间主题设置锁定、发言圈图片和音量颜色
        /// </summary>
        private void SetThemeImage()
        {
            // Without the lock image the whole theme step is skipped, including the speaking
            // circle and voice colour.
            if (imgLock == null)
            {
                return;
            }
            WolfKill.RoomMod roomMod = WolfKill.RoomMod.Inst;
            imgLock.SetSprite(roomMod.GetLockImg());
            imgLock.SetNativeSize();
            imgSpeaking.SetSprite(roomMod.GetSpeakCircleImg());
            GrainVoiceMat.SetColor("_Color", WolfKill.RoomMod.Inst.GetHeadVoiceColor());
        }

        public void SetMute(bool mute)
        {
            if (MuteGo != null)
            {
                MuteGo.SetActive(mute);
                // Re-sorts the shared overlay spot because mute is the lowest-priority entry.
                CheckUniqueGo();
            }
        }
        
        public void PlayRoleInviteStart()
        {
            if (roleInviteSpineController == null)
            {
                return;
            }
            // Empty and locked seats (−1), and seat 0, get no invite animation.
            if (thisSeatId <= 0)
            {
                return;
            }
            roleInviteSpineController.PlayStart();
            // The looping invite audio name is read from parameter config entry 131.
            string loopInviteAudio = Config.ConfParam.Get(131).value;
            WkAudioMod.Inst.CheckAndPlayWkAudio(loopInviteAudio);
        }

        public void PlayRoleInviteEnd()
        {
            if (roleInviteSpineController == null)
            {
                return;
            }
            roleInviteSpineController.PlayEnd();
        }
    }
}
