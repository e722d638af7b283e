/*
 * Shows a rule-text dialog whose text comes in as the Open parameter. Open stores the text, loads
 * the prefab and pushes the dialog name onto the shared UINameStack. OnInit binds the text and
 * content objects, and OnShow fills them in. Closing pops the name only while it is on top.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Hall;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DlgPetRule : DlgBase
{
		public static DlgPetRule _ins = new DlgPetRule();
        private string _ruleText;

        
        private UIText _ruleUIText;
        
        private GameObject _ruleContent;
		public override void Open(System.Action closeF,Transform trs, object param)
		{
			//界面初始化打开时的逻辑
			if (param!=null) 
			{
				// A non-string parameter becomes null here, so OnShow will close the dialog at
				// once.
				_ruleText = param as string;
			}
			LoadPrefab("DlgPetRule",closeF,trs,"");
			
			UINameStack.Push(mz_Name);
			TopUIName = UINameStack.Peek();
		}
		
		public override void OnInit(GameObject go)
		{
			GameObject[] relatedGos = m_Dlg.relatedGameObject;
			_ruleUIText = relatedGos[0].GetComponent<UIText>();
			_ruleContent = relatedGos[1];
			
			SetEvent((int)eUIEventType.MouseClick, (int)eUIID.Btn_Close, OnCloseBtnClick);
		}
		
		
		public override void OnShow()
		{
			//界面显示时的逻辑
			base.OnShow();
			// This dispatch runs before the empty check, so listeners are notified even when the
			// dialog closes immediately.
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
			if (string.IsNullOrEmpty(_ruleText))
			{
				Close();
				return;
			}
			_ruleUIText.SetText(_ruleText);
			// The content is rebuilt in the same frame so that its size fits the new text right
			// away.
			LayoutRebuilder.ForceRebuildLayoutImmediate(_ruleContent.transform.rectTransform());
		}
		
		void OnCloseBtnClick(int a,object b)
		{
			Close();
			// The pop happens only when this dialog is the top entry, so entries pushed by other
			// dialogs are left alone.
			if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
			{
				UINameStack.Pop();
				if (UINameStack.Count > 0)
				{
					TopUIName = UINameStack.Peek();
				}
			}
		}
		
		public override void NativeBackBtnEvent(object b)
		{
			// The back button is ignored unless this dialog is the topmost UI name.
			if (TopUIName == mz_Name)
			{
				OnCloseBtnClick(0,null);
			}
		}
}
