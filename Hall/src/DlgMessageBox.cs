/*
 * Builds a message box with a title, content and up to three configurable buttons. OpenBox stores
 * the texts, the buttons and a close callback, then loads the prefab. OnInit wires the close event
 * to OnClosePanel, maps events 1000 to 1002 to button indexes 0 to 2, and finds MessageBoxUiCtrl
 * on the root. OnShow passes the stored data to that controller. ButtonInfo carries each button's
 * label, click action and whether the click closes the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInfo
{
    /// <summary>
    /// onClick may be null, in which case OnClick skips it.
    /// </summary>
    public ButtonInfo(string btnText, bool closePanel, System.Action onClick = null)
    {
        this.btnText = btnText;
        this.closePanel = closePanel;
        this.onClick = onClick;
    }

    public string btnText;
    public bool closePanel;
    public System.Action onClick;
}

public class MessageBoxItem : MonoBehaviour
{
    public UnityEngine.UI.Text text;
    public void SetData(ButtonInfo data)
    {
        text.text = data.btnText;
    }
}

public class MessageBoxUiCtrl : MonoBehaviour
{
    public Text title;
    public Text content;

    public System.Collections.Generic.List<MessageBoxItem> messageBoxItems = new System.Collections.Generic.List<MessageBoxItem>();
    /// <summary>
    /// Each pre-placed item i is shown only when a ButtonInfo exists at index i. For example, three
    /// items with two infos hide the third item, and infos beyond the item count are ignored.
    /// buttonInfos must not be null.
    /// </summary>
    public void SetInfo(string title, string content, params ButtonInfo[] buttonInfos)
    {
        this.title.text = title;
        this.content.text = content;

        for (int i = 0; i < messageBoxItems.Count; i++)
        {
            bool valid = i < buttonInfos.Length;
            messageBoxItems[i].gameObject.SetActive(valid);
            if (valid)
            {
                messageBoxItems[i].SetData(buttonInfos[i]);
            }
        }
    }

    public void SetContentAnchor()
    {
        this.content.alignment = TextAnchor.MiddleLeft;
    }
}

public class DlgMessageBox : DlgBase
{
    public static DlgMessageBox _ins = new DlgMessageBox();

    private MessageBoxUiCtrl messageBoxUiCtrl;
    private string title;
    private string content;
    private ButtonInfo[] buttonInfos;

    private System.Action onClosedCallBack;

    private bool closePanelCallCB;
    private bool isCtrlAnchor;

    private void OnClick(int i)
    {
        // An index beyond the supplied buttons does nothing, so clicking a slot with no info has
        // no effect.
        if (buttonInfos.Length > i)
        {
            buttonInfos[i].onClick?.Invoke();
            // The button's action runs first, and the box then closes only if closePanel is set.
            if (buttonInfos[i].closePanel)
            {
                Close();
            }
        }
    }


    /// <summary>
    /// This shorter overload always asks for the close callback to run when the close button is
    /// used.
    /// </summary>
    public void OpenBox(string title, string content, System.Action closeF = null, params ButtonInfo[] buttonInfos)
    {
        OpenBox(title, content, closeF, true, buttonInfos);
    }

    /// <summary>
    /// 打开二级弹窗
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="closeF">成功回调</param>
    /// <param name="closePanelCallCB">是否关闭时执行成功回调</param>
    /// <param name="buttonInfos"></param>
    public void OpenBox(string title, string content, System.Action closeF = null, bool closePanelCallCB = true, params ButtonInfo[] buttonInfos)
    {
        this.title = title;
        this.content = content;
        this.buttonInfos = buttonInfos;
        this.onClosedCallBack = closeF;
        this.closePanelCallCB = closePanelCallCB;
        LoadPrefab("DlgMessageBox");
    }

    private void OnClosePanel()
    {
        // closeF runs only on the close-button path; buttons that close through OnClick do not
        // invoke it.
        if(closePanelCallCB)
            onClosedCallBack?.Invoke();
        Close();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);

        SetEvent(10, -1, (a, b) => { OnClosePanel(); }); //关闭
        SetEvent(10, 1000, (a, b) => { OnClick(0); });
        SetEvent(10, 1001, (a, b) => { OnClick(1); });
        SetEvent(10, 1002, (a, b) => { OnClick(2); });
        messageBoxUiCtrl = Go.GetComponent<MessageBoxUiCtrl>();
    }

    public override void OnShow()
    {
        base.OnShow();
        
        messageBoxUiCtrl.SetInfo(title, content,buttonInfos);
        // CtrlAnchor sets this flag and must be called before showing. Close clears it, so the
        // middle-left alignment applies to one showing only.
        if (isCtrlAnchor)
        {
            messageBoxUiCtrl.SetContentAnchor();
        }
    }

    public void CtrlAnchor()
    {
        isCtrlAnchor = true;
    }

    public override void Close()
    {
        base.Close();
        isCtrlAnchor = false;
    }
}
