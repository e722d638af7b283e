/*
 * Drives the month-card screen. InitUI renders the first two Datum entries into the supreme and
 * luxury cards, and global events keep the screen current while it is enabled. Item clicks are
 * routed by the shape of their payload, and server updates re-render the cards. Daily-reward and
 * diamond-payment results open the reward dialog. _data holds the last rendered message, and
 * payment success searches it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WolfKill
{
    public class MonthCardInfo : MonoBehaviour
    {
        public UIButton closeButton; //关闭
        public CardItem superCard; //墨主至尊卡
        public CardItem luxuryCard; //墨主豪华卡
        private MonthCardInfoData _data;

        private void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("TakeDailyRewardInfo", OnTakeDailyRewardInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("MonthCardInfoUpdate", OnMonthCardInfoUpdate);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("PayByDiamondSuccess", OnPayByDiamondSuccess);
        }

        private void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("TakeDailyRewardInfo", OnTakeDailyRewardInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("MonthCardInfoUpdate", OnMonthCardInfoUpdate);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("PayByDiamondSuccess", OnPayByDiamondSuccess);
        }

        private void OnItemClicked(object obj)
        {
            var arr = obj as object[];
            // Payloads other than a two-element array are ignored; arr[1] holds the ExtraData that
            // CardItem built for the clicked reward.
            if (arr == null || arr.Length != 2)
            {
                return;
            }

            // The three checks are independent ifs. A selectable reward whose third element is a
            // {vipType, index} pair both opens the choice dialog and is reported through
            // LookedVipCardReward.
            if (arr[1] is object[] temp && temp.Length == 3 && temp[1] is List<SelectGood>)
            {
                DlgWKMonthCardRewardChose.Ins.Open(null, null, arr);
            }

            // Two ints are treated as vip type and index, which is the shape of a daily reward's
            // ExtraData.
            if (arr[1] is object[] temp1 && temp1.Length == 2)
            {
                if (temp1[0] is int vipType && temp1[1] is int id)
                {
                    MonthCardMod.CloseVipCardUI(vipType, id);
                }
            }

            if (arr[1] is object[] temp2 && temp2.Length == 3)
            {
                if (temp2[2] is object[] temp3 && temp3.Length == 2)
                {
                    if (temp3[0] is int vipType && temp3[1] is int type)
                    {
                        MonthCardMod.LookedVipCardReward(vipType, type);
                    }
                }
            }
        }

        private void OnTakeDailyRewardInfo(object obj)
        {
            DlgWkReward._ins.Open(null, null, obj);
        }

        private void OnMonthCardInfoUpdate(object obj)
        {
            var data = obj as MonthCardInfoData;
            if (data == null)
            {
                return;
            }

            InitUI(data);
        }

        private void OnPayByDiamondSuccess(object obj)
        {
            // Only an int payload is handled. It is compared with each entry's diamondPackageId,
            // and every match opens the reward dialog listing that entry's selectRewards icons and
            // counts.
            if (obj is not int cashPackageId)
            {
                return;
            }

            foreach (var item in _data.data)
            {
                if (item.diamondPackageId != cashPackageId)
                {
                    continue;
                }

                var rewardItem = (item.selectRewards.Select(it => new CommonReward_OneItem { icon_url = it.icon, num = it.num })).ToList();
                DlgWkReward._ins.Open(null, null, rewardItem);
            }
        }

        public void OnCloseButtonClicked(int a, object b)
        {
            DlgWKMonthCard.Ins.Close();
        }

        public void InitUI(MonthCardInfoData msg)
        {
            _data = msg;
            // msg.data needs at least two entries: index 0 goes to the supreme card and index 1 to
            // the luxury card.
            superCard.SetData(msg.data[0]);
            luxuryCard.SetData(msg.data[1]);
            // The cards are rendered on every call. The stored PlayerPrefs flag means only the
            // first call on this device sets it to 1 and dispatches MonthCardNewInfo with false.
            if (PlayerPrefs.GetInt("PlayerPrefsMonthCardOpened", 0) != 0)
            {
                return;
            }

            PlayerPrefs.SetInt("PlayerPrefsMonthCardOpened", 1);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MonthCardNewInfo", false);
        }

        public void DestroyUI()
        {
        }
    }
}
