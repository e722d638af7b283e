/*
 * Fills one titled group of the replay view with player entries. Both public setters set the title
 * text and a background sprite, then rebuild the grid from a seat-to-player dictionary, so each
 * call replaces the previous entries rather than adding to them.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class Replay_GroupItem : MonoBehaviour
{
    public UIImage uiBg;
    public UIText uiText;
    public Transform gridRoot;
    public Replay_playerItem itemPrefab;

    /// <summary>
    /// Unlike SetData, this always uses the failure title background.
    /// </summary>
    public void SetDataInvalid(string title, Dictionary<int, ReplayPlayerData> _data)
    {
        uiText.text = title;
        uiBg.SetSprite("replay_fail_title_bg");
        SetOnePlayerItem(_data);
    }

    public void SetData(string title, bool isWin, Dictionary<int, ReplayPlayerData> _data)
    {
        uiText.text = title;
        uiBg.SetSprite(isWin ? "replay_win_title_bg" : "replay_fail_title_bg");
        SetOnePlayerItem(_data);
    }

    /// <summary>
    /// Destroys the current children of gridRoot, then clones itemPrefab once per dictionary entry,
    /// using the key as the seat index. Unity defers Destroy to the end of the frame, so the loop
    /// can safely iterate the transform.
    /// </summary>
    void SetOnePlayerItem(Dictionary<int, ReplayPlayerData> _data)
    {
        foreach (Transform _tra in gridRoot)
        {
            Destroy(_tra.gameObject);
        }

        foreach (var data in _data)
        {
            var item = GameObject.Instantiate<GameObject>(itemPrefab.gameObject, gridRoot);
            var itemEvent = item.GetComponent<Replay_playerItem>();
            itemEvent.SetSeatIndex(data.Key);
            itemEvent.SetIdentity(data.Value.roleId, true);
            itemEvent.SetName(data.Value.name);
            itemEvent.SetIcon(data.Value.iconStr, false);
            item.gameObject.SetActive(true);
        }
    }
}
