/*
 * Page view for the charm and contribution tabs. SetData fills the three top slots from the first
 * three entries, sizes the scrolling list for the rest and shows the viewer's own rank.
 * OnItemUpdate maps a list row to the entry three places later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio.Proto;
using UnityEngine;

public class RoomRankPageView : BaseRankPageView
{
    protected List<GameObject> _RankThree = new List<GameObject>();
    protected RoomRankCharmSelf _SelfRank;

    private List<RoomRankResponse> _Datas;


    private RoomRankResponse _Owner;

    public override void OnAwake()
    {
        var uiItem = _Objs[2].GetComponent<UIItem>();
        var rankItems = uiItem.relatedGameObject;
        // Related entries 0 to 2 of _Objs[2] are the first, second and third place slots.
        _RankThree = new List<GameObject>
                     {
             rankItems[0].gameObject,
             rankItems[1].gameObject,
             rankItems[2].gameObject
                     };


        _SelfRank = _Objs[3].GetOrAddComponent<RoomRankCharmSelf>();
    }

    public override void SetData(object datas, object ownerData)
    {
        _Datas = datas as List<RoomRankResponse>;

        var topThree = _Datas.Take(3).ToList();
        // Pads the list with nulls so slots 1 and 2 exist even when fewer than three entries
        // arrive; with one entry, slots 1 and 2 receive null.
        if (topThree.Count < 3)
        {
            for (var i = topThree.Count - 1; i < 3; i++)
            {
                topThree.Add(null);
            }
        }

        var other = _Datas.Skip(3).ToList();

        for (var i = 0; i < _RankThree.Count; i++)
        {
            _RankThree[i].GetOrAddComponent<RoomRankTopThreeItem>().SetItemInfo(topThree[i]);
        }

        _Content.SetDataNum(other.Count);

        _Owner = ownerData as RoomRankResponse;
        _SelfRank.SetItemInfo(_GetSelfRank(_Owner, _Datas), _Owner);
    }

    /// <summary>
    /// Returns the 1-based position of the owner's uid, e.g. index 4 gives rank 5; a null owner or
    /// one not in the list gives 100.
    /// </summary>
    private int _GetSelfRank(RoomRankResponse data, List<RoomRankResponse> dataList)
    {
        if (data == null)
            return 100;
        var index = dataList.FindIndex(x => x.uid == data.uid);
        if (index < 0)
            return 100;
        return index + 1;
    }

    public override void OnItemUpdate(int a, object b)
    {
        var param = b as object[];
        var index = (int)param[0];
        var item = (Transform)param[1];
        // Row 0 of the list shows data index 3, the first entry after the top three.
        var datasIndex = 3 + index;

        if (datasIndex >= _Datas.Count)
            return;

        var itemView = item.gameObject.GetOrAddComponent<RankRoomItem>();
        var data = _Datas[datasIndex];
        itemView.SetItemInfo(index, data);
    }
}
