/*
 * Dialog listing passport gift options for one other player, whose uid and name are given on open.
 * On show it registers for the RefreshPassportGiftList event and asks WKPassportMod for that
 * player's gift list. Each list it receives is drawn by cloning a hidden template row and reusing
 * earlier clones. A buy click asks for confirmation and then calls the purchase method that fits
 * the entry's activity type, and a flag blocks repeat clicks for a short delay. A help click opens
 * a description chosen by actType.
 */
using System;
using System.Collections.Generic;
using WolfKill.Config;
using WolfKill;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// One shared instance lives in _ins, so the fields below persist between openings until
    /// OnDestroy clears them.
    /// </summary>
    public class WKPassportGift : DlgBase
    {
        public static readonly WKPassportGift _ins = new WKPassportGift();

        private const string UIName = "WKPassportGift";
        
        private Transform giftParent;
        private Transform giftItemTrans;
        private GameObject scrollObj;
        private GameObject emptyObj;

        private List<WKPassportGiftData> giftDataList = new List<WKPassportGiftData>();
        private List<WKPassportGiftItem> giftItemList = new List<WKPassportGiftItem>();

        private int curPlayerUid;
        private string curPlayerName;

        private bool isBuyPassport;

        /// <summary>
        /// obj is read only when it is an object array of at least two items, with the uid at 0 and
        /// the name at 1. Otherwise the uid and name from the previous opening stay.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object obj)
        {
            if (obj != null)
            {
                var objs = obj as object[];
                if (objs != null && objs.Length > 1)
                {
                    curPlayerUid = (int) objs[0];
                    curPlayerName = (string) objs[1];
                }
            }

            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(UnityEngine.GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)ZEventType.ZEvent_Click, 1900, OnClickBuyPassport);
            SetEvent((int)ZEventType.ZEvent_Click, 3900, OnClickHelp);
        }

        /// <summary>
        /// relatedGameObject order is gift parent, template row, scroll area, empty hint. The
        /// template is hidden so only its clones are seen.
        /// </summary>
        private void InitUIObjs()
        {
            var uiMain = (UIMod) m_Dlg;
            var goList = uiMain.relatedGameObject;
            giftParent = goList[0].transform;
            giftItemTrans = goList[1].transform;
            giftItemTrans.gameObject.SetActive(false);
            scrollObj = goList[2];
            emptyObj = goList[3];
            emptyObj.SetActive(false);
        }
        
        #region 事件注册

        /// <summary>
        /// The listener is added before the request, so a RefreshPassportGiftList event raised for
        /// that request is handled.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            IxsaRa.Singleton<WKPassportMod>.Inst.GetPassportGiftListByUid(curPlayerUid);
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent($"RefreshPassportGiftList", RefreshPassportGiftList);
        }

        /// <summary>
        /// Removes the listener that OnShow added.
        /// </summary>
        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent($"RefreshPassportGiftList", RefreshPassportGiftList);
        }

        /// <summary>
        /// Stops the coroutines on every cloned row before dropping them, and resets the buy guard.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            giftDataList.Clear();
            for (int i = 0; i < giftItemList.Count; i++)
            {
                giftItemList[i].ClearCoroutine();
            }
            giftItemList.Clear();
            isBuyPassport = false;
        }

        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        /// <summary>
        /// A null payload is ignored. Rows up to the data count are reused or cloned from the
        /// template and given their index; the rest are hidden. For example, three clones with two
        /// entries leave the third hidden.
        /// </summary>
        private void RefreshPassportGiftList(object obj)
        {
            if (obj == null)
            {
                return;
            }

            giftDataList = obj as List<WKPassportGiftData>;
            
            int curCount = giftDataList.Count;
            scrollObj.SetActive(curCount > 0);
            emptyObj.SetActive(curCount <= 0);
            // An empty list shows only the empty hint and skips row updates.
            if(curCount <= 0) ///无数据
                return;
            
            for (int i = 0; i < curCount; i++)
            {
                WKPassportGiftItem cItem;
                if (giftItemList.Count < i + 1)
                {
                    cItem = UnityEngine.Object.Instantiate(giftItemTrans, giftParent).GetComponent<WKPassportGiftItem>();
                    giftItemList.Add(cItem);
                }
                else
                {
                    cItem = giftItemList[i];
                }
                cItem.SetActive(true);
                cItem.SetData(giftDataList[i], i);
            }

            if (giftItemList.Count > curCount)
            {
                for (int i = curCount; i < giftItemList.Count; i++)
                {
                    giftItemList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// obj is converted to an index into giftDataList. isBuyPassport stops further confirm
        /// dialogs until DelayResetBuyPassportStatus clears it, and that timer starts when the
        /// dialog opens.
        /// </summary>
        private void OnClickBuyPassport(int conId, object obj)
        {
            int index = Convert.ToInt32(obj);
            if(isBuyPassport) return;
            isBuyPassport = true;
            var msg = $"确认赠送:{curPlayerName}\nUID:{curPlayerUid}";
            CommonUIUtils.ShowDialogCommon(msg, 10180002, 10180001, () =>
                {
                    // Only the first PassportConfigVo is used. PASSPORT_TYPE_K buys by goods id
                    // and passportLevel; other types buy by goods id, type and sn. Both paths buy
                    // for curPlayerUid.
                    WKPassportGiftData data = giftDataList[index];
                    PassportConfigVo config = data.passportConfigVos[0];
                    ActivityType type = (ActivityType) data.actType;
                    if (type == ActivityType.PASSPORT_TYPE_K)
                    {
                        IxsaRa.Singleton<WKPassportMod>.Inst.BuyPassportDuanwei(config.goodsId, config.passportLevel, curPlayerUid);
                    }
                    else
                    {
                        IxsaRa.Singleton<WKPassportMod>.Inst.BuyPassport(config.goodsId, type, data.sn, curPlayerUid);

                    }
                });
            DelayResetBuyPassportStatus();
        }

        /// <summary>
        /// async void: awaits Delay(1500) and then clears the guard, whether or not the dialog was
        /// confirmed.
        /// </summary>
        private async void DelayResetBuyPassportStatus()
        {
            await Delay(1500);
            isBuyPassport = false;
        }
        
        /// <summary>
        /// actType 0 and 1 use fixed text ids. Any other actType reads desc from the
        /// ConfTableActivityDailyMain row for the entry's sn. The title is always text id 10191100.
        /// </summary>
        private void OnClickHelp(int conId, object obj)
        {
            var index = Convert.ToInt32(obj);
            WKPassportGiftData data = giftDataList[index];
            int descId;
            if (data.actType == 0)
            {
                descId = 10220002;
            }
            else if (data.actType == 1)
            {
                descId = 10220003;
            }
            else
            {
                var confActivity = ConfTableActivityDailyMain.Get(data.sn);
                descId = confActivity.desc;
            }
            
            DlgWkSimpleHelpParam wkSimpleHelpParam = new DlgWkSimpleHelpParam
            {   
                titleText = WkStrHelper.GetSafeStr(10191100),
                infoText  = WkStrHelper.GetSafeStr(descId)
            };
            
            DlgWkSimpleHelp._ins.Open(null, null, wkSimpleHelpParam);
        }
    }
}
