/*
 * Setters for one player card in the replay view: head image, seat badge, name, identity icon and
 * skill-name icon. Each setter touches only its own widget, so they can be called in any order.
 * Identity comes either from a role id through ConfTableRoleBase or directly from a sprite name.
 */
using UnityEngine;
using Sirenix.Utilities;
using WolfKill;
using WolfKill.Config;

public class Replay_playerItem : MonoBehaviour
{
    public UIImage imgSeat;
    public GameObject headIcon;
    public UIText playerName;
    public UIImage imgIdentity;
    public UIImage imgSkillNameIcon;

    public void SetIcon(string headImg, bool isSpecial = false)
    {
        // Blank or whitespace-only names log and return, leaving the current head unchanged.
        if(headImg.IsNullOrWhitespace())
        {
            Debugger.Log("头像数据空");
            return;
        }
        // Special heads are sprite names set on the UIImage; all others are loaded through
        // GifTextureContent.
        if(isSpecial)
        {
            UIImage img = headIcon.GetComponent<UIImage>();
            img.SetSprite(headImg);
        }
        else
        {
            headIcon.GetComponent<GifTextureContent>().LoadGif(headImg);
        }
    }

    public void SetSeatIndex(int index)
    {
        // Seats of 0 or less hide the badge. Seat 3, for example, loads sprite seatIndex_3 at its
        // native size.
        if(index <= 0)
        {
            imgSeat.gameObject.SetActive(false); ;
        }
        else
        {
            imgSeat.gameObject.SetActive(true);
            imgSeat.SetSprite("seatIndex_" + index);
            imgSeat.SetNativeSize();
        }
    }

    public void SetName(string name)
    {
        playerName.gameObject.SetActive(true);
        playerName.text = name;
    }

    public void SetIdentity(int roleId, bool isShow = true)
    {
        // isShow false hides the icon whatever roleId is.
        if(!isShow)
        {
            imgIdentity.gameObject.SetActive(false);
            return;
        }

        // Role ids of 0 or less hide the icon; a positive id takes its icon from the role config
        // row.
        if (roleId > 0)
        {
            ConfTableRoleBase conf = ConfTableRoleBase.Get(roleId);
            imgIdentity.SetSprite(conf.roleIcon);
            imgIdentity.SetNativeSize();
            imgIdentity.gameObject.SetActive(true);
        }
        else
        {
            imgIdentity.gameObject.SetActive(false);
        }
    }

    public void SetIdentityIcon(string iconName, bool isShow = true)
    {
        if (!isShow)
        {
            imgIdentity.gameObject.SetActive(false);
            return;
        }

        // Null or empty names hide the icon instead of setting a blank sprite.
        if (!string.IsNullOrEmpty(iconName))
        {
            imgIdentity.SetSprite(iconName);
            imgIdentity.SetNativeSize();
            imgIdentity.gameObject.SetActive(true);
        }
        else
        {
            imgIdentity.gameObject.SetActive(false);
        }
    }

    public void SetSkillNameIcon(string iconName, bool isShow = true)
    {
        // The skill icon may be left unassigned on a prefab, and then this setter does nothing.
        if(imgSkillNameIcon == null)
        {
            return;
        }
        
        if (!isShow)
        {
            imgSkillNameIcon.gameObject.SetActive(false);
            return;
        }

        if (!string.IsNullOrEmpty(iconName))
        {
            imgSkillNameIcon.SetSprite(iconName);
            imgSkillNameIcon.SetNativeSize();
            imgSkillNameIcon.gameObject.SetActive(true);
        }
        else
        {
            imgSkillNameIcon.gameObject.SetActive(false);
        }
    }
}
