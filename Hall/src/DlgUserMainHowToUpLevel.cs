/*
 * Help dialog that does nothing but close. The close button and the native back button both close
 * it, and if its name is on top of DlgBase.UINameStack they pop it and reset TopUIName to the page
 * beneath.
 */
using UnityEngine;
using UnityEngine.UI;

public class DlgUserMainHowToUpLevel : DlgBase
{
    public static DlgUserMainHowToUpLevel _ins = new DlgUserMainHowToUpLevel();

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgUserMainHowToUpLevel", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        var g = m_Dlg.relatedGameObject;
       
        SetEvent(10, -1, OnCloseButtonClick);
    }

    void OnCloseButtonClick(int a,object b)
    {

        Close();
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }

        }

    }
    /// <summary>
    /// A back press is ignored unless this page is on top of the stack, so a page opened over it
    /// handles back first.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        Debugger.Log("NativeBackBtnEvent TopUIName:" + TopUIName + " mzName:" + mz_Name);
        if (TopUIName == mz_Name)
        {
            Debugger.Log("NativeBackBtnEvent TopUIName1:" + TopUIName + " mzName:" + mz_Name);
            OnCloseButtonClick(0,null);
        }
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        
    }

    public override void OnShow()
    {
        base.OnShow();
    }
    
    
}
