/*
 * Scene references the gift dialog fills: item slot, recipient avatar and name.
 */
using UnityEngine;

public class AvatarGiveUI : MonoBehaviour
{
    public Transform item;
    public UIImage playerIcon;
    public UIText playerName;
}
