/*
 * Shows one spectator in the watch list. SetData logs the update and shows either the stand-up
 * button or the player button, depending on _isStandUp. It then stores the uid and icon URL on the
 * player button and loads the avatar GIF. The lifecycle hooks are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using WolfKill;
using Game;
using Common;

public class WatchPlayerUIData : MonoBehaviour
{
    public GameObject Icon;
    public UIButton PlayerButton;
    public UIButton standUpIcon;
    private string icon_url;
    
    private void OnEnable()
    {

    }

    private void OnDisable()
    {
    }

    public void SetData(long _uid,string _icon_url, bool _isStandUp)
    {
        Debugger.Log("刷新 观战 item " + _uid+"___"+ _icon_url+ "__站起 " + _isStandUp);

        standUpIcon.gameObject.SetActive(_isStandUp);
        PlayerButton.gameObject.SetActive(!_isStandUp);
        if (PlayerButton != null)
        {
            // The uid and URL stored on the button are available to its click handling.
            PlayerButton.value = _uid;
            PlayerButton.url = _icon_url;
            // The avatar loads even when the player button is hidden for a standing spectator.
            Icon.GetComponent<GifTextureContent>().LoadGif(_icon_url);
        }
    }



    private void OnDestroy()
    {
        
    }
}
