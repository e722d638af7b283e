/*
 * Shows, in a pop-up during a game, the current room's board and rule summary along with the
 * player's own role. Open stores the template detail and loads the prefab. All filling happens in
 * OnInit: it sets the rule text and hands the detail and ResetSize to the board item. If a self
 * player exists, it also shows that player's role icon and skill text, then plays the pop-in
 * animation. OnShow and OnHide add nothing beyond the base class.
 */
using System;
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkTutorialRoomGaming : DlgBase
    {
        private WkTutorialGetTemplateByIdDetail _templateDetail;
        private GameObject _popWindow;
        private UIImage _blackBg;
        private GameObject _boardItem;
        private UIText _roomRule;
        
        private GameObject _content;
        private UIText _mySkillContent;
        private UIImage _myRoleIcon;
        
        private GameObject _bottomObj;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            WkTutorialGetTemplateByIdDetail templateDetail = param as WkTutorialGetTemplateByIdDetail;
            if (templateDetail == null)
            {
                return;
            }
            
            _templateDetail = templateDetail;
            
            LoadPrefab("DlgWkTutorialRoomGaming", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }


        /// <summary>
        /// Sizes the bottom area to 0.8 of the board item's current height, so 500 gives 400. Only
        /// the bottom area changes; the board item keeps its size.
        /// </summary>
        private void ResetSize()
        {
            Vector2 bottomSize = _bottomObj.GetComponent<RectTransform>().sizeDelta;
            RectTransform rect = _boardItem.GetComponent<RectTransform>();
            bottomSize.y = (rect.sizeDelta.y * 0.8f);
            _bottomObj.GetComponent<RectTransform>().sizeDelta = bottomSize;
        }
        
        public override void OnInit(GameObject Go)
        {
            GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            
            // Both buttons close through the pop-out animation, which calls Close when it
            // finishes.
            SetEvent(10, 100, OnBackBtnClick);
            SetEvent(10, 500, OnBackBtnClick);
            
            this._popWindow = relatedGameObject[0];
            this._blackBg = relatedGameObject[1].GetComponent<UIImage>();
            this._boardItem = relatedGameObject[2];
            this._roomRule = relatedGameObject[3].GetComponent<UIText>();
            
            this._content = relatedGameObject[4];
            this._mySkillContent = relatedGameObject[5].GetComponent<UIText>();
            this._myRoleIcon = relatedGameObject[6].GetComponent<UIImage>();

            this._bottomObj = relatedGameObject[7];

            // The room rule text is cut by Utils.SubString with a length of 60 before it is
            // displayed.
            string roomRule = Utils.SubString(Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.RoomRule, 60);
            this._roomRule.SetText(roomRule);
            
            _boardItem.GetComponent<TutorialBoardItem>().SetRoomInfo(_templateDetail, ResetSize);
            // Without a self player, the role icon and skill text stay as they are in the prefab.
            if (Singleton<TablePlayerMod>.Inst.GetSelf() != null)
            {
                // 自己
                int roleID = Singleton<TablePlayerMod>.Inst.GetSelf().RoleID;
                // In a Bct game type, a non-zero RealRoleID that differs from RoleID replaces it,
                // so the icon and text follow the real role.
                if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && 
                    Singleton<TablePlayerMod>.Inst.GetSelf().RealRoleID != 0 && 
                    roleID != Singleton<TablePlayerMod>.Inst.GetSelf().RealRoleID)
                {
                    roleID = Singleton<TablePlayerMod>.Inst.GetSelf().RealRoleID;
                }
                this._myRoleIcon.SetSprite(Config.ConfTableRoleBase.Get(roleID).roleImage);
                // The skill text is the room's description for that role, passed through
                // WkStrHelper.GetSafeStr before display.
                string txt = WkStrHelper.GetSafeStr(Singleton<RoomMod>.Inst.CheckRoomDesc(roleID));
                this._mySkillContent.SetText(txt);

            }
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnShow()
        {
            base.OnShow();
        }

        private void OnBackBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }

        public static DlgWkTutorialRoomGaming _ins = new DlgWkTutorialRoomGaming();
    }
}
