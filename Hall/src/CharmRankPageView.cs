/*
 * Drives the charm rank page. SetData splits the received list: the first three records go to
 * fixed podium slots, and the count of the rest goes to the scrolling content. The owner's record
 * is ranked by searching the full list and is sent to the self row. When the list recycles a row,
 * OnItemUpdate maps the row index back into the stored list, offset by three.
 */
using System.Collections.Generic;
using System.Linq;
using Selrevio.Proto;
using UnityEngine;

public class CharmRankPageView : BaseRankPageView
{
    protected List<GameObject> _RankThree = new List<GameObject>();
    protected CharmRankSelf _SelfRank;

    private HomeCharmRankResponse _OwnerCharm;
    
    private List<HomeCharmRankResponse> _Datas;
    public override void OnAwake()
    {
        // Objects 0 to 2 under _Objs[2] are the podium slots, and slot i receives list entry i.
        var some = _Objs[2].GetComponent<UIItem>();
        var relGameObjLst = some.relatedGameObject;
        
        _RankThree = new List<GameObject>()
        {
            relGameObjLst[0].gameObject, 
            relGameObjLst[1].gameObject, 
            relGameObjLst[2].gameObject
        };
        
        _SelfRank = _Objs[3].GetOrAddComponent<CharmRankSelf>();
    }

    public override void SetData(object datas, object ownerData)
    {
        _Datas = datas as List<HomeCharmRankResponse>;
        
        var first3Lst = _Datas.Take(3).ToList();
        var first3 = first3Lst;
        // first3 is the same list, padded with nulls so that first3[0] to first3[2] can be read; a
        // null slot shows the empty placeholder.
        if (first3Lst.Count < 3)
        {
            for (var i = first3Lst.Count - 1; i < 3; i++)
                first3Lst.Add(null);
        }

        var remData = _Datas.Skip(3).ToList();
        
        for (var i = 0; i < _RankThree.Count; i++)
        {
            _RankThree[i].GetOrAddComponent<CharmRankTopThreeItem>().SetItemInfo(first3[i]);
        }
        
        _Content.SetDataNum(remData.Count);
        
        _OwnerCharm = ownerData as HomeCharmRankResponse;
        _SelfRank.SetItemInfo(_GetSelfRank(_OwnerCharm, _Datas), _OwnerCharm);
    }

    /// <summary>
    /// 我的排名
    /// </summary>
    private int _GetSelfRank (HomeCharmRankResponse data,  List<HomeCharmRankResponse> dataList)
    {
        if (data == null)
        {
            return 100;
        }
        
        // Matching is by id. A match at index 4 gives rank 5, while a null or unmatched owner
        // gives 100, which the self row treats as unranked.
        var index = dataList.FindIndex(x => x.id == data.id);

        if (index < 0)
        {
            return 100;
        }
        return index + 1;
    }
    
    public override void OnItemUpdate(int a, object b)
    {
        var param = b as object[];
        var index = (int) param[0];
        var trs = (Transform) param[1];
        
        // Row 0 maps to _Datas[3], the fourth entry, because the first three sit in the podium.
        var dataIndex = 3 + index;
        if (dataIndex >= _Datas.Count)
        {
            return;
        }
        
        var item = trs.gameObject.GetOrAddComponent<RankCharmItem>();
        var data = _Datas[dataIndex];
        item.SetItemInfo(index, data);
    }
}
