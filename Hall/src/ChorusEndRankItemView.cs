/*
 * Fills one row of a chorus rank list: Awake caches three texts by position, and SetData writes
 * the rank, the room title and the score with a suffix; data must not be null.
 */
using IxsaRa;
using UnityEngine;

public class ChorusEndRankItemView : MonoBehaviour
{
    private UIText _TxtRank;
    private UIText _TxtName;
    private UIText _TxtScore;

    private void Awake()
    {
        var objs = this.gameObject.GetComponent<UIItem>().relatedGameObject;
        _TxtRank = objs[0].GetComponent<UIText>();
        _TxtName = objs[1].GetComponent<UIText>();
        _TxtScore = objs[2].GetComponent<UIText>();
    }

    public void SetData(ChorusPlayerRankData data)
    {
        _TxtRank.SetText(data.rank.ToString());
        _TxtName.SetText(data.room_info.title);
        _TxtScore.SetText($"{data.score} 分");
    }
}
