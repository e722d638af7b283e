/*
 * Shows one ticket by setting its image to the named sprite.
 */
using UnityEngine;
using WolfKill;
using Game;
public class TicketItem : MonoBehaviour
{
    public UIImage ticketId;

    public void SetTicket(string str)
    {
        ticketId.SetSprite(str);
    }

}
