/*
 * Fills one row of the hall-switching list from a HallRoomInfo, showing name, description and
 * count. When the row's cid equals WolfKillGame.msCid, it shows a current-hall marker in place of
 * the switch button.
 */
using UnityEngine;

public class ChangeHall_Item : MonoBehaviour
{
    public UIImage icon;
    public UIText num;
    public UIText  roomName;
    public UIText  des;
    public UIButton  uiBtn;
    public GameObject currentTips;
    public void SetData(HallRoomInfo roomInfo)
    {
        // The row is switched on only inside the gif-load callback, after the image has loaded.
        icon.GetComponent<GifTextureContent>().LoadGif(roomInfo.img,(o)=> {

            this.gameObject.SetActive(true);
        });
        roomName.text = roomInfo.titleSimple;
        des.text = roomInfo.titleNaming;
        num.text = roomInfo.num.ToString();

        var isSelceted = WolfKill.WolfKillGame.msCid == roomInfo.cid;
        currentTips.gameObject.SetActive(isSelceted);
        uiBtn.gameObject.SetActive(!isSelceted);
        // The hall cid is stored as the button value, so a click reports which hall was picked.
        uiBtn.value = roomInfo.cid;
    }
}
