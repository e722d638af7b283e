/*
 * Lets the player pick one entry from the season-pass level list and buy it. Open parses a uid
 * from its parameter and loads the prefab. OnInit wires the close, confirm and toggle controls.
 * OnShow resets the selection to the first entry, toggles move it, and confirm closes the dialog
 * and passes the chosen entry's goods and level with that uid to BuyPassport.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkSeasonPassSelect : DlgBase
    {
        /// <summary>
        /// This is a single shared instance, so fields such as curSelectUid carry over from one
        /// opening to the next.
        /// </summary>
        public static readonly DlgWkSeasonPassSelect _ins = new DlgWkSeasonPassSelect();

        private const string UIName = "DlgWkSeasonPassSelect";

        private Animation rootAnim;
        private UIText textTitle;
        private UIToggle toggleStar;
        private UIToggle toggleVip;

        /// <summary>
        /// This is an index into SeasonPassMod.Inst.spLvConfList. It is reset to 0 on every show,
        /// so the first entry is bought unless a toggle changes it.
        /// </summary>
        private int curSelectIdx;

        private int curSelectUid;
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param!=null)
            {
                // The parameter is turned into a string and parsed, so it must read as a whole
                // number or Convert.ToInt32 throws. A null parameter leaves the value from the
                // previous opening.
                curSelectUid = Convert.ToInt32(param.ToString());
            }
            
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, -1, OnClickBtnClose);
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, 100, OnClickBtnSure);
            SetEvent((int)UI_CONTROL_TYPE.TOGGLE, 1000, OnClickToggle);
        }
    
        private void InitUIObjs()
        {
            // The slots in relatedGameObject are fixed by the prefab: 0 is the animation root, 1
            // the title, and 2 and 3 the two toggles.
            GameObject[] gos = m_Dlg.relatedGameObject;
        
            rootAnim = gos[0].GetComponent<Animation>();
            textTitle = gos[1].GetComponent<UIText>();
            toggleStar = gos[2].GetComponent<UIToggle>();
            toggleVip = gos[3].GetComponent<UIToggle>();
        }

        public override void OnShow()
        {
            base.OnShow();
            curSelectIdx = 0;
        }
        
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickBtnClose(int conId,object obj)
        {
            CloseFunc();
        }

        private void CloseFunc()
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickBtnSure(int conId,object obj)
        {
            // CloseFunc only starts the close animation, so the purchase below still runs in this
            // click with the current index and uid.
            CloseFunc();
            var info = SeasonPassMod.Inst.spLvConfList[curSelectIdx];
            SeasonPassMod.Inst.BuyPassport(info.goodsId, info.passportLevel,curSelectUid);
        }

        private void OnClickToggle(int conId,object obj)
        {
            // The toggle payload is used directly as the list index, so each toggle has to carry
            // its own position in spLvConfList.
            var idx = Convert.ToInt32(obj);
            if (idx==curSelectIdx)
            {
                return;
            }
            curSelectIdx = idx;
        }
    }
}
