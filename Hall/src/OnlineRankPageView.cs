/*
 * Page view for the online-user tab: SetData stores the user list and sets the list length, and
 * OnItemUpdate fills each visible row from that list by row index, one to one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio.Proto;
using UnityEngine;

public class OnLineRankPageView : BaseRankPageView
{
    protected List<GameObject> _RankThree = new List<GameObject>();

    private List<UserInfoResponsedData> _Datas;

    public override void OnAwake()
    {
    }

    public override void SetData(object datas, object data)
    {
        // The second argument is not used here; the row count comes only from the list.
        _Datas = datas as List<UserInfoResponsedData>;
        _Content.SetDataNum(_Datas.Count);
    }

    public override void OnItemUpdate(int a, object b)
    {
        var param = b as object[];
        var index = (int)param[0];
        var item = (Transform)param[1];
        var datasIndex = index;

        // Rows past the end of the data are left unchanged.
        if (datasIndex >= _Datas.Count)
            return;

        var itemView = item.gameObject.GetOrAddComponent<OnLineItem>();
        var data = _Datas[datasIndex];
        itemView.SetItemInfo(index, data);
    }
}
