/*
 * Backs the reward choice dialog. InitUI unpacks the click payload into the card's Datum, the
 * current reward id and its option list, and marks the matching option selected. Item clicks store
 * the chosen option's parameter, and OK sends it as JSON through MonthCardMod.SetSelectedReward. A
 * true SetSelectedRewardSuccess event rebroadcasts the choice as ITEM_UPDATE and closes the
 * dialog.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace WolfKill
{
    public class MonthCardRewardChoseInfo : MonoBehaviour
    {
        public UIButton backgroundButton;
        public UIButton closeButton;
        public Transform transReward;
        public UIButton okButton;
        private object _selectParameter;
        private Datum _datum;

        private void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SetSelectedRewardSuccess", OnSetSelectedRewardSuccess);
        }

        private void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SetSelectedRewardSuccess", OnSetSelectedRewardSuccess);
        }

        public void OnCloseButtonClicked(int arg1, object arg2)
        {
            DlgWKMonthCardRewardChose.Ins.Close();
        }

        public void OkButtonClicked(int arg1, object arg2)
        {
            if (_datum == null)
            {
                return;
            }

            // With no option clicked, OK just closes the dialog without sending a request.
            if (_selectParameter == null)
            {
                DlgWKMonthCardRewardChose.Ins.Close();
                return;
            }

            // A stored click whose payload is not a MonthCardRewardChoseParam sends nothing and
            // leaves the dialog open.
            if (_selectParameter is not MonthCardRewardChoseParam param)
            {
                return;
            }

            // Only the chosen SelectGood is serialized with LitJson; the request is keyed by the
            // card's cashPackageId and vipType.
            var selectGoodStr = JsonMapper.ToJson(param.Data);
            MonthCardMod.SetSelectedReward(_datum.cashPackageId, _datum.vipType, selectGoodStr);
        }

        private void OnItemClicked(object obj)
        {
            var arr = obj as object[];
            if (arr == null || arr.Length != 2)
            {
                return;
            }

            // Keeps arr[1], the ExtraData of the clicked option, replacing any earlier pick.
            _selectParameter = arr[1];
        }

        private void OnSetSelectedRewardSuccess(object obj)
        {
            // A false result sends no ITEM_UPDATE and leaves the dialog open.
            if (!(bool)obj)
            {
                return;
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ITEM_UPDATE", _selectParameter);
            DlgWKMonthCardRewardChose.Ins.Close();
        }

        public void InitUI(object obj)
        {
            // Expects [id, {Datum, List<SelectGood>, ...}], built from CardItem's ExtraData, and
            // any other shape returns with nothing filled. arr[0] must be a boxed int.
            if (obj is not object[] { Length: 2 } arr)
            {
                return;
            }

            if (arr[1] is not object[] { Length: 3 } temp)
            {
                return;
            }

            if (temp[1] is not List<SelectGood> selectGoods)
            {
                return;
            }

            _datum = temp[0] as Datum;
            var id = (int)arr[0];
            for (int i = 0, count = transReward.childCount; i < count; i++)
            {
                var item = transReward.GetChild(i).GetComponent<Item>();
                if (i < selectGoods.Count)
                {
                    var tempData = selectGoods[i];
                    // Each option's ExtraData records both the original id and the option's own
                    // id, and the option whose id equals arr[0] starts selected. Child slots
                    // beyond the option count are left as they were.
                    var itemData = new ItemData
                    {
                        ID = tempData.id,
                        IconPath = tempData.icon,
                        Title = tempData.title,
                        bSelected = tempData.id == id,
                        ExtraData = new MonthCardRewardChoseParam { OriID = id, SelectID = tempData.id, Data = tempData },
                    };
                    item.SetData(itemData);
                }
            }
        }

        public void DestroyUI()
        {
        }
    }
}
