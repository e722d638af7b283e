/*
 * Shows a timed reward popup. Open stores the item list before loading the prefab, OnInit caches
 * the background and ten slot groups, and OnShow activates the group whose index matches the item
 * count and fills one child per item. The dialog closes when the timer fires or on a click. The
 * timer callback, the close click and OnHide all call ClearTimer, so the timer is removed and its
 * reference is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using UnityEngine.UI;

namespace WolfKill
{
    //通用道具的结构
    public class CommonReward_OneItem
    {
        public int num; //数量
        public string icon_url; //图片
        public string color; //品质颜色
    }

    public class DlgWkReward : DlgBase
    {
        public static DlgWkReward _ins = new DlgWkReward();

        private UIImage bg;

        private GameObject one;
        private GameObject two;
        private GameObject three;
        private GameObject four;
        private GameObject five;
        private GameObject six;
        private GameObject seven;
        private GameObject eight;
        private GameObject nine;
        private GameObject ten;

        List<CommonReward_OneItem> items;
        GmTimer gmTimer;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // Stored before LoadPrefab because OnShow reads it; param must be a List of
            // CommonReward_OneItem or the cast throws.
            items = (List<CommonReward_OneItem>)param;
            LoadPrefab("DlgWkReward", closeF, trs, "");
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] go = m_Dlg.relatedGameObject;; //挂载好的对象
            bg = go[0].GetComponent<UIImage>();
            one = go[1];
            two = go[2];
            three = go[3];
            four = go[4];
            five = go[5];
            six = go[6];
            seven = go[7];
            eight = go[8];
            nine = go[9];
            ten = go[10];
            // Click event id 100 closes the dialog early, removing the timer first.
            SetEvent((int)ENUM_EVENT_TYPE.click, 100, OnClick_CloseBtn);
        }

        public override void OnShow()
        {
            base.OnShow();
            // The group index equals the item count, e.g. 3 items activate relatedGameObject[3]
            // and fill its children 0 to 2.
            GameObject ten = m_Dlg.relatedGameObject[items.Count];
            ten.SetActive(true);
            for (int i = 0; i < items.Count; i++)
            {
                ten.transform.GetChild(i).GetComponent<CommonRewardItem>().SetData(items[i].icon_url, items[i].num.ToString(), items[i].color);
            }

            gmTimer = TimerManager.Instance.CreateTimer(TimerType.Normal, false, 3, () =>
            {
                ClearTimer();
                Close();
            });
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            ClearTimer();
        }

        #region 点击方法

        private void OnClick_CloseBtn(int a, object b)
        {
            ClearTimer();
            Close();
        }

        #endregion

        /// <summary>
        /// Nulls the reference after removal, so a second call from the click, timer or OnHide path
        /// finds nothing to remove.
        /// </summary>
        public void ClearTimer()
        {
            if (gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(gmTimer);
                gmTimer = null;
            }
        }
    }
}
