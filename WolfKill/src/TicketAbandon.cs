/*
 * Rebuilds a row of ticket images. CreatTicketItem destroys every child of ticketRoot, then clones
 * the ticketItem template once per sprite name in the list, activates each clone and assigns its
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class TicketAbandon : MonoBehaviour
{
    public UIImage ticketItem;

    public GameObject ticketRoot;

    public void CreatTicketItem(List<string> _idTex)
    {
        ClearTicketItem();
        for (int i = 0; i < _idTex.Count; i++)
        {
            GameObject item = GameObject.Instantiate(ticketItem.gameObject, ticketRoot.transform);
            item.SetActive(true);
            item.GetComponent<UIImage>().SetSprite(_idTex[i]);
        }
    }

    private void ClearTicketItem()
    {
        foreach (Transform item in ticketRoot.transform)
        {
            // Destroy is deferred to the end of the frame, so old children still exist while the
            // new clones are added. A template placed under ticketRoot would be destroyed as well.
            Destroy(item.gameObject);
        }
    }
}
