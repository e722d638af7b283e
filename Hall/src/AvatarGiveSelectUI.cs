/*
 * Scene references for the gift-recipient picker: the recommended list, the search panel and their
 * empty-state markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarGiveSelectUI : MonoBehaviour
{
    public UIWrapContent bigList;
    public UIWrapContent smallList;
    public InputField inputField;
    public GameObject smallObj;
    public GameObject smallObjBG;
    public GameObject bigListEmpty;
    public GameObject smallListEmpty;
}
