/*
 * Draws one replay vote ticket as an abstain marker, a guilty-vote label, or a seat number. The
 * seat number is coloured and given a sprite depending on whether BattleReplayMod reports that
 * seat as a wolf.
 */
using IxsaRa;
using UnityEngine;
using WolfKill;

public class Replay_GroupItem_Ticket_item : MonoBehaviour
{
    public UIImage image;
    public UIText num;
    public UIText discard;
    public GameObject police;



    public void SetData(int seatID, bool isGiveUp = false, bool isLeft = false, bool isPolice = false)
    {
        // Abstain ignores seatID: the number and police mark are hidden.
        if (isGiveUp)
        {
            discard.gameObject.SetActive(true);
            discard.text = "弃";
            num.gameObject.SetActive(false);
            Utils.SafeActive(police, false);
            image.SetSprite("replay_ticket_target_no");
        }
        else
        {
            discard.gameObject.SetActive(false);

            bool isWolf = Singleton<BattleReplayMod>.Inst.isWolf(seatID);
            string color = isWolf ? "B63336" : "977C37";
            // Negative seats show "?", seat 0 shows "无", and others show the number. For example,
            // wolf seat 5 shows "5" in B63336.
            if (seatID < 0)
            {
                string numStr = "?";
                num.text = CommonUIUtils.SetColor(numStr, color);
            }
            else
            {
                if(seatID == 0)
                {
                    string numStr = "无";
                    num.text = CommonUIUtils.SetColor(numStr, color);
                }
                else
                {
                    num.text = CommonUIUtils.SetColor(seatID.ToString(), color);

                }
            }
            num.gameObject.SetActive(true);

            // The left target item keeps the target sprite even for a wolf; only grid items switch
            // to the special sprite.
            if (isLeft)
            {
                image.SetSprite("replay_ticket_target_normal");
            }
            else
            {
                image.SetSprite(isWolf ? "replay_ticket_special" : "replay_ticket_normal");
            }

            Utils.SafeActive(police, isPolice);
        }
    }

    public void SetGuiltyVote(int guilty)
    {
        num.gameObject.SetActive(false);
        discard.gameObject.SetActive(true);
        // 0 shows 弃 with the no-target sprite, and 1 (有) and 2 (无) use the normal target sprite.
        // Any other value keeps the previous text and sprite.
        switch (guilty)
        {
            case 0:
                discard.text = "弃";
                image.SetSprite("replay_ticket_target_no");
                break;
            case 1:
                discard.text = "有";
                image.SetSprite("replay_ticket_target_normal");
                break;
            case 2:
                discard.text = "无";
                image.SetSprite("replay_ticket_target_normal");
                break;
        }
    }
}
