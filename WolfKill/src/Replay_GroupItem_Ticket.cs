/*
 * Builds one vote row in a battle replay: a left item for the voted-for target, abstain marker or
 * guilty result, plus one instantiated grid item per voting seat. An optional skill header is
 * shown or hidden by the flags passed in. Each call adds grid children without removing existing
 * ones, so filling the same instance twice doubles the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class Replay_GroupItem_Ticket : MonoBehaviour
{
    public Replay_GroupItem_Ticket_item leftItem;
    public Replay_GroupItem_Ticket_item itemPrefab;
    public Transform gridRoot;
    public Replay_GroupItem_skill replay_GroupItem_Skill;

    //投票
    public void SetDataVote(OneReplayData onceReplayData, VoteShow onceVoteData, bool isShowPlayer = false)
    {
        // The header shows only when isShowPlayer is true and the replay is a normal or police
        // vote.
        if (isShowPlayer && (onceReplayData.replayType == EReplayType.VOTE_NORMAL || onceReplayData.replayType == EReplayType.VOTE_POLICE))
        {
            replay_GroupItem_Skill.gameObject.SetActive(true);
            replay_GroupItem_Skill.SetData(onceReplayData);
        }
        else
        {
            replay_GroupItem_Skill.gameObject.SetActive(false);
        }

        // isLeft gives the target sprite; grid items below use wolf or normal sprites per voter.
        leftItem.SetData(onceVoteData.seatId, false, true);

        for (int i = 0; i < onceVoteData.voteSeatIds.Count; i++)
        {
            var posItem = GameObject.Instantiate<Replay_GroupItem_Ticket_item>(itemPrefab, gridRoot);
            posItem.gameObject.SetActive(true);
            posItem.SetData(onceVoteData.voteSeatIds[i]);
        }
    }

    //弃票
    public void SetDataVote_GiveUp(OneReplayData onceReplayData, List<int> giveUp, bool showPlayer)
    {
        if (showPlayer)
        {
            replay_GroupItem_Skill.gameObject.SetActive(true);
            replay_GroupItem_Skill.SetData(onceReplayData);
        }
        else
        {
            replay_GroupItem_Skill.gameObject.SetActive(false);
        }
        // Seat 0 with isGiveUp set shows the abstain marker instead of a number.
        leftItem.SetData(0, true, true);

        for (int i = 0; i < giveUp.Count; i++)
        {
            var posItem = GameObject.Instantiate<Replay_GroupItem_Ticket_item>(itemPrefab, gridRoot);
            posItem.gameObject.SetActive(true);
            posItem.SetData(giveUp[i]);
        }
    }

    public void SetTrailVote_Group(int gulity, List<int> list, bool init, TrialVote trialVoteData)
    {
        // When init is true the header is not touched, so it keeps whatever active state it
        // already had.
        if (!init)
        {
            replay_GroupItem_Skill.gameObject.SetActive(true);
            replay_GroupItem_Skill.SetTrailSkillData(trialVoteData);
        }
        // guilty takes 0, 1 or 2; SetGuiltyVote maps each to its own label.
        leftItem.SetGuiltyVote(gulity);

        for (int i = 0; i < list.Count; i++)
        {
            var posItem = GameObject.Instantiate<Replay_GroupItem_Ticket_item>(itemPrefab, gridRoot);
            posItem.gameObject.SetActive(true);
            posItem.SetData(list[i]);
        }
    }

}
