/*
 * Shows a help popup with a fixed, hard-coded description of the matching modes. When the dialog
 * is already open, Open calls OnShow again instead of loading the prefab, so the text is simply
 * rewritten. OnInit binds seven prefab slots and registers the close and confirm buttons, and both
 * only play the close animation and then close.
 */
using System;
using Common;
using DG.Tweening;
using Game;
using Random = UnityEngine.Random;
using GameCode.Scripts;
using IxsaRa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class DlgWkMatchPatternDesc : DlgBase
    {
        public static DlgWkMatchPatternDesc _ins = new DlgWkMatchPatternDesc();

        private GameObject _popWindow;
        private UIImage _blackBg;
        private UIText _titleText;
        private UIText _contentText;
        private GameObject _midBtnObj;
        private GameObject _closeBtnObj;
        private UIText _midBtnText;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            // m_OnOpen is used as the already-open flag: when it is set, only OnShow runs again.
            if (m_OnOpen)
            {
                OnShow();
                return;
            }
            base.LoadPrefab("DlgWkMatchPatternDesc", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }
        
        public override void OnInit(GameObject Go)
        {
            var relatedGo = m_Dlg.relatedGameObject;
            _popWindow = relatedGo[0];
            _blackBg = relatedGo[1].GetComponent<UIImage>();
            _titleText = relatedGo[2].GetComponent<UIText>();
            _contentText = relatedGo[3].GetComponent<UIText>();
            _midBtnObj = relatedGo[4];
            _closeBtnObj = relatedGo[5];
            _midBtnText = relatedGo[6].GetComponent<UIText>();
            
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 100, OnOneConfirmBtnClick);
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnShow()
        {
            base.OnShow();
 
            // The text is written in code rather than looked up by ID like the other dialogs'
            // strings, with lines separated by newline characters.
            _contentText.SetText("新手模式获得低段位匹配加成。\n常规模式获得高段位匹配加成。\n新手模式踢人惩罚加倍，更容易失去踢人权限。\n仅在9/10/12人局生效。");
        }
        
        private void OnCloseBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
        
        private void OnOneConfirmBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
    }
}
