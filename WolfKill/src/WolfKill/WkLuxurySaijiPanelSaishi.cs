/*
 * Shows the Saishi panel with two entry buttons and five banner images. OnShow subscribes to
 * LuxurySaiji_RefreshSaishiInfo, starts loading the banners from a URL template and asks
 * LuxuryRoomMod for match room info. The event handler stores each match's matchRoom in the button
 * matching its type. A click passes that stored value to LuxuryRoomJump with
 * WKJumpType.SaishiMain, so both buttons run the same jump and differ only in their value.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill
{
    public class WkLuxurySaijiPanelSaishi : DlgBase
    {
        public static readonly WkLuxurySaijiPanelSaishi _ins = new WkLuxurySaijiPanelSaishi();
        
        #region UI
        const string UIName = "WkLuxurySaijiPanelSaishi";

        #endregion

        #region 赛事
        private UIButton btnEnterJBS;// enters jingbiao
        private UIButton btnExitHHSY;// enters haohua

        /// <summary>
        /// Filled from prefab indices 2 to 6. SetImageInfo reads five entries from both this list
        /// and imgNameList, so all three counts must agree.
        /// </summary>
        private List<UIImage> imgList = new List<UIImage>();
        private Transform contentTrans;
        
        /// <summary>
        /// Each name in imgNameList replaces the placeholder to form one banner path.
        /// </summary>
        private static readonly string imgUrlStr = "https://assets.gamestudio.example/OtherRes/LuxuryRoom/{0}.png";

        private static readonly List<string> imgNameList = new List<string>()
{
    "img_sai_jinbiaosai_dw",
    "img_saiji_jinbiaosai_txz",
    "img_saiji_haohuasy_hxs",
    "img_saiji_haohuasy_bmq",
    "img_saiji_haohuasy_zjs"
};
        #endregion

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            this.btnEnterJBS = objs[0].GetComponent<UIButton>();
            this.btnExitHHSY = objs[1].GetComponent<UIButton>();
            
            // The list is cleared first, so a repeated init does not append a second set of
            // images.
            this.imgList.Clear();
            for (int i = 0; i < 5; i++)
            {
                UIImage img = objs[i+2].GetComponent<UIImage>();
                this.imgList.Add(img);
            }

            contentTrans = objs[7].GetComponent<Transform>();
        }

        void InitUIEvent()
        {
            SetEvent(10, 100, OnClickBtnEnterJBS);
            SetEvent(10, 200, OnClickBtnEnterHHSY);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            SetImageInfo();
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.GetMatchRoomInfo();
        }

        void SetImageInfo()
        {
            for (int i = 0; i < 5; i++)
            {
                // The loop index is copied for the closure. The for variable is shared across
                // iterations, so without the copy every callback would see 5.
                int tempIndex = i;
                string imageUrl = imgNameList[i];
                string path = string.Format(imgUrlStr, imageUrl);
               
                HttpLoad.inst.LoadGif(path, imgList[i], () =>
                {
                    imgList[tempIndex].SetNativeSize();
                });
            }
            // This layout rebuild runs right after the loads start, before any image arrives. Each
            // callback only applies SetNativeSize.
            CommonUIUtils.ForceRebuildLayoutImmediate(this.contentTrans);
        }
        
        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxurySaiji_RefreshSaishiInfo", RefreshSaishiInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxurySaiji_RefreshSaishiInfo", RefreshSaishiInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void RefreshSaishiInfo(object obj)
        {
            if (obj == null)
            {
                return;
            }

            List<LuxuryRoomSaishiData> info = obj as List<LuxuryRoomSaishiData>; 
            foreach (var v in info)
            {
                // Entries with any other match type are ignored. A later entry of the same type
                // overwrites the value an earlier one stored.
                if  (v.matchType == IxsaRa.Singleton<SaishiMod>.Inst.kMatchType_JBS)
                {
                    this.btnEnterJBS.value = v.matchRoom;
                }
                else if  (v.matchType == IxsaRa.Singleton<SaishiMod>.Inst.kMatchType_HHSY)
                {
                    this.btnExitHHSY.value = v.matchRoom;
                }
            }
        }
        private void OnClickBtnEnterJBS(int conId, object obj)
        {
            // The matchRoom value stored by RefreshSaishiInfo arrives here as the button's value.
            int matchType = Convert.ToInt32(obj);
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.SaishiMain, matchType);
        }
        private void OnClickBtnEnterHHSY(int conId, object obj)
        {
            int matchType = Convert.ToInt32(obj);
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.SaishiMain, matchType);
        }
    }
}
