/*
 * Drives the police-phase controls on the table: choosing speaking order, joining the election,
 * destroying or handing over the badge, giving up, and the self-boom button. OnShow subscribes
 * every button listener and the static Events handlers, and OnHide removes them, so the two must
 * be called in pairs to avoid duplicate handlers. Game events show the matching panel. Clicks send
 * requests through WkPoliceMod or SkillMod and hide the panel, and a phase end hides every panel.
 * InChooseType records which choice panel was last requested, so SetOnChooseTrueRole can hide it
 * and show it again.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Common;
using IxsaRa;

namespace WolfKill
{
    public class WkPoliceRoot:MonoBehaviour
    {
        public GameObject PoliceSelectSpeakOrder;
        public UIButton ChooseInOrder;
        public UIButton ChooseDisOrder;

        public GameObject JoinPoliceChoose;
        public UIButton abandenJoinBtn;
        public UIButton JoinPoliceBtn;

        public GameObject ChooseOnePoliceRoot;
        public UIButton confirmChoosePolice;
        public UIButton abandenChoosePolice;

        public GameObject DestroyOrGivePoliceObj;
        public UIButton destroyPolice;
        public UIButton inheritChoosePolice;
        public UIButton AbandenPoliceBtn;

        public UIButton SelfBoomBtn;

        /// <summary>
        /// 1 means the speaking-order panel was last requested, 2 means the destroy-or-give panel;
        /// nothing in this class sets it back to 0.
        /// </summary>
        private int InChooseType = 0;

        public void OnShow()
        {
            // OnHide clears these buttons with RemoveAllListeners, which also drops any listener
            // added elsewhere.
            ChooseInOrder.onClick.AddListener(OnClickChooseInOrder);
            ChooseDisOrder.onClick.AddListener(OnClickChooseDisOrder);

            abandenJoinBtn.onClick.AddListener(AbandenJoinClick);
            JoinPoliceBtn.onClick.AddListener(JoinPoliceClick);
            confirmChoosePolice.onClick.AddListener(ConfirmChoosePolice);
            abandenChoosePolice.onClick.AddListener(AbandenChoosePolice);
            AbandenPoliceBtn.onClick.AddListener(AbandenPoliceBtnClick);
            SelfBoomBtn.onClick.AddListener(SelfBoomBtnClick);

            destroyPolice.onClick.AddListener(OnClickCSCompelPolice);
            inheritChoosePolice.onClick.AddListener(OnCSTurnOverPolice);

            // Static events outlive this object, so OnHide must unsubscribe the same method
            // groups.
            Events.TableBoard.OnPhaseEnd += this.OnPolicePhaseEnd;

            Events.WkPolice.PoliceChooseSpeakSort += PoliceChooseSpeakSort;
            Events.WkPolice.AbandonChoosePolice += this.CanAbandonChoosePolice;
            Events.WkPolice.CanJoinChoosePolice += this.CanJoinChoosePolice;
            Events.WkPolice.DestroyOrGivePolice += this.DestroyOrGivePolice;
        }

        public void OnHide()
        {
            this.ChooseInOrder.onClick.RemoveAllListeners();
            this.ChooseDisOrder.onClick.RemoveAllListeners();

            abandenJoinBtn.onClick.RemoveAllListeners();
            JoinPoliceBtn.onClick.RemoveAllListeners();
            confirmChoosePolice.onClick.RemoveAllListeners();
            abandenChoosePolice.onClick.RemoveAllListeners();
            AbandenPoliceBtn.onClick.RemoveAllListeners();
            SelfBoomBtn.onClick.RemoveAllListeners();

            destroyPolice.onClick.RemoveAllListeners();
            inheritChoosePolice.onClick.RemoveAllListeners();

            Events.TableBoard.OnPhaseEnd -= this.OnPolicePhaseEnd;

            Events.WkPolice.PoliceChooseSpeakSort -= PoliceChooseSpeakSort;
            Events.WkPolice.AbandonChoosePolice -= this.CanAbandonChoosePolice;
            Events.WkPolice.CanJoinChoosePolice -= this.CanJoinChoosePolice;
            Events.WkPolice.DestroyOrGivePolice -= this.DestroyOrGivePolice;
        }

        /// <summary>
        /// Both phase ids are ignored; any phase end hides every police panel and the boom button.
        /// </summary>
        private void OnPolicePhaseEnd(int paseId, int id)
        {
            Utils.SafeActive(PoliceSelectSpeakOrder, false);
            Utils.SafeActive(JoinPoliceChoose, false);
            Utils.SafeActive(ChooseOnePoliceRoot, false);
            Utils.SafeActive(AbandenPoliceBtn.gameObject, false);
            Utils.SafeActive(SelfBoomBtn.gameObject, false);
            Utils.SafeActive(DestroyOrGivePoliceObj, false);
        }

        /// <summary>
        /// Shows or hides the boom button directly; OnPolicePhaseEnd hides it again.
        /// </summary>
        public void SetCanBoom(bool canBoom)
        {
            Utils.SafeActive(SelfBoomBtn.gameObject, canBoom);
        }

        void PoliceChooseSpeakSort()
        {
            InChooseType = 1;
            Utils.SafeActive(PoliceSelectSpeakOrder, true);
        }

        void CanAbandonChoosePolice()
        {
            Utils.SafeActive(AbandenPoliceBtn.gameObject, true);
        }

        void CanJoinChoosePolice()
        {
            Utils.SafeActive(JoinPoliceChoose, true);
        }

        void OnClickChooseInOrder()
        {
            // Both order buttons send 0 as the first argument and differ only in the flag: true
            // for in order, false for reverse.
            WkPoliceMod.Inst.CSPoliceSelectSpeakOrder(0, true);
            Utils.SafeActive(PoliceSelectSpeakOrder, false);
        }

        void OnClickChooseDisOrder()
        {
            WkPoliceMod.Inst.CSPoliceSelectSpeakOrder(0, false);
            Utils.SafeActive(PoliceSelectSpeakOrder, false);
        }

        void AbandenJoinClick()
        {
            Utils.SafeActive(JoinPoliceChoose, false);
        }

        void JoinPoliceClick()
        {
            Utils.SafeActive(JoinPoliceChoose, false);
            // The panel is hidden before the join request goes out, so it closes even if the
            // request gets no reply.
            WkPoliceMod.Inst.CCSSuperiorPolice();
        }

        void DestroyOrGivePolice()
        {
            InChooseType = 2;
            Utils.SafeActive(DestroyOrGivePoliceObj, true);
        }

        /// <summary>
        /// With true, the panel matching InChooseType reappears. With false, both choice panels are
        /// hidden and InChooseType is kept. Example: after DestroyOrGivePolice, false hides the
        /// badge panel and a later true shows it again.
        /// </summary>
        public void SetOnChooseTrueRole(bool choose)
        {
            if (choose)
            {
                if (InChooseType == 1)
                {
                    Utils.SafeActive(PoliceSelectSpeakOrder, true);
                }
                else if (InChooseType == 2)
                {
                    Utils.SafeActive(DestroyOrGivePoliceObj, true);
                }
            }
            else
            {
                Utils.SafeActive(PoliceSelectSpeakOrder, false);
                Utils.SafeActive(DestroyOrGivePoliceObj, false);
            }
        }

        void ConfirmChoosePolice()
        {
        }

        void AbandenChoosePolice()
        {
        }

        /// <summary>
        /// Asks for confirmation first. Only the right button sends the give-up request and hides
        /// the give-up button.
        /// </summary>
        void AbandenPoliceBtnClick()
        {
            DialogCommonParam param = new DialogCommonParam
            {
                titleText = WkStrHelper.GetSafeStr(10160081),
                text = WkStrHelper.GetSafeStr(10160082),
                leftBtnText = WkStrHelper.GetSafeStr(10180002),
                rightBtnText = WkStrHelper.GetSafeStr(10180001),
                rightBtnAction = delegate ()
                {

                    WkPoliceMod.Inst.CSPoliceWaterBrea();
                    this.AbandenPoliceBtn.gameObject.SetActive(false);
                }
            };

            DialogCommon._ins.Open(null, null, param);
        }

        /// <summary>
        /// Only the first current skill is checked. ID 30012 opens the NormalWolfBoom dialog and
        /// 30141 the Use301041Boom dialog; any other ID does nothing.
        /// </summary>
        void SelfBoomBtnClick()
        {
            List<SkillMod.SkillInfo> skillInfo = SkillMod.Inst.GetCurSkillInfos();

            if (skillInfo != null && skillInfo.Count > 0)
            {
                //请求参数: 一枚白天自爆技能。
                if (skillInfo[0].SkillID == 30012)
                {
                    NormalWolfBoom();
                }
                if (skillInfo[0].SkillID == 30141)
                {
                    Use301041Boom();
                }
            }
        }

        /// <summary>
        /// Builds the confirm dialog for the first skill. Diamond or coin cost sets the money icon,
        /// puts the cost amount on the right button and picks the paid text. A cost type of 0 or
        /// less, or exactly 200, then overrides the text. Example: coin cost with costCoins 50
        /// gives a coin icon and a button reading "50".
        /// </summary>
        void NormalWolfBoom()
        {
            List<SkillMod.SkillInfo> skillInfos = SkillMod.Inst.GetCurSkillInfos();
            SkillMod.SkillInfo skillInfo = skillInfos[0];

            var costType = skillInfo.costType;
            var iconName = string.Empty;
            // Default text and button label, kept when the cost type matches none of the cases
            // below.
            var skillCostString = WkStrHelper.GetSafeStr(10190035);
            var btnRightContact = WkStrHelper.GetSafeStr(10180001);

            if (costType == (int)eCostType.Diamond)
            {
                iconName = WkCommonMod.GetMoneyIconNameByType(eCostType.Diamond);
                btnRightContact = skillInfo.costDiamond.ToString();
                skillCostString = WkStrHelper.GetSafeStr(10190063);   //是否用$发动白天自爆,发动自爆会结束当前白天
            }
            else if (costType == (int)eCostType.Coin)
            {
                iconName = WkCommonMod.GetMoneyIconNameByType(eCostType.Coin);
                btnRightContact = skillInfo.costCoins.ToString();
                skillCostString = WkStrHelper.GetSafeStr(10190063);  //是否用$发动白天自爆,发动自爆会结束当前白天
            }

            if (costType <= 0)
            {
                skillCostString = WkStrHelper.GetSafeStr(10190065); //是否确定发动白天自爆，发动自爆会结束当前白天
            }

            if (costType == 200)
            {
                skillCostString = WkStrHelper.GetSafeStr(10190035);  //是否确定发动自爆
            }

            DialogCommonParam param = new DialogCommonParam
            {
                btnSpriteName = iconName,
                text = skillCostString,
                leftBtnText = WkStrHelper.GetSafeStr(10180002),
                rightBtnText = btnRightContact,
                rightBtnAction = delegate ()
                {
                    // skillInfo was captured when the dialog opened, so the confirmed skill is the
                    // one shown; the seat is read at click time.
                    if (skillInfos != null && skillInfos.Count > 0)
                    {
                        int seatID = TablePlayerMod.Inst.GetSelf().SeatID;
                        int skillId = skillInfo.SkillID;
                        SkillMod.Inst.UseSkill(seatID, skillId, 0);
                    }
                }
            };

            DialogCommon._ins.Open(null, null, param);
        }

        /// <summary>
        /// Same flow as NormalWolfBoom, but diamond and coin costs use string 10190064 for the
        /// text.
        /// </summary>
        void Use301041Boom()
        {
            List<SkillMod.SkillInfo> skillInfos = SkillMod.Inst.GetCurSkillInfos();
            SkillMod.SkillInfo skillInfo = skillInfos[0];

            var costType = skillInfo.costType;
            var iconName = string.Empty;

            var skillCostString = WkStrHelper.GetSafeStr(10190035);
            var btnRightContact = WkStrHelper.GetSafeStr(10180001);

            if (costType == (int)eCostType.Diamond)
            {
                iconName = WkCommonMod.GetMoneyIconNameByType(eCostType.Diamond);
                btnRightContact = skillInfo.costDiamond.ToString();
                skillCostString = WkStrHelper.GetSafeStr(10190064); //是否用$发动黑夜自爆,发动自爆会结束当前黑夜
            }
            else if (costType == (int)eCostType.Coin)
            {
                iconName = WkCommonMod.GetMoneyIconNameByType(eCostType.Coin);
                btnRightContact = skillInfo.costCoins.ToString();
                skillCostString = WkStrHelper.GetSafeStr(10190064);  //是否用$发动黑夜自爆,发动自爆会结束当前黑夜
            }

            if (costType <= 0)
            {
                // Replaces any cost text for a cost type of 0 or less; 200 is checked afterwards
                // and wins over it.
                skillCostString = WkStrHelper.GetSafeStr(10190065);
            }

            if (costType == 200)
            {
                skillCostString = WkStrHelper.GetSafeStr(10190035);  //是否确定发动自爆
            }

            DialogCommonParam param = new DialogCommonParam
            {
                btnSpriteName = iconName,
                text = skillCostString,
                leftBtnText = WkStrHelper.GetSafeStr(10180002),
                rightBtnText = btnRightContact,
                rightBtnAction = delegate ()
                {
                    if (skillInfos != null && skillInfos.Count > 0)
                    {
                        int seatID = TablePlayerMod.Inst.GetSelf().SeatID;
                        int skillId = skillInfo.SkillID;
                        SkillMod.Inst.UseSkill(seatID, skillId, 0);
                    }
                }
            };

            DialogCommon._ins.Open(null, null, param);
        }

        void OnClickCSCompelPolice()
        {
            // Sends the destroy request and changes no panel here; phase end or
            // SetOnChooseTrueRole hide it.
            WkPoliceMod.Inst.CSCompelPolice();
        }

        void OnCSTurnOverPolice()
        {
            var chooseseat = WkPoliceMod.Inst.ChooseSeat;

            // The chosen seat must lie between 0 and TablePlayersCount inclusive; otherwise no
            // hand-over request is sent.
            if (chooseseat >= 0 && chooseseat <= TablePlayerMod.Inst.TablePlayersCount)
            {
                WkPoliceMod.Inst.CSTurnOverPolice(WkPoliceMod.Inst.ChooseSeat);
            }
        }
    }
}
