/*
 * Builds one day or night section of the replay timeline. SetData sets a coloured title and a
 * background, then adds child entries under groupRoot in the order the data lists them: skill
 * rows, vote groups, trial-vote groups and result cards. It finishes by forcing a layout rebuild.
 * SetItem and SetTrailVoteItem fill vote groups by cloning one ticket row per voter group into a
 * container. Game-over type, last day and the winning or surrendering camp come from the
 * BattleReplayMod instance and decide whether an end card is added. Children are only added and
 * never cleared, so a second SetData call on the same instance would duplicate the entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WolfKill;
using WolfKill.Config;

public class Replay_GroupItem_day : MonoBehaviour
{
    public UIText uiText;
    public UIImage titleBg;
    public Replay_playerItem itemPrefab;
    public Transform groupRoot;
    public Transform groupRoot_ticket;

    public Replay_GroupItem_skill replay_GroupItem_Skill;
    public Replay_GroupItem_Ticket replay_GroupItem_Ticket;
    public Replay_GroupItem_TicketPK replay_GroupItem_Ticket_PK;
    public UIImage uiResult;

    /// <summary>
    /// night picks both the title string id and the data list, and day is inserted into the title
    /// format. Example: night false and day 3 formats string 10190036 with 3 and colours it FFFBD7.
    /// </summary>
    public void SetData(bool night, OneDayData oneDayData, int day)
    {
        uiText.text = night ? CommonUIUtils.SetColor(string.Format(WkStrHelper.GetSafeStr(10190037), day), "DDFCFF") : CommonUIUtils.SetColor(string.Format(WkStrHelper.GetSafeStr(10190036), day), "FFFBD7");
        titleBg.SetSprite(night ? "replay_night" : "replay_day");

        if (night)
        {
            // Every night entry is drawn as a skill row, with no filtering by replayType.
            List<OneReplayData> attackDatas = oneDayData.attackDatas_night;
            for (int i = 0; i < attackDatas.Count; i++)
            {
                var item = GameObject.Instantiate<Replay_GroupItem_skill>(replay_GroupItem_Skill, groupRoot);
                item.gameObject.SetActive(true);
                item.SetData(attackDatas[i]);
            }

            // The trial vote container is a clone of groupRoot_ticket and appears after all night
            // skill rows.
            if (oneDayData.TrialVoteData != null)
            {
                var tickParent = GameObject.Instantiate<Transform>(groupRoot_ticket, groupRoot);
                tickParent.gameObject.SetActive(true);
                SetTrailVoteItem(oneDayData.TrialVoteData.YesSeatIds, oneDayData.TrialVoteData.NoSeatIds, oneDayData.TrialVoteData.AbandonSeatIds, oneDayData.TrialVoteData, tickParent);
            }

            // 夜晚平安 没有结束夜晚 先展示出来
            if (oneDayData.safeNight == true)
            {
                // The safe-night card comes before any end card, so on a peaceful final night both
                // appear in that order.
                var item = GameObject.Instantiate<UIImage>(uiResult, groupRoot);
                item.gameObject.SetActive(true);
                item.SetSprite("SilentNightCard");
            }

            // 最后一天规则已经走完的情况下，展示小卡片
            if (IxsaRa.Singleton<BattleReplayMod>.Inst.EndInNight && oneDayData.day >= IxsaRa.Singleton<BattleReplayMod>.Inst.GetMaxDay())
            {
                // Reached only when the game ended during a night and this day is the last one or
                // later.
                ShowGameEndCard();
            }
        }
        else
        {
            List<OneReplayData> attackDatas = oneDayData.attackDatas_day;
            for (int i = 0; i < attackDatas.Count; i++)
            {
                // Day entries are dispatched by replayType, and any type not listed here produces
                // no row.
                if (attackDatas[i].replayType == EReplayType.NORMAL_SKILL)
                {
                    var item = GameObject.Instantiate<Replay_GroupItem_skill>(replay_GroupItem_Skill, groupRoot);
                    item.gameObject.SetActive(true);
                    item.SetData(attackDatas[i]);
                }
                else if (attackDatas[i].replayType == EReplayType.VOTE_NORMAL || attackDatas[i].replayType == EReplayType.VOTE_POLICE)
                {
                    var item = GameObject.Instantiate<Transform>(groupRoot_ticket, groupRoot);
                    // The container is hidden when there are neither votes nor abstentions.
                    // SetItem still runs, and with both lists empty it adds nothing.
                    item.gameObject.SetActive(attackDatas[i].voteShows.Count > 0 || attackDatas[i].voteSeatIds_giveUp.Count > 0);
                    SetItem(attackDatas[i], item);
                }
                else if (attackDatas[i].replayType == EReplayType.VORE_BCT_NOMAL)
                {
                    // Same container handling as the normal and police vote case above.
                    var items = GameObject.Instantiate<Transform>(groupRoot_ticket, groupRoot);
                    items.gameObject.SetActive(attackDatas[i].voteShows.Count > 0 || attackDatas[i].voteSeatIds_giveUp.Count > 0);
                    SetItem(attackDatas[i], items);
                }
                else if (attackDatas[i].replayType == EReplayType.VOTE_PK || attackDatas[i].replayType == EReplayType.VORE_PLLICE_PK || attackDatas[i].replayType == EReplayType.VORE_BCT_PK)
                {
                    // PK votes get their own wrapper, and the vote rows go under its item root.
                    // VOTE_PK uses one title string, and both other PK types share another.
                    var parent_PK = GameObject.Instantiate<Replay_GroupItem_TicketPK>(replay_GroupItem_Ticket_PK, groupRoot);
                    parent_PK.gameObject.SetActive(true);
                    SetItem(attackDatas[i], parent_PK.GetItemRoot());
                    parent_PK.SetTitle(attackDatas[i].replayType == EReplayType.VOTE_PK ? ConfStrDictionary.Get(10190013).str : ConfStrDictionary.Get(10190011).str);
                }
            }

            // 白天平安 结束白天 展示卡片
            if (oneDayData.safeDay == true)
            {
                // The safe-day card is added after every day entry, and before the end card if one
                // follows.
                var item = GameObject.Instantiate<UIImage>(uiResult, groupRoot);
                item.gameObject.SetActive(true);
                item.SetSprite("SilentDayCard");
            }

            // Unlike the night branch, this check does not consult EndInNight.
            if (oneDayData.day >= IxsaRa.Singleton<BattleReplayMod>.Inst.GetMaxDay())
            {
                ShowGameEndCard();
            }
        }

        // 立即刷新布局
        CommonUIUtils.ForceRebuildLayoutImmediate(groupRoot);
    }

    /// <summary>
    /// Adds one result card, with its sprite chosen by GetGameOverType: -1 gives InvalidCard, 0
    /// gives a victory card by winning camp, 1 gives RestartCard and 2 gives a surrender card by
    /// camp. For camps without a case, or any other type, the card is still shown with the uiResult
    /// template's own sprite.
    /// </summary>
    private void ShowGameEndCard()
    {
        var item = GameObject.Instantiate<UIImage>(uiResult, groupRoot);
        item.gameObject.SetActive(true);
        int gameEndType = IxsaRa.Singleton<BattleReplayMod>.Inst.GetGameOverType();
        if (gameEndType == -1)
        {
            item.SetSprite("InvalidCard");
        }
        else if (gameEndType == 0)
        {
            var winCamp = IxsaRa.Singleton<BattleReplayMod>.Inst.GetWinCamp();
            switch (winCamp)
            {
                case (int)ECampType.WOLF:
                    item.SetSprite("VictoryCard_1");
                    break;
                case (int)ECampType.GOD:
                    item.SetSprite("VictoryCard_2");
                    break;
                case (int)ECampType.FOOL:
                    item.SetSprite("VictoryCard_3");
                    break;
                default:
                    break;
            }
        }
        else if (gameEndType == 1)
        {
            //restart
            item.SetSprite("RestartCard");
        }
        else if (gameEndType == 2)
        {
            //surr
            var surrCamp = IxsaRa.Singleton<BattleReplayMod>.Inst.GetSurrenderCamp();
            switch (surrCamp)
            {
                case (int)ECampType.WOLF:
                    item.SetSprite("SurrenderCard_1");
                    break;
                case (int)ECampType.GOD:
                    item.SetSprite("SurrenderCard_2");
                    break;
            }
        }
    }

    /// <summary>
    /// Each VoteShow gets one ticket row, and the first row gets true as its third argument. The
    /// abstain row gets true only when there were no VoteShow rows, so whenever the group has any
    /// row, exactly one row gets the flag.
    /// </summary>
    private void SetItem(OneReplayData oneData, Transform parent)
    {
        // 投票处理 有投票者
        List<VoteShow> vtShows = oneData.voteShows;
        for (int i = 0; i < vtShows.Count; i++)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_Ticket>(replay_GroupItem_Ticket, parent);
            item.gameObject.SetActive(true);
            item.SetDataVote(oneData, vtShows[i], i == 0);
        }

        // 弃票组
        if (oneData.voteSeatIds_giveUp.Count > 0)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_Ticket>(replay_GroupItem_Ticket, parent);
            item.gameObject.SetActive(true);
            item.SetDataVote_GiveUp(oneData, oneData.voteSeatIds_giveUp, vtShows.Count <= 0);
        }
    }

    /// <summary>
    /// Adds up to three rows in the fixed order yes, no, abstain, passing group kinds 1, 2 and 0.
    /// middleLine is false for the first row added and true for later rows. Example: with no yes
    /// votes, the no row gets false and the abstain row gets true.
    /// </summary>
    private void SetTrailVoteItem(List<int> yesGroup, List<int> noGroup, List<int> abandonGroup, TrialVote trialVoteData, Transform parent)
    {
        bool middleLine = false;
        // 赞成组
        if (yesGroup.Count > 0)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_Ticket>(replay_GroupItem_Ticket, parent);
            item.gameObject.SetActive(true);
            item.SetTrailVote_Group(1, yesGroup, middleLine, trialVoteData);
            middleLine = true;
        }

        // 反抗组
        if (noGroup.Count > 0)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_Ticket>(replay_GroupItem_Ticket, parent);
            item.gameObject.SetActive(true);
            item.SetTrailVote_Group(2, noGroup, middleLine, trialVoteData);
            middleLine = true;
        }

        // 弃票组
        if (abandonGroup.Count > 0)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_Ticket>(replay_GroupItem_Ticket, parent);
            item.gameObject.SetActive(true);
            item.SetTrailVote_Group(0, abandonGroup, middleLine, trialVoteData);
            middleLine = true;
        }
    }
}
