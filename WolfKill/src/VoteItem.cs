/*
 * Fills one vote-summary row: the voted image shows the row's own seat, and a clone of the
 * inactive objItem is added under objParent for each voter seat. Hidden voters get an unknown
 * icon, and a flag child marks the clone whose seat equals the given police seat. InitTrialVote
 * does the same for the trial phase, using a verdict icon for the row.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoteItem : MonoBehaviour
{
    public UIImage voted;//自己谁投的
    public GameObject objParent;
    public GameObject objItem;
    public void Init(int _voted, List<int> votes, int policeSeat,int bossSeat = 0)
    {
        // -100 selects "ticket_qi"; any other value names a per-seat sprite, so 3 gives
        // "ticket_self_3".
        string voted_sprite_name = _voted == -100 ? "ticket_qi" : $"ticket_self_{_voted}";
        voted.SetSprite(voted_sprite_name);
        SetPoliceFlag(voted.gameObject, _voted, policeSeat, bossSeat);

        // The template stays inactive and only clones are shown; existing children are not
        // cleared, so each call appends more clones.
        objItem.SetActive(false);
        if (votes.Count == 0)//投了谁
        {
            GameObject item = GameObject.Instantiate(objItem, objParent.transform);
            item.SetActive(true);
            item.GetComponent<UIImage>().SetSprite("ticket_other_wu");
            SetPoliceFlag(item, 0, 0);
        }
        else
        {
            for (int i = 0; i < votes.Count; i++)
            {
                GameObject item = GameObject.Instantiate(objItem, objParent.transform);
                item.SetActive(true);
                item.GetComponent<UIImage>().SetSprite(IsHiddenVote(votes[i]) ? "ticket_unknow" : $"ticket_other_{votes[i]}");
                SetPoliceFlag(item, votes[i], policeSeat, bossSeat);
            }
        }
    }

    private bool IsHiddenVote(int voteCastSeatId)
    {
        // 隐身玩家投票后会是-1~-20
        if (voteCastSeatId < 0 && voteCastSeatId >= -20)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 警长标识
    /// </summary>
    private static void SetPoliceFlag(GameObject obj, int seat, int policeSeat, int bossSeat = 0)
    {
        // The flag is the first child of obj.
        var flag = obj.transform.GetChild(0).gameObject;
        if (!flag)
        {
            return;
        }
        // The flag shows only for a positive police seat equal to seat; seat 5 with police seat 5
        // shows it, and police seat 0 or -1 always hides it.
        if (policeSeat > 0)
        {
            flag.SetActive(seat == policeSeat && policeSeat > 0);
            flag.GetComponent<UIImage>().SetSprite("icon_police");
        }
        else
        {
            flag.SetActive(false);
        }
    }

    /// <summary>
    /// 审判阶段的投票信息
    /// </summary>
    /// <param name="guilty"></param>
    /// <param name="votes"></param>
    public void InitTrialVote(int guilty, List<int> votes, int wardenSeatID)
    {
        // Values other than 0, 1 and 2 leave the current sprite unchanged.
        switch (guilty)
        {
            case 1:
                voted.SetSprite("ticket_yes"); break;
            case 2:
                voted.SetSprite("ticket_no"); break;
            case 0:
                voted.SetSprite("ticket_qi"); break;
        }

        // Police seat -1 keeps the flag on the row's own icon hidden.
        SetPoliceFlag(this.voted.gameObject, -1, -1);

        objItem.SetActive(false);
        for (int j = 0; j < votes.Count; j++)
        {
            GameObject item = GameObject.Instantiate(objItem, objParent.transform);
            item.SetActive(true);
            item.GetComponent<UIImage>().SetSprite(IsHiddenVote(votes[j]) ? "ticket_unknow" : $"ticket_other_{votes[j]}");
            SetPoliceFlag(item, votes[j], wardenSeatID, 0);
        }
    }
}
