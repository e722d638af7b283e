/*
 * Drives one seat tile in a voice room's seat layout: the avatar, name, a title or charm badge, a
 * head frame, a talking indicator, and extra controls for some room types. One of the Init methods
 * must run first. It pulls child references out of the UIItem's relatedGameObject array by index,
 * and each room type has its own index layout. A Set method then fills the tile, either from
 * TW_RoomMod's m_WheatList keyed by seat position or from a user record passed in. m_Pos, written
 * by those Set methods, binds the tile to a seat, so charm events and volume messages subscribed
 * in OnEnable apply only to that seat. Volume readings share one m_VolumeTimer, restarted on each
 * reading, so the indicator hides 1.6 seconds after the last one.
 */
using System;
using System.Linq;
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;
using Selrevio;
using UnityEngine.UI;
using Selrevio.Proto;


/// <summary>
/// Sits beside a UIItem whose relatedGameObject array supplies every child reference. Awake wires
/// nothing, so an Init method must run before any Set, Show or Check method touches the UI fields.
/// </summary>
public class PlayerItem : MonoBehaviour
{
    /// <summary>
    /// Seat index this tile shows. It is the key into m_WheatList and the filter for charm events,
    /// and stays 0 until a Set method assigns it.
    /// </summary>
    int m_Pos;

    protected UIImage u_Icon;
    protected UIText u_Name;
    /// <summary>
    /// Written only by SetChorusUserListItem, which stores -1 for an empty entry. Read by
    /// PlayPerfect and CheckChorusListAgoraVolume.
    /// </summary>
    protected long _Uid;
    private UIText u_Charm;
    protected GameObject u_CharmContainer;
    private UIImage u_CharmContainerBg;
    private UIImage u_CharmIcon;
    protected UIButton u_Btn;
    protected GameObject u_Mask;
    protected SvgaComponent u_HeadIcon;
    protected SvgaComponent u_HeadVolume;
    /// <summary>
    /// Pending hide of the volume indicator. It is removed and recreated on every new reading, and
    /// removed again in OnDestroy.
    /// </summary>
    private GmTimer m_VolumeTimer;
    private UIButton u_BtnSingerControl;
    private GameObject u_lcok;
    private GameObject u_Join;
    protected GameObject u_loading;
    private GameObject u_Top;
    private SvgaComponent _expression;
    private CanvasGroup _CanvasGroup;
    private GameObject u_Prepare;
    private GameObject u_Punishment;
    private GameObject u_indexContainer;
    private UIText u_indexNum;
    /// <summary>
    /// While true, CheckAgoraVolume returns at once. SetAuctionWaitItem sets it, and
    /// SetKTVSingerItem sets it when hiding. Only SetKTVSingerItem clears it, when it shows a
    /// singer.
    /// </summary>
    private bool isWaitPos;
    private Animator _PerfectAnimator;

    /// <summary>
    /// Empty seats draw their name at half alpha, and the join placeholder is tinted with the same
    /// half-alpha white.
    /// </summary>
    private static Color _transparentColor = new Color(1f, 1f, 1f, 0.5f);
    private static Color _joinColor = new Color(1f, 1f, 1f, 0.5f);
    private static Color _fullColor = Color.white;

    /// <summary>
    /// Multipliers on the icon's rect width, applied by AutoSetSvgaSize. A 100-unit icon gives a
    /// 155-wide volume ring, a 128-wide head frame and a 137-wide expression.
    /// </summary>
    [SerializeField] private float HeadVolumeRatio = 1.55f;
    [SerializeField] protected float HeadRatio = 1.28f;
    [SerializeField] private float ExpressionRatio = 1.37f;

    void Awake()
    {
    }
    
    /// <summary>
    /// Song-room layout uses indexes 0 to 12. It adds the singer control at 7, the lock at 9, the
    /// top object at 11 and the loading spinner at 12, and the expression moves to 8.
    /// </summary>
    public void InitSongRoom()
    {
        GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        u_Icon = relatedGameObject[0].GetComponent<UIImage>();
        u_Name = relatedGameObject[1].GetComponent<UIText>();
        u_Charm = relatedGameObject[2].GetComponent<UIText>();
        // The charm container is the parent of the charm text, and its background image lives on
        // that same parent.
        u_CharmContainer = u_Charm.transform.parent.gameObject;
        u_CharmContainerBg = u_CharmContainer.GetComponent<UIImage>();
        // The charm icon is optional. It is wired only when the container has a direct child named
        // "UIImage", and stays null otherwise.
        if (u_CharmContainer.transform.Find("UIImage") != null)
        {
            u_CharmIcon = u_CharmContainer.transform.Find("UIImage").GetComponent<UIImage>();
        }

        u_Btn = relatedGameObject[3].GetComponent<UIButton>();
        u_Mask = relatedGameObject[4];
        u_HeadIcon = relatedGameObject[5].GetComponent<SvgaComponent>();
        u_HeadVolume = relatedGameObject[6].GetComponent<SvgaComponent>();
        u_BtnSingerControl = relatedGameObject[7].GetComponent<UIButton>();
        _expression = relatedGameObject[8].GetComponent<SvgaComponent>();
        _CanvasGroup = _expression.gameObject.GetOrAddComponent<CanvasGroup>();
        u_lcok = relatedGameObject[9];
        u_Join = relatedGameObject[10];
        u_Join.GetComponent<UIImage>().color = _joinColor;
        u_Top = relatedGameObject[11];
        u_loading = relatedGameObject[12];
        // Small rooms start with the "嘉宾" title in place of a charm number; SetItem later replaces
        // it per seat.
        if (TW_RoomMod.Inst.IsSmallRoom())
        {
            SetCharmTitle("嘉宾");
        }

        // Regular song rooms hide the singer control. Other song rooms hide the lock and show the
        // top object, or, when no top object exists, show the charm container and name directly.
        if (TW_RoomMod.Inst.IsRegularSongRoom())
        {
            u_BtnSingerControl?.gameObject.SetActive(false);
        }
        else
        {
            if (u_lcok != null)
            {
                u_lcok.SetActive(false);
            }

            if (u_Top != null)
            {
                u_Top.SetActive(true);
            }
            else
            {
                u_Charm.transform.parent.gameObject.SetActive(true);
                u_Name.gameObject.SetActive(true);
            }
        }

        // Starts the spinner tween. playRotation skips a transform that is already tweening, so
        // calling an Init method again does not stack loops.
        playRotation(u_loading.transform);
        AutoSetSvgaSize();
    }

    /// <summary>
    /// Shared layout of ten entries: icon, name, charm, button, mask, head frame, volume,
    /// expression, join, loading. Lock, top, singer control and game extras stay unassigned unless
    /// a more specific Init sets them.
    /// </summary>
    public void InitRoom()
    {
        GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        u_Icon = relatedGameObject[0].GetComponent<UIImage>();
        u_Name = relatedGameObject[1].GetComponent<UIText>();
        u_Charm = relatedGameObject[2].GetComponent<UIText>();
        u_CharmContainer = u_Charm.transform.parent.gameObject;
        u_CharmContainerBg = u_CharmContainer.GetComponent<UIImage>();
        if (u_CharmContainer.transform.Find("UIImage") != null)
        {
            u_CharmIcon = u_CharmContainer.transform.Find("UIImage").GetComponent<UIImage>();
        }

        u_Btn = relatedGameObject[3].GetComponent<UIButton>();
        u_Mask = relatedGameObject[4];
        u_HeadIcon = relatedGameObject[5].GetComponent<SvgaComponent>();
        u_HeadVolume = relatedGameObject[6].GetComponent<SvgaComponent>();
        _expression = relatedGameObject[7].GetComponent<SvgaComponent>();
        _CanvasGroup = _expression.gameObject.GetOrAddComponent<CanvasGroup>();
        u_Join = relatedGameObject[8];
        u_Join.GetComponent<UIImage>().color = _joinColor;
        u_loading = relatedGameObject[9];
        playRotation(u_loading.transform);
        AutoSetSvgaSize();
    }

    /// <summary>
    /// Same wiring as InitRoom, then name and charm badge drop 5 units.
    /// </summary>
    public void InitAuctionRoom()
    {
        InitRoom();
        u_Name.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
        u_CharmContainer.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
    }

    public void InitFleetRoom()
    {
        InitRoom();
        var relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        // Index 14 exists only when the array holds at least 15 entries; shorter prefabs leave
        // u_lcok unset.
        if (relatedGameObject.Length > 14)
        {
            u_lcok = relatedGameObject[14];
        }

        u_Name.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
        u_CharmContainer.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
    }

    /// <summary>
    /// Game-room extras at 10 to 13 are each wired only if the array is long enough. With 12
    /// entries, prepare and punishment are set but the index badge is not, and SetGameRoomItem
    /// reads the index badge for seats above 2.
    /// </summary>
    public void InitGameRoom()
    {
        InitRoom();
        var relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        if (relatedGameObject.Length > 10)
        {
            u_Prepare = relatedGameObject[10];
        }

        if (relatedGameObject.Length > 11)
        {
            u_Punishment = relatedGameObject[11];
        }

        if (relatedGameObject.Length > 12)
        {
            u_indexContainer = relatedGameObject[12];
        }

        if (relatedGameObject.Length > 13)
        {
            u_indexNum = relatedGameObject[13].GetComponent<UIText>();
        }

        u_Name.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
        // Game rooms shrink the name text to size 20 as well as lowering it.
        u_Name.fontSize = 20;
        u_CharmContainer.transform.rectTransform().anchoredPosition = new Vector2(0f, -5f);
    }

    /// <summary>
    /// National game rooms lower the name by 22 and the charm badge by 14, instead of the 5 used by
    /// the other derived layouts.
    /// </summary>
    public void InitGameRoomNational()
    {
        InitRoom();
        u_Name.transform.rectTransform().anchoredPosition = new Vector2(0, -22);
        u_CharmContainer.transform.rectTransform().anchoredPosition = new Vector2(0, -14);
    }

    /// <summary>
    /// Chorus layout matches InitRoom for indexes 0 to 9 and adds the singer control at 10.
    /// HeadVolumeRatio becomes 1 before AutoSetSvgaSize runs, so any later resize of the volume
    /// ring matches the icon width.
    /// </summary>
    public void IniChorustRoom()
    {
        HeadVolumeRatio = 1f;
        GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        u_Icon = relatedGameObject[0].GetComponent<UIImage>();
        u_Name = relatedGameObject[1].GetComponent<UIText>();
        u_Charm = relatedGameObject[2].GetComponent<UIText>();
        u_CharmContainer = u_Charm.transform.parent.gameObject;
        u_CharmContainerBg = u_CharmContainer.GetComponent<UIImage>();
        if (u_CharmContainer.transform.Find("UIImage") != null)
        {
            u_CharmIcon = u_CharmContainer.transform.Find("UIImage").GetComponent<UIImage>();
        }

        u_Btn = relatedGameObject[3].GetComponent<UIButton>();
        u_Mask = relatedGameObject[4];
        u_HeadIcon = relatedGameObject[5].GetComponent<SvgaComponent>();
        u_HeadVolume = relatedGameObject[6].GetComponent<SvgaComponent>();
        _expression = relatedGameObject[7].GetComponent<SvgaComponent>();
        _CanvasGroup = _expression.gameObject.GetOrAddComponent<CanvasGroup>();
        u_Join = relatedGameObject[8];
        u_Join.GetComponent<UIImage>().color = _joinColor;
        u_loading = relatedGameObject[9];
        u_BtnSingerControl = relatedGameObject[10].GetComponent<UIButton>();

        // Requires a direct child named "Perfect" carrying an Animator; PlayPerfect drives it.
        _PerfectAnimator = transform.Find("Perfect").GetComponent<Animator>();

        playRotation(u_loading.transform);
        AutoSetSvgaSize();
    }

    //完美演唱
    public bool PlayPerfect(int uid)
    {
        // The int argument is widened and compared with the long _Uid. The animation plays only on
        // a match, and the return value reports whether this tile handled it.
        if (uid == _Uid)
        {
            _PerfectAnimator.Play("perfect");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sizes come from the icon rect's current width. Avatar-load callbacks call this again, so
    /// frames follow the icon after each load. Rooms where IsYSDChorusRoom is true keep the volume
    /// ring's width untouched.
    /// </summary>
    private void AutoSetSvgaSize()
    {
        if (!TW_RoomMod.Inst.IsYSDChorusRoom())
        {
            u_HeadVolume.Width = u_Icon.rectTransform.rect.width * HeadVolumeRatio;
        }

        u_HeadIcon.Width = u_Icon.rectTransform.rect.width * HeadRatio;
        _expression.Width = u_Icon.rectTransform.rect.width * ExpressionRatio;
    }

    /// <summary>
    /// Shows the lock, hides join and top, or hides the charm container and name when there is no
    /// top object. Disabling the button component stops the seat from being clicked.
    /// </summary>
    public void SetLockInfo()
    {
        Utils.SafeActive(u_lcok, true);
        Utils.SafeActive(u_Join, false);
        Utils.SafeActive(u_Top, false);
        if (u_Top == null)
        {
            u_Charm.transform.parent.gameObject.SetActive(false);
            u_Name.gameObject.SetActive(false);
        }

        u_Btn.enabled = false;
    }

    void OnEnable()
    {
        // Subscribes here and unsubscribes the same handlers in OnDisable, so an inactive tile
        // gets neither charm events nor volume messages.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_SET_CHARM", SetCharmListener);
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        // The head frame animation is enabled and disabled together with the tile.
        u_HeadIcon?.Enable();
    }

    void OnDisable()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_SET_CHARM", SetCharmListener);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        u_HeadIcon?.Disable();
    }

    void OnDestroy()
    {
        // Removing the timer keeps its callback from touching u_HeadVolume after the tile is gone.
        TimerManager.Instance.RemoveTimer(m_VolumeTimer);
    }
    
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        // Every volume message re-checks only this tile's seat; the message contents are not read
        // here.
        CheckAgoraVolume();
    }

    /// <summary>
    /// Looks up who sits at m_Pos. The local user is queried as uid 0, anyone else by their uid,
    /// and a true answer shows the indicator. An empty seat or a wait tile does nothing.
    /// </summary>
    public void CheckAgoraVolume()
    {
        if (isWaitPos)
        {
            return;
        }

        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(m_Pos))
        {
            var wheatUid = TW_RoomMod.Inst.m_WheatList[m_Pos].uid;
            if (wheatUid == Selrevio.Const.Store.userData.uid)
            {
                if (AgoraManager.inst.GetVolumeByUid(0))
                {
                    ShowAgoraVolume();
                }
            }
            else
            {
                if (AgoraManager.inst.GetVolumeByUid(wheatUid))
                {
                    ShowAgoraVolume();
                }
            }
        }
    }

    /// <summary>
    /// Chorus user lists are keyed by _Uid rather than a seat. Any volume above 0 counts as
    /// talking.
    /// </summary>
    public void CheckChorusListAgoraVolume()
    {
        var volume = TW_ChorusMod.Inst.GetUserListVolume(this._Uid);
        if (volume > 0)
        {
            ShowChorusAgoraVolume();
        }
    }

    /// <summary>
    /// Shows the indicator and starts the default animation only if it is not already playing, so
    /// readings in a row do not restart it. With readings at 0 s, 1 s and 2 s, the indicator hides
    /// at 3.6 s.
    /// </summary>
    private void ShowChorusAgoraVolume()
    {
        // Without a volume component, any pending hide is cancelled and nothing is shown.
        if (u_HeadVolume == null)
        {
            TimerManager.Instance.RemoveTimer(m_VolumeTimer);
            return;
        }

        Utils.SafeActive(u_HeadVolume.gameObject, true);
        if (!u_HeadVolume.IsPlaying())
        {
            string url = "https://dynamics-share.example/activity/11de423bc0bd6ea9acca4cad510a1fe3.svga";
            u_HeadVolume.PlaySvga(url, null, 0);
        }

        TimerManager.Instance.RemoveTimer(m_VolumeTimer);
        // One-shot 1.6-second timer that pauses the animation and hides the indicator.
        m_VolumeTimer = TimerManager.Instance.CreateTimer(TimerType.seconds, false, 1.6f, () =>
        {
            u_HeadVolume.Pause();
            Utils.SafeActive(u_HeadVolume.gameObject, false);
        });
    }

    /// <summary>
    /// Same flow as ShowChorusAgoraVolume, but it plays the occupant's own voices animation when
    /// set and the default otherwise. It indexes m_WheatList[m_Pos] directly, which
    /// CheckAgoraVolume has already confirmed exists.
    /// </summary>
    private void ShowAgoraVolume()
    {
        if (u_HeadVolume == null)
        {
            TimerManager.Instance.RemoveTimer(m_VolumeTimer);
            return;
        }

        Utils.SafeActive(u_HeadVolume.gameObject, true);
        if (!u_HeadVolume.IsPlaying())
        {
            WheatResponse player = TW_RoomMod.Inst.m_WheatList[m_Pos];
            string url = "https://dynamics-share.example/activity/11de423bc0bd6ea9acca4cad510a1fe3.svga";
            if (!string.IsNullOrEmpty(player.voices))
            {
                url = player.voices;
            }

            u_HeadVolume.PlaySvga(url, null, 0);
        }

        TimerManager.Instance.RemoveTimer(m_VolumeTimer);
        m_VolumeTimer = TimerManager.Instance.CreateTimer(TimerType.seconds, false, 1.6f, () =>
        {
            u_HeadVolume.Pause();
            Utils.SafeActive(u_HeadVolume.gameObject, false);
        });
    }

    /// <summary>
    /// The event payload is taken as a CharmResponse, and only a matching seat updates, so one
    /// broadcast refreshes just one tile.
    /// </summary>
    void SetCharmListener(object b = null)
    {
        CharmResponse resp = b as CharmResponse;
        if (resp.position == m_Pos)
        {
            SetCharmCount(resp.position, resp.charm);
        }
    }

    /// <summary>
    /// A matching seat above 2 shows the number and the charm icon, except in small rooms, where
    /// the badge is left as is. Seat 2 gets the "主持" title, and seats 0 and 1 hide the container.
    /// Example: m_Pos 4, pos 4, num 120 shows "120"; pos 1 hides the badge.
    /// </summary>
    void SetCharmCount(int pos, int num)
    {
        if (m_Pos == pos && pos > 2)
        {
            if (!TW_RoomMod.Inst.IsSmallRoom())
            {
                u_Charm.SetText(num.ToString());
                Utils.SafeActive(u_CharmIcon, true);
            }
        }
        else
        {
            if (pos == 2)
            {
                SetCharmTitle("主持");
            }
            else
            {
                u_CharmContainer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes the title and hides the charm icon. The container is shown only for a non-empty
    /// title, so passing an empty string hides the whole badge.
    /// </summary>
    protected void SetCharmTitle(string title)
    {
        u_Charm.SetText(title);
        Utils.SafeActive(u_CharmContainer, !string.IsNullOrEmpty(title));
        Utils.SafeActive(u_CharmIcon, false);
    }

    /// <summary>
    /// The seat comes from the singer control's value, which the song-room Set methods fill. The
    /// button hides for an empty seat or the owner's seat. Otherwise it shows "live_rec_up" when
    /// liveRec is 0 and "live_rec_down" for any other value.
    /// </summary>
    public void SetLiveRecState()
    {
        int pos = (int)u_BtnSingerControl.value;
        TW_RoomMod.Inst.GetPlayUidAndLiveRecByWheatPos(pos, out var uid, out var liveRec);
        Debugger.Log($"dbg:SetLiveRecState ({pos})   uid={uid},liveRec={liveRec}");
        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);
        if (uid > 0)
        {
            if (ownerPos == pos)
            {
                u_BtnSingerControl.gameObject.SetActive(false);
            }
            else
            {
                u_BtnSingerControl.gameObject.SetActive(true);
                u_BtnSingerControl.gameObject.GetComponent<UIImage>().SetSprite(liveRec == 0 ? "live_rec_up" : "live_rec_down");
            }
        }
        else
        {
            u_BtnSingerControl.gameObject.SetActive(false);
        }
    }

    public void SetLiveRecButton(bool state)
    {
        u_BtnSingerControl.gameObject.SetActive(state);
    }

    /// <summary>
    /// Visibility is driven by CanvasGroup alpha. When playback ends, alpha drops to 0, but the
    /// object stays active until DestroyExpressionImg deactivates it.
    /// </summary>
    public void ShowWheatExpression(string url, int times)
    {
        this._expression.gameObject.SetActive(true);
        this._CanvasGroup.alpha = 1;
        this._expression.PlaySvga(url, null, times, () => { this._CanvasGroup.alpha = 0; });
    }
    
    /// <summary>
    /// 显示惩罚对象按钮
    /// </summary>
    public void ShowPunishmentBtn(int pos)
    {
        // Needs u_Punishment from InitGameRoom. The button is the first related object of the
        // punishment's own UIItem, and its value carries the seat position.
        u_Punishment.SetActive(true);
        UIButton btn = u_Punishment.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>();
        btn.value = pos;
    }

    /// <summary>
    /// 隐藏惩罚对象按钮
    /// </summary>
    public void HidePunishmentBtn()
    {
        u_Punishment.SetActive(false);
    }

    public void DestroyExpressionImg()
    {
        _expression.gameObject.SetActive(false);
    }

    /// <summary>
    /// General seat refresh. It records the seat, then branches on whether m_WheatList has an
    /// occupant. An occupied seat loads the avatar, name, title or charm, head frame and prepare
    /// flag; an empty one shows placeholders.
    /// </summary>
    public void SetItem(int pos, bool isOnshow = false, int nameLength = 0)
    {
        m_Pos = pos;
        u_Btn.value = pos;

        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);
        int singerPos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
        var isJoin = TW_RoomMod.Inst.m_WheatList.ContainsKey(pos);
        // Mask only on occupied seats. The volume indicator is reset on every refresh, and the
        // charm container starts visible before the title rules narrow it.
        Utils.SafeActive(u_Mask, isJoin);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_CharmContainer, true);
        if (isJoin)
        {
            WheatResponse player = TW_RoomMod.Inst.m_WheatList[pos];
            // While the avatar loads, the icon is transparent and the spinner shows; the callback
            // restores white and resizes the frames. Without a spinner object, the icon keeps its
            // current color.
            if (u_loading != null)
            {
                u_loading.SetActive(true);
                u_Icon.color = Color.clear;
            }
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(player.avatar, u_Icon, () =>
            {
                if (u_loading != null)
                {
                    u_loading.SetActive(false); 
                }
                u_Icon.color = Color.white;
                AutoSetSvgaSize();
            });
            // Small rooms: the name is truncated only when nameLength is nonzero. Regular song
            // rooms override the default "嘉宾" with "房主" for the owner seat, or "演唱" with the
            // singer background for the singer seat. Other small rooms give seat 2 "队长".
            if (TW_RoomMod.Inst.IsSmallRoom())
            {
                if (nameLength == 0)
                {
                    u_Name.SetText(player.nickname);
                }
                else
                {
                    u_Name.SetText(StringUtil.InterceptPlaces(player.nickname, nameLength));
                }

                SetCharmTitle("嘉宾");
                if (TW_RoomMod.Inst.IsRegularSongRoom())
                {
                    u_CharmContainerBg.SetSprite("meili");
                    if (pos == ownerPos)
                    {
                        SetCharmTitle("房主");
                    }
                    else if (pos == singerPos)
                    {
                        u_CharmContainerBg.SetSprite("singer_bg");
                        SetCharmTitle("演唱");
                    }
                }
                else
                {
                    if (this.m_Pos == 2)
                    {
                        SetCharmTitle("队长");
                    }
                }
            }
            else
            {
                // Other rooms cut the name to 8 via SubString. Room type 51 uses "嘉宾", type 58
                // uses "主持" for seat 2 and "成员" elsewhere, and every other type shows the charm
                // number through SetCharmCount.
                u_Name.SetText(Utils.SubString(player.nickname, 8));
                if (TW_RoomMod.Inst.RoomInfo.Typeid == 51)
                {
                    SetCharmTitle("嘉宾");
                }
                else if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
                {
                    SetCharmTitle(pos == 2 ? "主持" : "成员");
                }
                else
                {
                    SetCharmCount(pos, player.charm);
                }
            }

            if (u_Join != null)
            {
                u_Join.SetActive(false);
            }

            u_Name.color = _fullColor;
            // The head frame shows only when the occupant has a heads animation.
            Utils.SafeActive(u_HeadIcon.gameObject, !string.IsNullOrEmpty(player.heads));
            // head_play maps to a play count: 3 gives -1, 2 gives 1, and any other value gives 0.
            // For example, head_play 2 passes 1 to PlaySvga.
            int iHeadPlayTimes = player.head_play == 3 ? -1 : player.head_play == 2 ? 1 : 0;
            u_HeadIcon.PlaySvga(player.heads, null, iHeadPlayTimes);
            // The prepare marker follows is_prepare, and any nonzero value shows it.
            Utils.SafeActive(u_Prepare, player.is_prepare != 0);
        }
        else
        {
            if (u_Prepare != null)
            {
                u_Prepare.SetActive(false);
            }

            if (u_loading != null)
            {
                u_loading.SetActive(false);
            }

            // Empty seat: default badge background, placeholder name "虚位以待" at half alpha.
            u_CharmContainerBg.SetSprite("meili");
            u_Name.SetText("虚位以待");
            u_Name.color = _transparentColor;
            if (TW_RoomMod.Inst.RoomInfo.Typeid == 51)
            {
                SetCharmTitle("嘉宾");
            }
            else if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
            {
                // Room type 58 seat 2 swaps in the "暂无主持" placeholder. Its other empty seats get
                // an empty title, which hides the badge.
                if (pos == 2)
                {
                    Utils.SafeActive(u_CharmContainerBg, true);
                    u_Name.SetText("暂无主持");
                }
                else
                {
                    SetCharmTitle("");
                }
            }
            else
            {
                SetCharmCount(pos, 0);
            }

            Utils.SafeActive(u_HeadIcon, false);
            // Small rooms show the join placeholder on every empty seat; other rooms show it only
            // when isOnshow is false.
            if (!TW_RoomMod.Inst.IsSmallRoom())
            {
                if (!isOnshow)
                {
                    u_Join.SetActive(true);
                }
            }
            else
            {
                u_Join.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs the general refresh, then replaces the charm number on seats above 2 with "嘉宾".
    /// </summary>
    public void SetFleetItem(int pos, bool isOnshow = false, int nameLength = 0)
    {
        SetItem(pos, isOnshow, nameLength);

        if (pos > 2)
        {
            SetCharmTitle("嘉宾");
        }
    }
    
    /// <summary>
    /// Song-room refresh. Both buttons carry the seat, so SetLiveRecState can read it back. Title
    /// priority: owner seat, then singer seat, then an asynchronous singer check.
    /// </summary>
    public void SetRegularSongRoomItem(int pos, bool isOnshow = false)
    {
        m_Pos = pos;
        u_Btn.value = pos;
        u_BtnSingerControl.value = pos;

        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);
        int singerPos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
        var isJoin = TW_RoomMod.Inst.m_WheatList.ContainsKey(pos);
        Utils.SafeActive(u_Mask, isJoin);
        Utils.SafeActive(u_HeadVolume, false);
        if (isJoin)
        {
            WheatResponse player = TW_RoomMod.Inst.m_WheatList[pos];
            if (u_loading != null)
            {
                u_loading.SetActive(true);
                u_Icon.color = Color.clear;
            }
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(player.avatar, u_Icon, () =>
            {
                if (u_loading != null)
                {
                    u_loading.SetActive(false); 
                }
                u_Icon.color = Color.white;
                AutoSetSvgaSize();
            });
            u_Name.SetText(StringUtil.InterceptPlaces(player.nickname, 8));
            u_Name.color = _fullColor;
            u_CharmContainerBg.SetSprite("meili");
            if (pos == ownerPos)
            {

                u_CharmContainer.SetActive(true);
                SetCharmTitle("房主");

            }
            else if (pos == singerPos)
            {
                u_CharmContainer.SetActive(true);
                u_CharmContainerBg.SetSprite("singer_bg");
                SetCharmTitle("演唱");
            }
            else
            {
                // The singer check answers through a callback. True shows "歌手", and false sets an
                // empty title, which hides the badge.
                IxsaRa.Singleton<TW_PlayerMod>.Inst.CheckPlayerIsSinger(player.uid, r =>
                {
                    u_CharmContainer.SetActive(r);
                    SetCharmTitle(r ? "歌手" : "");
                });
            }

            Utils.SafeActive(u_Join, false);
            bool isHasHead = !string.IsNullOrEmpty(player.heads);
            Utils.SafeActive(u_HeadIcon, isHasHead);
            if (isHasHead)
            {
                u_HeadIcon.PlaySvga(player.heads, null, 0);
            }
        }
        else
        {
            if (u_loading != null)
            {
                u_loading.SetActive(false);
            }

            // Empty seat: the container is hidden first, so the SetCharmCount below only sets
            // hidden text for seats above 2. It shows the badge only for seat 2, via its "主持"
            // title.
            u_CharmContainer.SetActive(false);
            u_CharmContainerBg.SetSprite("meili");
            u_Name.SetText("虚位以待");
            u_Name.color = _transparentColor;
            SetCharmCount(pos, 0);
            Utils.SafeActive(u_HeadIcon.gameObject, false);
            u_Join.SetActive(true);
        }
    }

    /// <summary>
    /// KTV variant. Title priority: owner seat "房主"; a seat TW_KTVMod reports as singer gets "演唱";
    /// an open mic while any singer uid is positive gets "合唱"; otherwise the badge hides.
    /// </summary>
    public void SetKTVSongRoomItem(int pos, bool isOnshow = false)
    {
        m_Pos = pos;
        u_Btn.value = pos;
        u_BtnSingerControl.value = pos;

        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);
        // The seat's uid is cast to uint before the mic-open lookup.
        var wheatUid = (uint)TW_RoomMod.Inst.GetWheatUid(pos);
        var singerIsListener = TW_KTVMod.Inst.IsSinger(pos);
        var singerIsOpenMic = TW_RoomMod.Inst.IsMicOpen(wheatUid);
        var singerUid = TW_KTVMod.Inst.GetSingerUid();
        
        var isJoin = TW_RoomMod.Inst.m_WheatList.ContainsKey(pos);
        Utils.SafeActive(u_Mask, isJoin);
        Utils.SafeActive(u_HeadVolume, false);
        if (isJoin)
        {
            WheatResponse player = TW_RoomMod.Inst.m_WheatList[pos];
            if (u_loading != null)
            {
                u_loading.SetActive(true);
                u_Icon.color = Color.clear;
            }
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(player.avatar, u_Icon, () =>
            {
                if (u_loading != null)
                {
                    u_loading.SetActive(false); 
                }
                u_Icon.color = Color.white;
                AutoSetSvgaSize();
            });
            u_Name.SetText(StringUtil.InterceptPlaces(player.nickname, 8));
            u_Name.color = _fullColor;
            u_CharmContainerBg.SetSprite("meili");
            if (pos == ownerPos)
            {
                u_CharmContainer.SetActive(true);
                SetCharmTitle("房主");
            }
            else if (singerIsListener)
            {
                u_CharmContainer.SetActive(true);
                u_CharmContainerBg.SetSprite("singer_bg");
                SetCharmTitle("演唱");
            }
            else if (singerIsOpenMic && singerUid > 0)
            {
                u_CharmContainer.SetActive(true);
                SetCharmTitle("合唱");
            }
            else
            {
                u_CharmContainer.SetActive(false);
            }

            Utils.SafeActive(u_Join, false);
            bool isHasHead = !string.IsNullOrEmpty(player.heads);
            Utils.SafeActive(u_HeadIcon, isHasHead);
            if (isHasHead)
            {
                u_HeadIcon.PlaySvga(player.heads, null, 0);
            }
        }
        else
        {
            if (u_loading != null)
            {
                u_loading.SetActive(false);
            }

            u_CharmContainer.SetActive(false);
            u_CharmContainerBg.SetSprite("meili");
            u_Name.SetText("虚位以待");
            u_Name.color = _transparentColor;
            SetCharmCount(pos, 0);
            Utils.SafeActive(u_HeadIcon.gameObject, false);
            u_Join.SetActive(true);
        }
    }

    /// <summary>
    /// Auction layout by seat. Seats 0 and 2 get the full tile with name, join, badge and head
    /// frame. Seat 1 shows name and head frame only, and seats 3 to 5 the name alone. Other
    /// positions fall through the switch and only get the name color.
    /// </summary>
    public void SetAuctionWheatItem(int pos, bool isOnshow = false)
    {
        m_Pos = pos;
        u_Btn.value = pos;

        var isJoin = TW_RoomMod.Inst.m_WheatList.ContainsKey(pos);
        Utils.SafeActive(u_Mask, isJoin);
        Utils.SafeActive(u_HeadVolume.gameObject, false);
        var info = isJoin ? TW_RoomMod.Inst.m_WheatList[pos] : null;
        // The spinner shows for an occupied seat; the LoadGif callback hides it and resizes the
        // frames.
        u_loading.SetActive(isJoin);
        if (isJoin)
        {
            HttpLoad.inst.LoadGif(info.avatar, u_Icon, () =>
            {
                if (u_loading != null)
                {
                    u_loading.SetActive(false); 
                }

                AutoSetSvgaSize();
            }, false);
        }

        switch (pos)
        {
            case 0:
            case 2:
                u_Name.SetText(isJoin ? Utils.SubString(info.nickname, 8) : "虚位以待");
                u_Join.SetActive(!isJoin);
                u_CharmContainerBg.gameObject.SetActive(true);
                SetCharmTitle(pos == 2? "主持" : "嘉宾");
                // Badge tint is white on seat 2 and RGB (127, 71, 255) on seat 0.
                u_CharmContainerBg.color = pos == 2 ? new Color32(255, 255, 255, 255) : new Color32(127, 71, 255, 255);
                Utils.SafeActive(u_HeadIcon.gameObject, isJoin && !string.IsNullOrEmpty(info.heads));
                // activeSelf is read right after SafeActive, so the head frame plays only when it
                // was just shown.
                if (u_HeadIcon.gameObject.activeSelf)
                    u_HeadIcon.PlaySvga(info.heads, null, 0);
                break;
            case 1:
                if (isJoin)
                {
                    u_Name.gameObject.SetActive(true);
                    u_Name.SetText(Utils.SubString(info.nickname, 8));
                }
                else
                {
                    u_Name.gameObject.SetActive(false);
                }

                Utils.SafeActive(u_HeadIcon.gameObject, isJoin && !string.IsNullOrEmpty(info.heads));
                if (u_HeadIcon.gameObject.activeSelf)
                    u_HeadIcon.PlaySvga(info.heads, null, 0);
                u_Join.SetActive(false);
                u_CharmContainerBg.gameObject.SetActive(false);
                break;
            case 3:
            case 4:
            case 5:
                Utils.SafeActive(u_HeadIcon.gameObject, false);
                if (isJoin)
                {
                    u_Name.gameObject.SetActive(true);
                    u_Name.SetText(Utils.SubString(info.nickname, 8));
                }
                else
                {
                    u_Name.gameObject.SetActive(false);
                }

                u_Join.SetActive(false);
                u_CharmContainerBg.gameObject.SetActive(false);
                break;
        }

        // Only seat 1 moves its name, to y -20; other seats keep whatever position the name
        // already had.
        if (pos == 1)
        {
            u_Name.rectTransform.anchoredPosition = new Vector2(0, -20);
        }

        u_Name.color = isJoin ? _fullColor : _transparentColor;
    }

    /// <summary>
    /// Chorus seat refresh. The icon itself is hidden on empty seats. Titles: seat 2 gets "主持"
    /// unless isBackupSinger is true, seat 3 gets "嘉宾", and any other seat gets an empty title that
    /// hides the badge.
    /// </summary>
    public void SetChorusItem(int pos, bool isBackupSinger = false)
    {
        m_Pos = pos;
        u_Btn.value = pos;

        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var singerPos);

        var isJoin = TW_RoomMod.Inst.m_WheatList.ContainsKey(pos);
        Utils.SafeActive(u_Mask, isJoin);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_CharmContainer, true);
        Utils.SafeActive(u_Icon, isJoin);

        var charmTitle = pos == 2 && !isBackupSinger ? "主持" : (pos == 3 ? "嘉宾"  : String.Empty);
        SetCharmTitle(charmTitle);

        var isHasHead = false;
        if (isJoin)
        {
            WheatResponse player = TW_RoomMod.Inst.m_WheatList[pos];
            u_loading.SetActive(true);
            u_Icon.color = Color.clear;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(player.avatar, u_Icon, () =>
            {
                u_loading.SetActive(false); 
                u_Icon.color = Color.white;
                AutoSetSvgaSize();
            });
            u_Name.SetText(Utils.SubString(player.nickname, 8));
            u_Join.SetActive(false);
            u_Name.color = _fullColor;
            isHasHead = !string.IsNullOrEmpty(player.heads);
            Utils.SafeActive(u_HeadIcon.gameObject, isHasHead);
            int iHeadPlayTimes = player.head_play == 3 ? -1 : player.head_play == 2 ? 1 : 0;
            u_HeadIcon.PlaySvga(player.heads, null, iHeadPlayTimes);
            
            Utils.SafeActive(u_Prepare, player.is_prepare != 0);

            // Seat 2 uses the "meili" background; every other occupied seat uses "singer_bg".
            u_CharmContainerBg.SetSprite(pos == 2 ? "meili" : "singer_bg");
        }
        else
        {
            if (u_Prepare != null)
            {
                u_Prepare.SetActive(false);
            }

            u_loading.SetActive(false);
            
            // Placeholder name: "暂无嘉宾" for seat 3, "暂无主持" for seat 2, empty for the rest.
            var defaultText = pos == 3 ? "暂无嘉宾" : pos == 2 ? "暂无主持" : String.Empty;
            u_Name.SetText(defaultText);
            u_Name.color = _transparentColor;
            Utils.SafeActive(u_HeadIcon, false);
            u_Join.SetActive(true);
        }
    }

    /// <summary>
    /// Fills a chorus list entry from a user record rather than a seat. A null record stores -1 as
    /// _Uid and shows the "虚位以待" placeholder. The badge is emptied for every entry and the head
    /// frame stays hidden.
    /// </summary>
    public void SetChorusUserListItem(ChorusUserInfo userInfo)
    {
        var isHasUser = userInfo != null;
        this._Uid = (isHasUser ? userInfo.uid : -1);
        
        Utils.SafeActive(u_Mask, isHasUser);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_CharmContainer, true);
        Utils.SafeActive(u_Icon, isHasUser);

        var charmTitle = String.Empty;
        SetCharmTitle(charmTitle);
        
        if (isHasUser)
        {
            u_loading.SetActive(true);
            u_Icon.color = Color.clear;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(userInfo.avatar, u_Icon, () =>
            {
                u_loading.SetActive(false); 
                u_Icon.color = Color.white;
                AutoSetSvgaSize();
            });
            u_Name.SetText(Utils.SubString(userInfo.nickname, 8));
            u_Join.SetActive(false);
            u_Name.color = _fullColor;
            Utils.SafeActive(u_HeadIcon.gameObject, false);
            Utils.SafeActive(u_Prepare, false);
        }
        else
        {
            if (u_Prepare != null)
            {
                u_Prepare.SetActive(false);
            }

            u_loading.SetActive(false);
            u_Name.SetText("虚位以待");
            u_Name.color = _transparentColor;
            Utils.SafeActive(u_HeadIcon, false);
            u_Join.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the tile as a wait slot, which turns off seat volume checks for it, and lowers the
    /// name to y -12. The charm badge and head frame are hidden. Null data clears the name and
    /// shows the join placeholder.
    /// </summary>
    public void SetAuctionWaitItem(UserInfoResponsedData userInfoResponsedData)
    {
        isWaitPos = true;
        Utils.SafeActive(u_Mask, userInfoResponsedData != null);
        Utils.SafeActive(u_HeadVolume.gameObject, false);
        u_Name.rectTransform.anchoredPosition = new Vector2(0, -12);
        if (u_Charm != null)
        {
            u_CharmContainer.SetActive(false);
        }

        Utils.SafeActive(u_HeadIcon.gameObject, false);
        if (userInfoResponsedData != null)
        {
            Utils.SafeActive(u_loading, true);//等待加载，转圈
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(userInfoResponsedData.avatar, u_Icon, () =>
            {
                Utils.SafeActive(u_loading, false);//加载成功关闭转圈
                AutoSetSvgaSize();
            }, false);
            u_Name.SetText(Utils.SubString(userInfoResponsedData.nickname, 8));
            if (u_Join != null)
            {
                u_Join.SetActive(false);
            }

            Utils.SafeActive(u_Join, false);
        }
        else
        {
            Utils.SafeActive(u_loading, false);
            ((Text)u_Name).text = "";
            Utils.SafeActive(u_Join, true);
        }
    }

    /// <summary>
    /// Game seats above 2 show a 1-based order number, pos - 2, so seat 3 shows "1". Seat 0 is
    /// titled "惩罚位".
    /// </summary>
    public void SetGameRoomItem(int pos, bool isOnshow = false)
    {
        SetItem(pos, isOnshow);

        if (pos > 2)
        {
            u_indexContainer.SetActive(true);
            u_indexNum.SetText($"{pos - 2}");
        }
        else if (pos == 0)
        {
            u_CharmContainer.SetActive(true);
            SetCharmTitle("惩罚位");
        }
    }

    /// <summary>
    /// National game seats above 2 get "嘉宾" with the same RGB (127, 71, 255) tint as auction seat
    /// 0.
    /// </summary>
    public void SetGameRoomNationnalItem(int pos, bool isOnshow = false)
    {
        SetItem(pos, isOnshow);

        if (pos > 2)
        {
            SetCharmTitle("嘉宾");
            u_CharmContainerBg.color = new Color32(127, 71, 255, 255);
        }
    }

    /// <summary>
    /// Loops two linear half-turns of 0.5 s each, one full turn per second, without end.
    /// SetUpdate(true) makes it ignore Time.timeScale. A null transform, or one already tweening,
    /// is left alone.
    /// </summary>
    public void playRotation(Transform tag)
    {
        if (tag == null)
            return;

        if (DOTween.IsTweening(tag))
        {
            return;
        }

        // Rotation is reset first, so each loop starts from zero.
        tag.localRotation = Quaternion.Euler(0, 0, 0);
        Sequence rotationSequence = DOTween.Sequence();
        rotationSequence.Append(tag.DOLocalRotate(new Vector3(0, 0, -180), 0.5f).SetEase(Ease.Linear))
            .Append(tag.DOLocalRotate(new Vector3(0, 0, -360), 0.5f).SetEase(Ease.Linear)).SetLoops(-1)
            .SetUpdate(true)
            .Pause();
        rotationSequence.Play();
    }

    /// <summary>
    /// Empty per-frame hooks that derived classes may override.
    /// </summary>
    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {
    }

    /// <summary>
    /// Shows the current singer's seat. It indexes m_WheatList directly, so the singer seat must be
    /// occupied. The singer control shows unless the singer is also the owner.
    /// </summary>
    public void SetSingerItem()
    {
        int pos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
        m_Pos = pos;
        
        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);

        Utils.SafeActive(u_Mask, true);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_BtnSingerControl, pos != ownerPos);
        
        WheatResponse info = TW_RoomMod.Inst.m_WheatList[pos];
        // AutoSetSvgaSize is the load callback, so frames resize once the avatar arrives.
        HttpLoad.inst.LoadGif(info.avatar, u_Icon, AutoSetSvgaSize, false);
        u_Name.SetText(info.nickname);
        SetCharmTitle("演唱");
        Utils.SafeActive(u_HeadIcon.gameObject, !string.IsNullOrEmpty(info.heads));
        u_HeadIcon.PlaySvga(info.heads, null, 0);
    }

    public void SetKTVSingerItem(int singerUid, bool show)
    {
        // A uid of -1, or show set to false, hides the tile's content, keeps the "演唱" title and
        // marks it as a wait slot so volume messages are ignored.
        if (singerUid == -1 || !show)
        {
            isWaitPos = true;
            Utils.SafeActive(u_Mask, false);
            Utils.SafeActive(u_HeadVolume, false);
            Utils.SafeActive(u_BtnSingerControl, false);
            u_BtnSingerControl.gameObject.SetActive(false);
            Utils.SafeActive(u_HeadIcon.gameObject, false);
            Utils.SafeActive(u_Name.gameObject, false);
            SetCharmTitle("演唱");
            return;
        }
        
        isWaitPos = false;
        // The singer uid is mapped to a seat through GetWheatPos, and that seat must exist in
        // m_WheatList for the lookup below.
        int pos = TW_RoomMod.Inst.GetWheatPos(singerUid);
        m_Pos = pos;

        TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var ownerUid, out var ownerPos);

        Utils.SafeActive(u_Mask, true);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_BtnSingerControl, false);

        WheatResponse info = TW_RoomMod.Inst.m_WheatList[pos];
        HttpLoad.inst.LoadGif(info.avatar, u_Icon, AutoSetSvgaSize, false);
        Utils.SafeActive(u_Name.gameObject, true);
        u_Name.SetText(info.nickname);
        SetCharmTitle("演唱");
        Utils.SafeActive(u_HeadIcon.gameObject, !string.IsNullOrEmpty(info.heads));
        u_HeadIcon.PlaySvga(info.heads, null, 0);
    }
}
