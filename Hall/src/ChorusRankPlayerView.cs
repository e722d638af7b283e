/*
 * Shows one ranked player slot, used for the podium and for the viewer's own entry. Awake caches
 * the head image and two texts. SetData fills them from the entry's room_info and score, or, when
 * the entry is null, shows a default head, a placeholder name and a zero score.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;

public class ChorusRankPlayerView : MonoBehaviour
{
    private UIImage _Head;
    private UIText _TxtName;
    private UIText _TxtScore;
    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _Head = objs[0].GetComponent<UIImage>();
        _TxtName = objs[1].GetComponent<UIText>();
        _TxtScore = objs[2].GetComponent<UIText>();
    }

    public void SetData(ChorusPlayerRankData data)
    {
        if (data!= null)
        {
            _TxtName.SetText(data.room_info.title);
            _TxtScore.SetText($"{data.score} 分");
            HttpLoad.inst.LoadGifForAvatar(data.room_info.pic, _Head);
            return;
        }
        _Head.SetSprite("DefaultHead");
        _TxtName.SetText("虚位以待");
        _TxtScore.SetText("0分");
    }
}
