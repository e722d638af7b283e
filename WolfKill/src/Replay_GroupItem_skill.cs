/*
 * Renders one replay action row: the acting players on the left, an arrow and the skill text in
 * the middle, and one to three targets on the right. SetData stores the OneReplayData and routes
 * it. Negative skill ids and police votes go through RefreshUI's per-id handlers, normal and PK
 * votes get a fixed vote layout, skill-box picks go to SetSkillBoxGetSkill, and everything else
 * goes to SetNormalSkill. SetTrailSkillData is a separate entry point for trial votes and does not
 * touch replayData. Icons and strings come from the ConfParam, ConfStrDictionary and
 * ConfTableRoleSkill tables, and a wolf-camp first attacker turns the arrow and skill text red.
 */
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;

public class Replay_GroupItem_skill : MonoBehaviour
{
    public Replay_playerItem playerLeft1;
    public Replay_playerItem playerLeft2;
    public Replay_playerItem playerRight1;
    public Replay_playerItem playerRight2;
    public Replay_playerItem playerLittleRight1;
    public Replay_playerItem playerLittleRight2;
    public Replay_playerItem playerLittleRight3;
    public UIText skillName;
    public UIText skillNameResult;
    public UIImage arraw;

    public Transform doubleTarget;
    public Transform threeTarget;
    public Transform threePlayerArea;

    /// <summary>
    /// Hex colours passed to CommonUIUtils.SetColor: the first for wolf-camp attackers, the second
    /// for everyone else.
    /// </summary>
    private string color_wolf = "BB5858";
    private string color_default = "977C37";

    /// <summary>
    /// Set by SetData before any routing. RefreshUI and every DealItemSkill_ handler read their
    /// input only from this field.
    /// </summary>
    private OneReplayData replayData;

    /// <summary>
    /// Resets the arrow to grey first, so handlers that never set it show a neutral arrow. Ids -2,
    /// -3 and -5 through -14 have dedicated handlers. Any other value falls to
    /// DealItemSkillDefault, including -4, -1 and police-vote rows with a non-negative id.
    /// </summary>
    private void RefreshUI()
    {
        //初始化样式
        arraw.SetSprite("replay_arraw_grey");
        switch (replayData.skillID)
        {
            //警长处理
            case -2:
                DealItemSkill_2();
                break;
            case -3:
                DealItemSkill_3();
                break;

            case -5:
                DealItemSkill_5();
                break;
            case -6:
                DealItemSkill_6();
                break;
            case -7:
                DealItemSkill_7();
                break;
            case -8:
                DealItemSkill_8();
                break;
            case -9:
                DealItemSkill_9();
                break;
            case -10:
                DealItemSkill_10();
                break;


            case -11:
                DealItemSkill_11();
                break;
            case -12:
                DealItemSkill_12();
                break;
            case -13:
                DealItemSkill_13();
                break;
            case -14:
                DealItemSkill_14();
                break;

            default:
                DealItemSkillDefault();
                break;
        }
    }

    /// <summary>
    /// Both sides use fixed ConfParam icons, and nothing is read from replayData.
    /// </summary>
    private void DealItemSkill_2()
    {

        playerLeft1.SetIcon(ConfParam.Get(98).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190010).str, color_default);
        playerRight2.SetIcon(ConfParam.Get(99).value, true);
    }
    /// <summary>
    /// Indexes skillTarget[0] directly, so the list must not be empty. The target's own roleId is
    /// shown, unlike SetHeadIcon_R2, which prefers changeRoleId.
    /// </summary>
    private void DealItemSkill_3()
    {
        playerLeft1.SetIcon(ConfParam.Get(98).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190009).str, color_default);
        playerRight2.SetIcon(replayData.skillTarget[0].iconStr, false);
        playerRight2.SetSeatIndex(replayData.skillTarget[0].seatID);
        playerRight2.SetIdentity(replayData.skillTarget[0].roleId, true);
    }
    /// <summary>
    /// Same left icon as -2 and -3 with a different string, and the target goes through
    /// SetHeadIcon_R2.
    /// </summary>
    private void DealItemSkill_5()
    {
        playerLeft1.SetIcon(ConfParam.Get(98).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190008).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }
    /// <summary>
    /// Handlers -6 and -7 differ from -5 only in their ConfParam icon and string id.
    /// </summary>
    private void DealItemSkill_6()
    {
        playerLeft1.SetIcon(ConfParam.Get(117).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190070).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }

    private void DealItemSkill_7()
    {
        playerLeft1.SetIcon(ConfParam.Get(116).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190053).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }
    /// <summary>
    /// Handlers -8, -9, -10, -12 and -13 show the real attacker on the left, so both attacker[0]
    /// and skillTarget[0] must exist. Only -8 switches the arrow to red, whatever the attacker's
    /// camp.
    /// </summary>
    private void DealItemSkill_8()
    {
        SetIcon(playerLeft1, replayData.attacker[0]);
        playerLeft1.SetSeatIndex(replayData.attacker[0].seatID);
        playerLeft1.SetIdentity(replayData.attacker[0].roleId, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190069).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
        arraw.SetSprite("replay_arraw_red");
    }
    private void DealItemSkill_9()
    {
        SetIcon(playerLeft1, replayData.attacker[0]);
        playerLeft1.SetSeatIndex(replayData.attacker[0].seatID);
        playerLeft1.SetIdentity(replayData.attacker[0].roleId, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160172).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }
    private void DealItemSkill_10()
    {
        SetIcon(playerLeft1, replayData.attacker[0]);
        playerLeft1.SetSeatIndex(replayData.attacker[0].seatID);
        playerLeft1.SetIdentity(replayData.attacker[0].roleId, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160177).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }

    /// <summary>
    /// Reads voteTarget's fields directly rather than through SetHeadIcon_R2, so changeRoleId is
    /// not applied and voteTarget must be set.
    /// </summary>
    private void DealItemSkill_11()
    {
        playerLeft1.SetIcon(ConfParam.Get(97).value, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160178).str, color_default);

        playerRight2.SetIcon(replayData.voteTarget.iconStr, false);
        playerRight2.SetSeatIndex(replayData.voteTarget.seatID);
        playerRight2.SetIdentity(replayData.voteTarget.roleId, true);
    }
    private void DealItemSkill_12()
    {
        SetIcon(playerLeft1, replayData.attacker[0]);
        playerLeft1.SetSeatIndex(replayData.attacker[0].seatID);
        playerLeft1.SetIdentity(replayData.attacker[0].roleId, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160182).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }
    private void DealItemSkill_13()
    {
        SetIcon(playerLeft1, replayData.attacker[0]);
        playerLeft1.SetSeatIndex(replayData.attacker[0].seatID);
        playerLeft1.SetIdentity(replayData.attacker[0].roleId, true);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160183).str, color_default);
        SetHeadIcon_R2(replayData.skillTarget[0]);
    }
    /// <summary>
    /// Uses SetPlayer for both sides, so attacker[0] and skillTarget[0] are both required, and
    /// their seat-based icons come from SetIcon.
    /// </summary>
    private void DealItemSkill_14()
    {
        //ui上的箭头不需要显隐，只要颜色变灰
        arraw.SetSprite("replay_arraw_grey2");
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10160175).str, color_default);
        SetPlayer(playerLeft1, replayData.attacker[0]);
        SetPlayer(playerRight2, replayData.skillTarget[0]);
    }
    /// <summary>
    /// Fallback for unlisted negative ids and police votes. It shows voteTarget, or the placeholder
    /// icon from SetHeadIcon_R2 when voteTarget is null.
    /// </summary>
    private void DealItemSkillDefault()
    {
        playerLeft1.SetIcon(ConfParam.Get(98).value, true);
        SetHeadIcon_R2(replayData.voteTarget);
        skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190008).str, color_default);
    }
    /// <summary>
    /// With null data, only the ConfParam placeholder icon is set, and seat and identity keep their
    /// previous values. Otherwise a non-zero changeRoleId replaces roleId. Example: roleId 5 with
    /// changeRoleId 12 shows identity 12, and changeRoleId 0 shows 5.
    /// </summary>
    private void SetHeadIcon_R2(ReplayPlayerData playerData)
    {
        if (playerData == null)
        {
            playerRight2.SetIcon(ConfParam.Get(115).value, true);
            return;
        }
        playerRight2.SetIcon(playerData.iconStr, false);
        playerRight2.SetSeatIndex(playerData.seatID);
        int roleId = playerData.roleId;

        if (playerData.changeRoleId != 0)
        {
            roleId = playerData.changeRoleId;
        }

        playerRight2.SetIdentity(roleId, true);
    }

    /// <summary>
    /// playerRight2 is switched on before routing, so every branch starts with the main target slot
    /// visible. Negative ids are checked first, so a negative-id vote row never reaches the vote
    /// branches below.
    /// </summary>
    public void SetData(OneReplayData data)
    {
        replayData = data;
        playerRight2.gameObject.SetActive(true);

        // 先处理内部定义的特殊技能
        if (data.skillID < 0)
        {
            RefreshUI();
            return;
        }

        // Police votes skip the vote layout below and go to RefreshUI. With a non-negative
        // skillID, that means DealItemSkillDefault.
        if (data.replayType == EReplayType.VOTE_POLICE || data.replayType == EReplayType.VORE_PLLICE_PK)
        {
            RefreshUI();
            return;
        }
        else if (data.replayType == EReplayType.VOTE_NORMAL || data.replayType == EReplayType.VOTE_PK)
        {
            // 白天投票+1
            playerLeft1.SetIcon(ConfParam.Get(97).value, true);
            // Normal and PK votes show a fixed left icon and string, with the voted player drawn
            // through SetHeadIcon_R2.
            skillName.text = CommonUIUtils.SetColor(ConfStrDictionary.Get(10190012).str, color_default);
            SetHeadIcon_R2(data.voteTarget);
            return;
        }
        else if (data.replayType == EReplayType.SKILL_BOX_GET_SKILL)
        {
            SetSkillBoxGetSkill(data);
            return;
        }
        else
        {
            SetNormalSkill(data);
        }
    }

    /// <summary>
    /// Returns with nothing drawn when there is no attacker, because every later step indexes
    /// attacker[0]. The arrow is red when the first attacker passes IsWolfCamp and grey otherwise.
    /// </summary>
    private void SetNormalSkill(OneReplayData data)
    {
        //没有支持角色时无法继续下面
        if (data.attacker.Count == 0)
        {
            return;
        }

        bool setRed = IsWolfCamp(data.attacker[0]);
        //1、阵营显示（箭头颜色）
        arraw.SetSprite(setRed ? "replay_arraw_red" : "replay_arraw_grey");

        //2、支持角色
        SetAttackerGroup(data);

        //3、使用技能的目标角色
        SetTargetPlayerGroup(data);

        //4、技能描述
        SetSkillDes(data);

        //5、Arrow
        SetSkillArrowLength(data);
    }

    /// <summary>
    /// Works like SetNormalSkill, except the arrow is always grey and the right slot shows the
    /// skill's box icon and name icon instead of a player. If data.skillID has no
    /// ConfTableRoleSkill row, the text and arrow width are left untouched.
    /// </summary>
    private void SetSkillBoxGetSkill(OneReplayData data)
    {
        //没有支持角色时无法继续下面
        if (data.attacker.Count == 0)
        {
            return;
        }

        //1、阵营显示（箭头颜色）
        arraw.SetSprite("replay_arraw_grey");

        //2、支持角色
        SetAttackerGroup(data);

        //3、使用技能的目标角色
        ConfTableRoleSkill conf = ConfTableRoleSkill.Get(data.skillID);
        if (conf == null)
        {
            return;
        }
        playerRight2.SetIcon(conf.boxSkillReplayIcon, true);
        playerRight2.SetSkillNameIcon(conf.boxSkillReplayNameIcon, true);
        skillName.text = CommonUIUtils.SetColor(WkStrHelper.GetSafeStr(10190082), GetColor(data));

        //5、Arrow
        SetSkillArrowLength(data);
    }

    /// <summary>
    /// Shows at most two attackers, and any later entries are ignored. playerLeft2 is hidden when
    /// there is only one attacker.
    /// </summary>
    private void SetAttackerGroup(OneReplayData data)
    {
        if (data.attacker.Count > 0)
        {
            SetPlayer(playerLeft1, data.attacker[0]);
        }
        if (data.attacker.Count > 1)
        {
            playerLeft2.gameObject.SetActive(true);
            SetPlayer(playerLeft2, data.attacker[1]);
        }
        else
        {
            playerLeft2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the main slot with target 0. Ids found in ConfigClient.kReplaySpecialSkillDic go to
    /// DealSpecialReplaySkill instead, and the looked-up value is not used. Example: with 2
    /// targets, playerRight1 gets target 0 and playerRight2 gets target 1, overwriting the slot
    /// filled here. With 3 targets, both large slots are hidden and the three small slots are used.
    /// With 4 or more, the two-target layout shows only the first two targets.
    /// </summary>
    private void SetTargetPlayerGroup(OneReplayData data)
    {
        int count = data.skillTarget.Count;
        if (count > 0)
        {
            string des = "";
            if (ConfigClient.kReplaySpecialSkillDic.TryGetValue(data.skillID, out des))
            {
                DealSpecialReplaySkill(data.skillID, playerRight2, data.skillTarget[0]);
            }
            else
            {
                SetPlayer(playerRight2, data.skillTarget[0]);
            }
        }

        bool hasRightTarget1 = count > 1;
        bool hasRightTarget3 = count == 3;
        playerRight1.gameObject.SetActive(hasRightTarget1);
        threePlayerArea.gameObject.SetActive(hasRightTarget3);
        playerLittleRight1.gameObject.SetActive(hasRightTarget3);
        playerLittleRight2.gameObject.SetActive(hasRightTarget3);
        playerLittleRight3.gameObject.SetActive(hasRightTarget3);

        if (!hasRightTarget1)
        {
            return;
        }

        // For tables that RoomMod reports as Bct, looked up through DlgWkReplay._ins, both
        // connector images are hidden and the plain arrow stays visible.
        if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct(DlgWkReplay._ins.ReplayData.tableId))
        {
            doubleTarget.gameObject.SetActive(false);
            threeTarget.gameObject.SetActive(false);
            arraw.gameObject.SetActive(true);
        }
        else
        {
            if (hasRightTarget3)
            {
                doubleTarget.gameObject.SetActive(false);
                threeTarget.gameObject.SetActive(true);
                arraw.gameObject.SetActive(false);
                // In the three-target case, only skill 10761 gets a ConfParam image name, and
                // every other id keeps the initial value.
                string midName = "";
                if (data.skillID == 10761)
                {
                    midName = ConfParam.Get(129).value;
                }
                var threeTargetMidName = threeTarget.GetChild(0).GetComponent<UIImage>();
                threeTargetMidName.SetSprite(midName);
                threeTargetMidName.SetNativeSize();
            }
            else
            {
                // 初始化
                doubleTarget.gameObject.SetActive(true);
                threeTarget.gameObject.SetActive(false);
                arraw.gameObject.SetActive(false);
                // Ids 30772 and 10144 share the same ConfParam entry, and ids without a case keep
                // the initial value.
                string midName = "";

                switch (data.skillID)
                {
                    case 30412:
                        midName = ConfParam.Get(119).value;
                        break;
                    case 30441:
                        midName = ConfParam.Get(118).value;
                        break;
                    case 40503:
                        midName = ConfParam.Get(124).value;
                        break;
                    case 10532:
                        midName = ConfParam.Get(123).value;
                        break;
                    case 10601:
                        midName = ConfParam.Get(125).value;
                        break;
                    case 30772:
                        midName = ConfParam.Get(130).value;
                        break;
                    case 10761:
                        midName = ConfParam.Get(129).value;
                        break;
                    case 10144:
                        midName = ConfParam.Get(130).value;
                        break;
                }

                // The connector image is the first child of doubleTarget and is resized to its
                // sprite's native size.
                var doubleTargetMidName = doubleTarget.GetChild(0).GetComponent<UIImage>();
                doubleTargetMidName.SetSprite(midName);
                doubleTargetMidName.SetNativeSize();
            }
        }

        // Slots are filled after the layout choice, so the three-target case can hide the large
        // slots that the count checks left active.
        if (hasRightTarget3)
        {
            playerRight1.gameObject.SetActive(false);
            playerRight2.gameObject.SetActive(false);
            SetPlayer(playerLittleRight1, data.skillTarget[0]);
            SetPlayer(playerLittleRight2, data.skillTarget[1]);
            SetPlayer(playerLittleRight3, data.skillTarget[2]);
        }
        else
        {
            SetPlayer(playerRight1, data.skillTarget[0]);
            SetPlayer(playerRight2, data.skillTarget[1]);
        }
    }

    /// <summary>
    /// Only skill 20682 has a case, which shows a ConfParam icon in place of the target. For other
    /// ids in the special dictionary the slot stays unchanged, and the data argument is never read.
    /// </summary>
    private void DealSpecialReplaySkill(int skillID, Replay_playerItem item, ReplayPlayerData data)
    {
        switch (skillID)
        {
            case 20682:
                item.gameObject.SetActive(true);
                item.SetIcon(ConfParam.Get(126).value, true);
                break;
        }
    }

    /// <summary>
    /// Most ids show the skill's skillReviewName. The listed ids add a detail derived from
    /// data.param: another skill's buttonStr or skillReviewName, a role name, or, for 40581, one of
    /// two fixed labels chosen by param == 1001. Ids 30371 and 40581 put that detail on a new line.
    /// Both texts take the first attacker's camp colour, and skillNameResult shows data.param2.
    /// </summary>
    private void SetSkillDes(OneReplayData data)
    {
        string des = "";
        switch (data.skillID)
        {
            case 10131:
                des = string.Format("{0}({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleSkill.Get(data.param).buttonStr);
                break;
            case 10701:
                des = string.Format("{0}({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleSkill.Get(data.param).buttonStr);
                break;
            case 30371:
                des = string.Format("{0}\n({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleBase.Get(data.param).name);
                break;
            case 40581:
                des = string.Format("{0}\n({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, data.param == 1001 ? "身体" : "语言");
                break;
            case 10591:
                des = string.Format("{0}({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleSkill.Get(data.param).skillReviewName);
                break;
            case 30661:
                des = string.Format("{0}({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleSkill.Get(data.param).buttonStr);
                break;
            case 10801:
                des = string.Format("{0}({1})", ConfTableRoleSkill.Get(data.skillID).skillReviewName, ConfTableRoleSkill.Get(data.param).buttonStr);
                break;
            default:
                des = ConfTableRoleSkill.Get(data.skillID).skillReviewName;
                break;
        }
        skillName.text = CommonUIUtils.SetColor(des, GetColor(data));
        skillNameResult.text = CommonUIUtils.SetColor(data.param2, GetColor(data));
    }

    /// <summary>
    /// The arrow is 153 wide when either side has more than one player and 336 when both sides have
    /// at most one.
    /// </summary>
    private void SetSkillArrowLength(OneReplayData data)
    {
        var layoutEvent = arraw.GetComponent<LayoutElement>();
        if (data.attacker.Count > 1 || data.skillTarget.Count > 1)
        {
            layoutEvent.preferredWidth = 153;
        }
        else
        {
            layoutEvent.preferredWidth = 336;
        }
    }

    /// <summary>
    /// Activates the slot and fills its icon, seat and identity, so data must not be null.
    /// </summary>
    private void SetPlayer(Replay_playerItem playerItem, ReplayPlayerData data)
    {
        playerItem.gameObject.SetActive(true);
        SetIcon(playerItem, data);
        playerItem.SetSeatIndex(data.seatID);
        playerItem.SetIdentity(data.roleId, true);
    }

    /// <summary>
    /// A seatID above 0 uses the player's own icon. -2 uses one ConfParam icon, and any other value
    /// (0, -1 or below -2) uses another.
    /// </summary>
    private void SetIcon(Replay_playerItem item, ReplayPlayerData player)
    {
        if (player.seatID > 0)
        {
            item.SetIcon(player.iconStr, false);
        }
        else if (player.seatID == -2)
        {
            item.SetIcon(ConfParam.Get(97).value, true);
        }
        else
        {
            string str_icon = ConfParam.Get(96).value;
            item.SetIcon(str_icon, true);
        }
    }

    /// <summary>
    /// A player counts as wolf camp when its positive roleId is a wolf-camp role according to
    /// BattleReplayMod, or when seatID is -1, whatever the role. Example: roleId 0 with seatID -1
    /// returns true, while roleId 0 with seatID 3 returns false.
    /// </summary>
    private bool IsWolfCamp(ReplayPlayerData data)
    {
        bool isWolf = false;
        if (data.roleId > 0)
        {
            isWolf = IxsaRa.Singleton<BattleReplayMod>.Inst.IsWolfCampType(data.roleId);
        }

        return isWolf || data.seatID == -1;
    }

    /// <summary>
    /// Indexes attacker[0]. Both callers, SetSkillDes and SetSkillBoxGetSkill, are reached only
    /// after an attacker-count check.
    /// </summary>
    private string GetColor(OneReplayData data)
    {
        if (!IsWolfCamp(data.attacker[0]))
        {
            return color_default;
        }

        return color_wolf;
    }

    /// <summary>
    /// Draws a trial vote from TrialVote alone: the warden on the left, the tried player on the
    /// right, and one of two fixed labels chosen by vote.Result. Both players are looked up by seat
    /// in BattleReplayMod and passed to SetPlayer, so each lookup must return data.
    /// </summary>
    public void SetTrailSkillData(TrialVote vote)
    {
        var attacker = IxsaRa.Singleton<BattleReplayMod>.Inst.GetReplayPlayerData(vote.WardenSeatId);
        var target = IxsaRa.Singleton<BattleReplayMod>.Inst.GetReplayPlayerData(vote.TrialSeatId);

        SetPlayer(playerLeft1, attacker);

        SetPlayer(playerRight2, target);

        playerRight1.gameObject.SetActive(false);
        doubleTarget.gameObject.SetActive(false);

        skillName.text = CommonUIUtils.SetColor(vote.Result ? "断罪" : "无罪", color_default);
    }
}
