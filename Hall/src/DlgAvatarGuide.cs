/*
 * Runs a step-by-step guide dialog on top of the avatar screen. Open stores the step number passed
 * in and loads the prefab. OnShow registers the server-response listener, resets curStep, forces
 * the avatar dialog onto its My and Body tabs, and shows step 0. Each button click shows the next
 * step. Once all steps have been shown, a click reports curStep to the server and closes the
 * dialog. The reply comes back as the "UpdatePlayerGuideStep" event and reaches the private
 * overload.
 */
using UnityEngine;
using LitJson;
using Common.Config;
using GameCode.Scripts.Manager;

public class DlgAvatarGuide : DlgBase
{
    public static DlgAvatarGuide _ins = new DlgAvatarGuide();
    AvatarGuideUI UI;
    public const bool forceOn = false;
    private int scStep;
    private int curStep; //客户端当前步骤
    /// <summary>
    /// Sends the step as a GET request and re-dispatches the raw reply as an event, so handling
    /// happens in the private overload registered in OnShow.
    /// </summary>
    public void UpdatePlayerGuideStep(int step)
    {
        string str = string.Format(LE_COMMON_API.updatePlayerGuideStep, step);
        Debugger.Log("UpdatePlayerGuideStep CS\r\n" + str);
        Selrevio.HttpRequestUtil.AsyncGet(str, recvStr =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UpdatePlayerGuideStep", recvStr);
        });
    }

    void UpdatePlayerGuideStep(object o)
    {
        string str = (string)o;
        Debugger.Log("UpdatePlayerGuideStep SC\r\n" + str);
        var data = DressDataBase<UpdatePlayerGuideStepSC>.FromJson(str);
        // A non-zero code shows the server message in a tips dialog. A success needs no further
        // action.
        if (data.code != 0)
        {
            DlgTips._ins.Open(null, null, data.message);
        }
    }

    void OnBtnClick(int a, object b)
    {
        // curStep already holds the index of the next step because SetStep is called with a
        // post-increment. With 3 steps, the first two clicks show steps 1 and 2, and the third
        // click sees curStep 3, sends 3 and closes.
        if (curStep >= UI.steps.Count)
        {
            UpdatePlayerGuideStep(curStep);
            Close();
        }
        else
        {
            UI.SetStep(curStep++);
        }
    }
    public void Init()
    {
        DlgAvatar._ins.UI.myToggle.isOn = true;
        DlgAvatar._ins.OnEvent((int)AvatarPartTypes.P_TopMenu, (int)TopMenuType.My, 1);
        DlgAvatar._ins.UI.faceToggle.isOn = true;    //我的  人体   ”捏脸“页签
        DlgAvatar._ins.OnEvent((int)AvatarPartTypes.P_TopMenu, (int)TopMenuType.Body, 1);
    }

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // param must be a boxed int, or the cast throws.
        scStep = (int)param;
        LoadPrefab("DlgAvatarGuide", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override void OnInit(GameObject Go)
    {
        UI = Go.GetComponent<AvatarGuideUI>();
        SetEvent(10, 6, OnBtnClick);
    }
    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UpdatePlayerGuideStep", UpdatePlayerGuideStep);
        curStep = 0;
        Init();
        UI.SetStep(curStep++);
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }
}
