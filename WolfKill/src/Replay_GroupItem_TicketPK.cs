/*
 * Header for a PK vote block that sets its title and exposes ticketRoot as the parent for the
 * block's ticket rows.
 */
using UnityEngine;

public class Replay_GroupItem_TicketPK : MonoBehaviour
{
    public UIText title;
    public Replay_GroupItem_Ticket replay_GroupItem_Ticket;
    public Transform ticketRoot;
    public void SetTitle(string titleName)
    {
        title.text = titleName;
    }

    public Transform GetItemRoot()
    {
        return ticketRoot;
    }
}
