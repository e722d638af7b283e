/*
 * Drives the gift rank page the same way the charm page is driven, but for gift records keyed by
 * uid. SetData puts the first three records into podium slots and gives the scrolling content the
 * count of the rest. It also ranks the owner within the full list for the self row. OnItemUpdate
 * maps each recycled row back to the stored list, offset by three.
 */
using System.Collections.Generic;
using System.Linq;
using Selrevio.Proto;
using UnityEngine;

public class GiftRankPageView : BaseRankPageView
{
    protected List<GameObject> _RankThree = new List<GameObject>();
    protected GiftRankSelf _OwnerData;

    private HomeGiftRankResponse _OwnerCharm;

    private
        List<HomeGiftRankResponse> _Datas;

    public override void OnAwake()
    {
        var some = _Objs[2].GetComponent<UIItem>();
        var relGameObjLst = some.relatedGameObject;
        
        _RankThree = new List<GameObject>()
        {
            relGameObjLst[0].gameObject, 
            relGameObjLst[1].gameObject, 
            relGameObjLst[2].gameObject
        };
        
        _OwnerData = _Objs[3].GetOrAddComponent<GiftRankSelf>();
    }

    public override void SetData(object datas, object ownerData)
    {
        _Datas = datas as List<HomeGiftRankResponse>;

        var first3Lst = _Datas.Take(3).ToList();
        var first3 = first3Lst;
        if (first3Lst.Count < 3)
        {
            // first3 is the same list, padded with nulls so that indices 0 to 2 can be read by the
            // podium loop.
            for (var i = first3Lst.Count - 1; i < 3; i++)
                first3Lst.Add(null);
        }

        var remData = _Datas.Skip(3).ToList();
        for (var i = 0; i < _RankThree.Count; i++)
        {
            _RankThree[i].GetOrAddComponent<GiftRankTopThreeItem>().SetItemInfo(first3[i]);
        }
        
        _Content.SetDataNum(remData.Count);
        
        _OwnerCharm = ownerData as HomeGiftRankResponse;
        // The rank computed here is the value the self row compares with 50 to decide whether to
        // show a number.
        _OwnerData.SetItemInfo(_GetSelfRank(_OwnerCharm, _Datas), _OwnerCharm);
    }

    /// <summary>
    /// 我的排名
    /// </summary>
    private int _GetSelfRank (HomeGiftRankResponse data, List<HomeGiftRankResponse> dataList)
    {
        if (data == null)
        {
            return 100;
        }

        // Matching is by uid. A match at index 0 gives rank 1, while a null or unmatched owner
        // gives 100, meaning unranked.
        var index = dataList.FindIndex(x => x.uid == data.uid);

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

        // Row 2 maps to _Datas[5]; rows beyond the data are left untouched.
        var dataIndex = 3 + index;
        if (dataIndex >= _Datas.Count)
        {
            return;
        }
        var item = trs.gameObject.GetOrAddComponent<RankGiftItem>();
        var data = _Datas[dataIndex];
        item.SetItemInfo(index, data);
    }
}
