/*
 * Tells the user about an heir appointment. It uses a title from the string table and a body
 * formatted with InheritMembersGetData.message, and the close and confirm buttons both just close
 * it. OnShow reads InheritMembersGetData directly, and DlgWkRoomInheritMember sets it to null on
 * hide, so the data must be loaded again before this dialog is shown.
 */
using System;
using DG.Tweening;

namespace WolfKill
{
    /// <summary>
    /// 任命传承者的提醒
    /// </summary>
    public class DlgWkRoomInheritPerson : DlgBase
    {
        public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
        {
            // The param argument is not read; everything shown comes from DeluxeRoomMod when the
            // dialog is shown.
            base.LoadPrefab("DlgWkRoomInheritPerson", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnInit(UnityEngine.GameObject Go)
        {
            UnityEngine.GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            // Index 0 of the related objects is the title and index 1 is the body, following the
            // prefab's order.
            _titleText = relatedGameObject[0].GetComponent<UIText>();
            _mainText = relatedGameObject[1].GetComponent<UIText>();
            

            SetEvent(10, 1, new System.Action<int, object>(OnCloseClick));
            SetEvent(10, 100, new System.Action<int, object>(OnConfirmClick));
        }

        public override void OnShow()
        {
            base.OnShow();
            _titleText.SetText(WkStrHelper.GetSafeStr(10190202));
            // The server message is inserted as argument 0 of the body's format string.
            _mainText.SetText(string.Format(WkStrHelper.GetSafeStr(10190203), DeluxeRoomMod.Inst.InheritMembersGetData.message));
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        private void OnCloseClick(int a, object b)
        {
            Close();
        }

        private void OnConfirmClick(int a, object b)
        {
            Close();
        }

        /// <summary>
        /// A single shared instance is used, and its text fields are bound once in OnInit.
        /// </summary>
        public static DlgWkRoomInheritPerson _ins = new DlgWkRoomInheritPerson();
        
        //标题
        public UIText _titleText;
        //主文本
        public UIText _mainText;
    }
}
