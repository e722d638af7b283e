/*
 * Edits the deluxe room's claim text. On show it copies the current roomClaim into the input
 * field, and on confirm it sends the edited text through the luxury room module only when it is
 * non-empty and differs from the original. Either button closes the dialog; the listener hooks are
 * empty.
 */
using System;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkLuxuryRoomClaim : DlgBase
    {
        public static readonly DlgWkLuxuryRoomClaim _ins = new DlgWkLuxuryRoomClaim();
        
        private const string UIName = "DlgWkLuxuryRoomClaim";

        private UIInputField inputField;
        private string oriClaimStr;

        /// <summary>
        /// Read from the module on every access; it may be null, which SetCurClaimInfo checks.
        /// </summary>
        private BaseInfo _baseInfo
        {
            get
            {
                return Singleton<DeluxeRoomMod>.Inst.BaseInfo;
            }
        }

        #region UI Open  Destroy Show Hide Clear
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
            var game = m_Dlg.relatedGameObject;
            inputField = game[0].GetComponent<UIInputField>();
        }

        private void InitUIEvent()
        {
            SetEvent((int)WidgetType.Button, -1, OnClickBtnClose);
            SetEvent((int)WidgetType.Button, 100, OnClickBtnConfirm);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            SetCurClaimInfo();
        }

        /// <summary>
        /// 初始化事件监听
        /// </summary>
        private void InitEventListener()
        {
            
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        /// <summary>
        /// 删除事件监听
        /// </summary>
        private void DelEventListener()
        {
           
        }

        /// <summary>
        /// 当 GameObject 被 Destroy 销毁前
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// 当 GameObject Active = false -> Hide
        /// 清数据，清状态
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        void SetCurClaimInfo()
        {
            // With no info, both the field and oriClaimStr keep their values from the previous
            // show.
            if (_baseInfo == null)
            {
                return;
            }
            
            oriClaimStr = _baseInfo.roomClaim;
            inputField.text = oriClaimStr;
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void OnClickBtnConfirm(int conId, object obj)
        {
            string current = inputField.text;
            // No request is sent when nothing changed: if the original is "abc" and the field
            // still reads "abc", the dialog just closes. An empty field also just closes, so the
            // claim cannot be cleared here.
            if (string.IsNullOrEmpty(current) || oriClaimStr == current)
            {
                Close();
                return;
            }
            
            Singleton<LuxuryRoomMod>.Inst.ResetRoomClaim(current);
            
            Close();
        }
    }
}
