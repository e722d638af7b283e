/*
 * A popup for draw results, which LuckyBagInfo calls with the lottery response. It scales in,
 * fills the one-reward or ten-reward layout and hides itself after two seconds.
 */
using System.Collections;
using DG.Tweening;
using LitJson;
using Selrevio;
using UnityEngine;
using WolfKill;

namespace WolfKill
{
    public class LuckyBagReward : MonoBehaviour
    {
        public UIButton btnClose;
        public GameObject objRewardOne;
        public LuckyBagRewardItem luckyBagRewardItem;
        public GameObject objRewardTen;
        public Transform scaleTransform;

        void OnEnable()
        {
        }

        void OnDisable()
        {
            // Any pending HideUI is stopped whenever the popup is disabled.
            StopAllCoroutines();
        }

        public void OnClickClose(int a, object b)
        {
            gameObject.SetActive(false);
        }

        public void Show(LuckyBagLotteryResponse msg)
        {
            gameObject.SetActive(true);
            scaleTransform.localScale = Vector3.zero;
            scaleTransform.DOScale(Vector3.one, 0.24f);

            var rewardCount = msg.data.rewards.Count;
            // Only counts 1 and 10 are handled; any other count leaves both layouts as they were.
            switch (rewardCount)
            {
                case 1:
                    objRewardOne.SetActive(true);
                    objRewardTen.SetActive(false);
                    luckyBagRewardItem.Init(msg.data.rewards[0]);
                    break;
                case 10:
                    objRewardOne.SetActive(false);
                    objRewardTen.SetActive(true);
                    var count = objRewardTen.transform.childCount;
                    for (var i = 0; i < count; i++)
                    {
                        var child = objRewardTen.transform.GetChild(i);
                        if (child.gameObject.activeSelf)
                        {
                            // Children from index 8 onward read the previous reward, so child 8
                            // shows reward 7 and child 10 shows reward 9. Inactive children are
                            // skipped.
                            child.GetComponent<LuckyBagRewardItem>().Init(msg.data.rewards[i >= 8 ? i - 1 : i]);
                        }
                    }
                    break;
            }
            StartCoroutine(HideUI());
        }

        private IEnumerator HideUI()
        {
            yield return new WaitForSeconds(2f);
            gameObject.SetActive(false);
        }
    }
}
