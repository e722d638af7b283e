/*
 * Shows one passport mission: its comment, progress, reward icons, and a claim button that asks
 * WkMissionMod for this mission's reward. Reward widgets are pooled in itemList and reused across
 * SetData calls, with extra ones hidden rather than destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKPassportQuestItem : MonoBehaviour
    {
        public UIText txtName;
        public UIText txtValue;
        public Transform rewardParent;
        public Transform rewardItemTrans;
        public UIButton btnGet;
        public GameObject gotGo;
        public GameObject doingGo;

        private int possportId;
        private WKMission data;

        private List<WkCommonRewardItem> itemList = new List<WkCommonRewardItem>();

        void Awake()
        {
            // Added once in Awake. OnClick reads data and possportId, so a click before SetData
            // has nothing to send.
            this.btnGet.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            IxsaRa.Singleton<WkMissionMod>.Inst.GetMissionReward(MissionActType.Passport, possportId, this.data.sn);
        }

        void OnDestroy()
        {
            // Only the list is emptied; the clones stay children of rewardParent.
            itemList.Clear();
            this.btnGet.onClick.RemoveAllListeners();
        }

        public void SetData(WKMission data, int possportId)
        {
            this.data = data;
            this.possportId = possportId;
            this.txtName.text = data.missionComment;
            WkCommonRewardItem item;
            for (int i = 0; i < data.goods.Count; i++)
            {
                // The pool grows only when it is short. With 5 pooled items and 3 goods, items 0
                // to 2 are reused and items 3 and 4 are hidden below.
                if (itemList.Count < i + 1)
                {
                    item = GameObject.Instantiate(rewardItemTrans, rewardParent).GetComponent<WkCommonRewardItem>();
                    itemList.Add(item);
                }
                else
                {
                    item = itemList[i];
                }
                item.SetActive(true);
                item.SetData(data.goods[i], true);
            }
            if(itemList.Count > data.goods.Count)
            {
                for(int x = data.goods.Count; x < itemList.Count; x++)
                {
                    itemList[x].SetActive(false);
                }
            }
            // Progress text appears only for status 0. Status 1 shows the claim button, 2 the got
            // marker and 0 the in-progress marker; any other status shows none of them.
            if (data.status == 0)
            {
                this.txtValue.text = string.Format("({0}/{1})", data.currProgress, data.totalProgress);
            }
            else
            {
                this.txtValue.text = string.Empty;
            }

            this.btnGet.gameObject.SetActive(data.status == 1);
            this.gotGo.SetActive(data.status == 2);
            this.doingGo.SetActive(data.status == 0);
        }

        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

    }
}
