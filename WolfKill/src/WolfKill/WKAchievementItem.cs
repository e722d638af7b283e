/*
 * Fills one achievement row from an AchievementTable entry: icon, name, description with a
 * coloured progress suffix, and up to three reward slots. SetData is the full view with completion
 * marker, time and level arrows. SetDataOne shows the same text but hides the marker and both
 * arrows. Both finish in SetupRewardItems, which reads the entry's state: 1 lights the reward
 * effects and enables claiming, and 2 marks the rewards as received.
 */
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKAchievementItem : MonoBehaviour
    {
        /// <summary>
        /// These values equal the button ids DlgWkAchievementMain binds for claiming (2000) and
        /// reward tips (1000).
        /// </summary>
        private const int ControlIDGetReward = 2000;
        private const int ControlIDShowRewardInfo = 1000;
        /// <summary>
        /// For example, progress 3 of 10 renders as a coloured "(3/10)".
        /// </summary>
        private const string ProgressFormat = "<color=#F77516>({0}/{1})</color>";
        
        [SerializeField] private GameObject itemObj;
        [SerializeField] private UIImage imgDi;
        [SerializeField] private UIImage imgIcon;
        [SerializeField] private GameObject txtFinish;
        [SerializeField] private UIText txtTime;
        [SerializeField] private UIText txtName;
        [SerializeField] private UIText txtDesc;
        [SerializeField] private WkCommonRewardItem rewardItem1;
        [SerializeField] private WkCommonRewardItem rewardItem2;
        [SerializeField] private WkCommonRewardItem rewardItem3;
        [SerializeField] private GameObject itemEff1;
        [SerializeField] private GameObject itemEff2;
        [SerializeField] private GameObject itemEff3;
        [SerializeField] private UIButton btnArrowL;
        [SerializeField] private UIButton btnArrowR;
        [SerializeField] private UIButton btnDi;
        [SerializeField] private UIButton btnReward;
        
        private readonly List<WkCommonRewardItem> rewardItems = new List<WkCommonRewardItem>();
        private readonly List<GameObject> effectList = new List<GameObject>();

        /// <summary>
        /// The lists are rebuilt on each enable so that rewardItems[i] and effectList[i] always
        /// pair the same serialized slot.
        /// </summary>
        private void OnEnable()
        {
            rewardItems.Clear();
            rewardItems.Add(rewardItem1);
            rewardItems.Add(rewardItem2);
            rewardItems.Add(rewardItem3);
            
            effectList.Clear();
            effectList.Add(itemEff1);
            effectList.Add(itemEff2);
            effectList.Add(itemEff3);
        }

        public void SetData(AchievementTable confCJ)
        {
            if (confCJ == null)
            {
                Debug.LogError("成就配置数据为空");
                return;
            }
            
            imgIcon.SetSprite(confCJ.achievementIcon);
            txtName.text = confCJ.achievementName;
            var progressText = string.Format(ProgressFormat, confCJ.currProgress,
                confCJ.achievementTimes);
            var info = confCJ.description + progressText;
            txtDesc.SetText(info);
            // A non-empty completion time string is what marks the entry as finished.
            var isFinished = !string.IsNullOrEmpty(confCJ.compTimeStr);
            txtFinish.SetActive(isFinished);
            txtTime.SetText(confCJ.compTimeStr);
            int achievementGroup = confCJ.achievementGroup;
            int achievementGroupLevel = confCJ.achievementGroupLevel;
            // Both arrows carry the group id; the left arrow is hidden at level 1 and the right
            // one from level 3 up.
            btnArrowL.value = achievementGroup;
            btnArrowL.gameObject.SetActive(achievementGroupLevel > 1);
            btnArrowR.value = achievementGroup;
            btnArrowR.gameObject.SetActive(achievementGroupLevel < 3);
            SetupRewardItems(confCJ);
        }
        
        public void SetDataOne(AchievementTable confCJ)
        {
            if (confCJ == null)
            {
                Debug.LogError("成就配置数据为空");
                return;
            }
            imgIcon.SetSprite(confCJ.achievementIcon);
            txtName.text = confCJ.achievementName;
            var progressText = string.Format(ProgressFormat, confCJ.currProgress,
                confCJ.achievementTimes);
            var info = confCJ.description + progressText;
            txtDesc.SetText(info);
            txtFinish.SetActive(false);
            btnArrowL.gameObject.SetActive(false);
            btnArrowR.gameObject.SetActive(false);
            SetupRewardItems(confCJ);
        }
        
        private void SetupRewardItems(AchievementTable confCJ)
        {
            if(confCJ == null || confCJ.goodsSets == null) return;
            List<WKCommonRewardData> goodsSets = confCJ.goodsSets;
            int itemsCount = goodsSets.Count;
            // State 1 means the reward can be claimed.
            var hasReward = confCJ.state == 1;
            int itemIdx = confCJ.sn;
            
            // Slots beyond the goods count are hidden, and goods beyond the three slots are not
            // shown.
            for (int i = 0; i < rewardItems.Count; i++)
            {
                var haveConf = i < itemsCount;
                rewardItems[i].gameObject.SetActive(haveConf);
                effectList[i].gameObject.SetActive(haveConf && hasReward);
                if (haveConf)
                {
                    var conf = goodsSets[i];
                    rewardItems[i].SetData(conf, true);
                    rewardItems[i].SetImgGotVisible(confCJ.state == 2);
                    // btnReward is only updated when at least one goods entry exists.
                    btnReward.gameObject.SetActive(hasReward);
                }
            }
            // btnDi carries the achievement's sn and is clickable only while the reward is
            // claimable.
            btnDi.value = itemIdx;
            btnDi.interactable = hasReward;
        }
    }
}
