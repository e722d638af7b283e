/*
 * Carries a tag, tip text, an int callback and a use type.
 */
using Selrevio;
using UnityEngine;

public class PermissionTipData
{
    public int tag;
    public string tip;
    public System.Action<int> callback;
    public int useType;
}
