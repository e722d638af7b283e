/*
 * The main panel of a lucky-bag draw: it shows balances, the reward grid and the cost of one or
 * ten draws, and plays the draw animation. While enabled it reacts to three events. LuckyBagUpdate
 * refills the panel through InitUI, LuckyBagItemSelect opens item tips, and LuckyBagLottery finds
 * the won reward in the animation grid and runs PlayAnimatiton. That coroutine plays a highlight
 * sweep, a Spine effect on a clone and then the LuckyBagReward popup, while _playingAnimation
 * blocks further draws until it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using Spine.Unity;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class LuckyBagInfo : MonoBehaviour
    {
        public UIButton btnBg;
        public UIButton btnClose;
        public UIButton btnTitle;

        public UIButton btnOne;
        public UIButton btnTen;

        public UIText txtMoneyGold;
        public UIText txtMoneyDiamond;
        public UIText txtMoneyTicket;
        
        public GameObject objOneTicket;
        public GameObject objOneGold;
        public UIText txtOneMoneyNumber;
        public GameObject objTenTicket;
        public GameObject objTenGold;
        public UIText txtTenMoneyNumber;

        public LuckyBagItem[] luckyBagItems;
        public LuckyBagItem[] luckyBagAnimItems;

        public Transform transTween;
        public SkeletonGraphic skeleton;
        public GameObject objStar;
        public GameObject objNormalInfo;
        public LuckyBagReward luckyBagReward;
        public LuckyBagDesc luckyBagDesc;

        /// <summary>
        /// Holds the last data given to InitUI; the draw buttons read its ticket count, so InitUI
        /// must run before they are used.
        /// </summary>
        private LuckyBagResponseData _luckyBagResponseData;
        /// <summary>
        /// True from the start of PlayAnimatiton until its last step; OnClickOne and OnClickTen
        /// ignore clicks in the meantime.
        /// </summary>
        private bool _playingAnimation;

        void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagItemSelect", OnLuckyBagItemSelect);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagLottery", OnLuckyBagLottery);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagUpdate", OnLuckyBagUpdate);
        }

        void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagItemSelect", OnLuckyBagItemSelect);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagLottery", OnLuckyBagLottery);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagUpdate", OnLuckyBagUpdate);
        }

        public void OnClickBg(int a, object b)
        {
            DlgWKLuckyBag.Ins.Close();
        }

        /// <summary>
        /// With the description open, the first close returns to the normal info view, and only a
        /// second close shuts the dialog.
        /// </summary>
        public void OnClickClose(int a, object b)
        {
            if (luckyBagDesc.gameObject.activeInHierarchy)
            {
                luckyBagDesc.gameObject.SetActive(false);
                objNormalInfo.SetActive(true);
                return;
            }

            DlgWKLuckyBag.Ins.Close();
        }

        /// <summary>
        /// Opens the description only when data is loaded and it is not already showing.
        /// </summary>
        public void OnClickTitle(int a, object b)
        {
            if (_luckyBagResponseData == null)
                return;

            if (luckyBagDesc.gameObject.activeInHierarchy)
                return;

            objNormalInfo.SetActive(false);
            luckyBagDesc.Show(_luckyBagResponseData);
        }

        public void OnClickOne(int a, object b)
        {
            if (_playingAnimation)
                return;

            // The second argument is 1 when at least one ticket is held, the same threshold
            // UpdateCostInfo uses to show a ticket cost for a single draw.
            LuckyBagMod.LuckyBagLottery(1, _luckyBagResponseData.lotteryTicket > 0 ? 1 : 0);
        }

        public void OnClickTen(int a, object b)
        {
            if (_playingAnimation)
                return;

            // For mode 2 the flag needs ten or more tickets, matching the ten-draw ticket layout
            // in UpdateCostInfo.
            LuckyBagMod.LuckyBagLottery(2, _luckyBagResponseData.lotteryTicket > 9 ? 1 : 0);
        }

        /// <summary>
        /// Builds item tips from the clicked reward's goods and opens DlgWKItemTips, with the count
        /// passed as text.
        /// </summary>
        private void OnLuckyBagItemSelect(object obj)
        {
            var responseLotteryReward = obj as LuckyBagResponseLotteryReward;
            if (responseLotteryReward == null)
                return;

            var responseGood = responseLotteryReward.goods;
            var info = new ItemTipsInfo
            {
                itemId = responseGood.id,
                itemType = responseGood.type,
                iconPath = responseGood.icon,
                itemName = responseGood.title,
                propType = responseGood.propType,
                goodsType = responseGood.goodTypeName,
                itemNumber = $"{responseGood.num}",
                itemDescription = responseGood.goodDesc,
            };
            DlgWKItemTips.Ins.Open(null, null, info);
        }

        private void OnLuckyBagLottery(object obj)
        {
            var responseData = obj as LuckyBagLotteryResponse;
            if (responseData == null)
                return;

            // The target slot is the first one whose reward id matches the first reward won; if no
            // slot matches, index stays 0.
            var id = responseData.data.rewards[0].id;
            var index = 0;
            for (int i = 0; i < luckyBagAnimItems.Length; i++)
            {
                if (luckyBagAnimItems[i].CheckId(id))
                {
                    index = i;
                    break;
                }
            }

            StartCoroutine(PlayAnimatiton(index, responseData));
        }

        private IEnumerator PlayAnimatiton(int index, LuckyBagLotteryResponse msg)
        {
            _playingAnimation = true;
            PlayLotteryAnimation(index);
            // 3.2 seconds is the length of the highlight tween started just above.
            yield return new WaitForSeconds(3.2f);

            // The Spine effect plays on a fresh clone, so the template object is never played
            // itself. When its track completes, the clone starts a 0.6 second fade-in of the star
            // group, unsubscribes and destroys itself.
            skeleton.gameObject.SetActive(false);
            var skeletonGameObject = Instantiate(skeleton.gameObject, skeleton.transform.parent);
            skeletonGameObject.SetActive(true);
            var newSkeleton = skeletonGameObject.GetComponent<SkeletonGraphic>();
            Spine.AnimationState.TrackEntryDelegate complete = null;
            complete = entry =>
            {
                objStar.GetComponent<CanvasGroup>().DOFade(1, 0.6f);
                newSkeleton.AnimationState.Complete -= complete;
                Destroy(newSkeleton.gameObject);
            };
            // The stars are made transparent before the effect starts, so the fade in the
            // completion handler runs from 0 to 1.
            objStar.GetComponent<CanvasGroup>().alpha = 0;
            newSkeleton.AnimationState.SetAnimation(0, "animation", false);
            newSkeleton.AnimationState.Complete += complete;
            // The reward popup appears 1 second into the effect. 0.24 seconds later, the length of
            // its scale-in, the highlight is cleared and draws are allowed again.
            yield return new WaitForSeconds(1.0f);
            luckyBagReward.Show(msg);
            yield return new WaitForSeconds(0.24f);

            luckyBagAnimItems[index].objSelected.SetActive(false);
            _playingAnimation = false;
        }

        /// <summary>
        /// Tweens transTween's x scale to 4 over 3.2 seconds with in-out easing and reads x divided
        /// by 4 as progress. On completion the scale is reset to zero and the optional callback
        /// runs.
        /// </summary>
        private void PlayLotteryAnimation(int dest, Action callback = null)
        {
            transTween.DOScaleX(4, 3.20f)
                .SetEase(Ease.InOutQuad)
                .OnUpdate(() =>
                {
                    float scale = transTween.localScale.x / 4.0f;
                    // Progress walks an index from 0 up to 20 + dest, wrapped by the grid size,
                    // and each update lights that slot and turns off the one before it. The sweep
                    // ends on (20 + dest) % Length, which is dest when the grid size divides 20:
                    // with 10 slots and dest 3, 23 % 10 = 3.
                    int curSelect = Mathf.FloorToInt((20 + dest) * scale);
                    curSelect = curSelect % luckyBagAnimItems.Length;
                    luckyBagAnimItems[curSelect].objSelected.SetActive(true);
                    curSelect--;
                    if (curSelect < 0)
                        curSelect += luckyBagAnimItems.Length;
                    luckyBagAnimItems[curSelect].objSelected.SetActive(false);
                }).OnComplete(() =>
                {
                    transTween.localScale = Vector3.zero;
                    callback?.Invoke();
                });
        }

        private void OnLuckyBagUpdate(object obj)
        {
            var responseData = obj as LuckyBagResponseData;
            if (responseData == null)
                return;

            InitUI(responseData);
        }
        
        /// <summary>
        /// Expects lotteryRewards to hold at least as many entries as luckyBagItems; slots whose
        /// index appears in updateBoxs get the new mark.
        /// </summary>
        public void InitUI(LuckyBagResponseData luckyBagResponse)
        {
            _luckyBagResponseData = luckyBagResponse;
            UpdateMoney();

            for (int i = 0; i < luckyBagItems.Length; i++)
            {
                var item = _luckyBagResponseData.lotteryRewards[i];
                var newFlag = _luckyBagResponseData.updateBoxs.Contains(i);
                luckyBagItems[i].Init(item, newFlag);
            }
            UpdateCostInfo();

            // Stores the data's update time and the FirstInstall flag in PlayerPrefs, then
            // dispatches LuckyBagNewInfo with false.
            PlayerPrefs.SetString("LuckyBagUpdateTime", _luckyBagResponseData.updateTime.ToString());
            PlayerPrefs.SetInt("FirstInstall", 1);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuckyBagNewInfo", false);
        }

        private void UpdateMoney()
        {
            txtMoneyGold.text = _luckyBagResponseData.coins;
            txtMoneyDiamond.text = _luckyBagResponseData.diamonds;
            txtMoneyTicket.text = _luckyBagResponseData.lotteryTicket.ToString();
        }

        private void UpdateCostInfo()
        {
            // The ticket count picks the cost layout. 0 tickets shows gold prices for both draws,
            // 1 to 9 shows a ticket for one draw and gold for ten, and 10 or more shows tickets
            // for both. Only the gold prices get number text.
            switch (_luckyBagResponseData.lotteryTicket > 0 ? _luckyBagResponseData.lotteryTicket > 9 ? 2 : 1 : 0)
            { 
                case 0:
                    objOneGold.SetActive(true);
                    objTenGold.SetActive(true);

                    objOneTicket.SetActive(false);
                    objTenTicket.SetActive(false);

                    txtOneMoneyNumber.text = $"{_luckyBagResponseData.lotteryPrice}";
                    txtTenMoneyNumber.text = $"{_luckyBagResponseData.lotteryPriceTen}";
                    break;
                case 1:
                    objOneGold.SetActive(false);
                    objTenGold.SetActive(true);

                    objOneTicket.SetActive(true);
                    objTenTicket.SetActive(false);

                    txtTenMoneyNumber.text = $"{_luckyBagResponseData.lotteryPriceTen}";
                    break;
                case 2:
                    objOneGold.SetActive(false);
                    objTenGold.SetActive(false);

                    objOneTicket.SetActive(true);
                    objTenTicket.SetActive(true);
                    break;
                default: break;
            }
        }
    }
}
