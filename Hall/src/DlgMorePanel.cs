/*
 * Shared "more actions" dialog for one user, created lazily through Ins. Open reads an object[] of
 * type, userId and optional nickname, loads the prefab and pushes the dialog name onto the shared
 * UI name stack. OnShow shows or hides the jubao and lahei buttons by type and subscribes to
 * UI_RefreshBlackState__; OnHide removes that subscription and pops the stack. The jubao button
 * resolves the nickname, asking the player module if none was passed, opens DlgComplaint with
 * [userId, nickName] and closes. The lahei button asks the NIM module to SetBlack, and the dialog
 * closes when the refresh event confirms switch 1 for this user.
 */
using System;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Proto;
using Cysharp.Threading.Tasks;

/// <summary>
/// 更多操作Panel
/// </summary>
public class DlgMorePanel : DlgBase
{
    private static DlgMorePanel ins = null;

    protected int userId;
    protected string nickName;

    /// <summary>
    /// OnShow has no branch for type 3, so both buttons keep whatever active state they already
    /// had.
    /// </summary>
    protected int type = 0;//0他人 ，1自己，2路人(未关注)，3关注

    protected GameObject jubaoObj;
    protected GameObject laheiObj;

    public static DlgMorePanel Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new DlgMorePanel();
            }

            return ins;
        }
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        // The expected layout is [type, userId, nickname]. The nickname is read for type 0 and, if
        // present, for type 2. Because the instance is shared, any field not set here keeps its
        // value from the previous Open.
        if (param is Array)
        {
            var paramLst = param as object[];
            type = (int)paramLst[0];
            if (type == 0)
            {
                userId = (int)paramLst[1];
                nickName = (string)paramLst[2];
            }
            else if (type == 1)
            {
                userId = (int)paramLst[1];
            }
            else if (type == 2)
            {
                userId = (int)paramLst[1];

                if (paramLst.Length >= 3)
                {
                    nickName = (string)paramLst[2];
                }
            }
        }
        base.LoadPrefab("DlgMorePanel", closeF, trs);
        // This push is paired with UINameStackPop in OnHide. TopUIName is what NativeBackBtnEvent
        // compares against.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        var relatedObj = m_Dlg.relatedGameObject;
        // relatedGameObject order in the prefab: index 0 is jubao, index 1 is lahei.
        jubaoObj = relatedObj[0];
        laheiObj = relatedObj[1];

        SetEvent(EventTypeHall.CLICK_EVENT, 1, OnBackBtnClick);
        SetEvent(EventTypeHall.CLICK_EVENT, 2, OnJuBaoBtnClick);
        SetEvent(EventTypeHall.CLICK_EVENT, 3, OnLaHeiBtnClick);
    }

    public override void OnShow()
    {
        // Removed again in OnHide, so the handler only reacts while the panel is shown.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshBlackState__", OnRefreshBlackState);

        if (type == 0)
        {
            Utils.SafeActive(jubaoObj, true);
            Utils.SafeActive(laheiObj, false);
        }
        else if (type == 1)
        {
            Utils.SafeActive(jubaoObj, false);
            Utils.SafeActive(laheiObj, true);
        }
        else if (type == 2)
        {
            Utils.SafeActive(jubaoObj, true);
            Utils.SafeActive(laheiObj, true);
        }

        base.OnShow();
    }

    /// <summary>
    /// Returns the cached nickname when there is one. Otherwise it waits for GetUserInfoByUid's
    /// callback, which stores the nickname and completes the source. If the callback never runs,
    /// the await never finishes and the complaint dialog is not opened.
    /// </summary>
    async UniTask<string> GetNickNameAsync()
    {
        if (!string.IsNullOrEmpty(nickName))
            return nickName;

        var task = new UniTaskCompletionSource();
        Singleton<TW_PlayerMod>.Inst.GetUserInfoByUid(userId, (userData) =>
        {
            this.nickName = userData.nickname;
            task.TrySetResult();
        });

        await task.Task;
        return nickName;
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshBlackState__", OnRefreshBlackState);

        UINameStackPop();
    }

    protected virtual void OnRefreshBlackState(object obj)
    {
        if (obj == null)
        {
            return;
        }

        // The payload is {uid, switch}. Events for other users are ignored. Switch 1 shows a toast
        // and closes the panel; any other value only shows a toast.
        var objArr = obj as object[];
        int blackUid = Convert.ToInt32(objArr[0]);
        int blackSwitch = Convert.ToInt32(objArr[1]);
        if (blackUid != userId)
        {
            return;
        }

        if (blackSwitch == 1)
        {
            //拉黑成功
            UIHallUtils.ShowToast("拉黑成功");
            Close();
        }
        else
        {
            UIHallUtils.ShowToast("取消拉黑成功");
        }
    }

    /// <summary>
    /// 返回键点击
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        // Only the topmost dialog handles the back key.
        if (DlgBase.TopUIName == mz_Name)
        {
            this.OnBackBtnClick(0, b);
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected virtual void OnBackBtnClick(int a, object b)
    {
        Close();
    }

    protected virtual async void OnJuBaoBtnClick(int a, object b)
    {
        // Handlers are async void, so Close runs only after the nickname lookup has finished.
        string nickName = await GetNickNameAsync();
        object[] data = new object[2];
        data[0] = userId;
        data[1] = nickName;
        DlgComplaint._ins.Open(null, null, data);

        Close();
    }

    protected virtual void OnLaHeiBtnClick(int a, object b)
    {
        // Switch 1 is sent here; the outcome arrives later through UI_RefreshBlackState__.
        Singleton<TW_NimMod>.Inst.SetBlack(userId, 1);
    }
}
