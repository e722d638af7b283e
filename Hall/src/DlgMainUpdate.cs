/*
 * Dialog shown while the hall resources update. Open starts the update through TW_MainUpdateMod
 * and subscribes to its begin, progress, finish and quit events. Each of those events, and a 0.1 s
 * real-time timer, redraws the version and progress texts. Finish or quit calls Close, which opens
 * DlgLogin, starts background loading, tears down the view, events and timer, and reports how long
 * the dialog was open. QuickCheckNeedUpdate is a separate static check that callers can run before
 * opening it.
 */
using System;
using System.IO;
using Common;
using LitJson;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgMainUpdate : DlgBase
{
    public static DlgMainUpdate _ins = new DlgMainUpdate();
    private static bool USE_PREFAB = false;  //有时候prefab会替换前后依赖关系，导致不可预测的错误，所以写成不用资源管理的
    private Transform Center;
    private UIText textVersion, textProgress;
    private Slider slider;

    string remoteVersion;
    float progress;
    GmTimer updateTimer;
    float openTime;
    string progressText;
    string remoteVerText;
    private DlgMainUpdateNoRes mainUpdateNoRes;

    protected override string daDianName { get => "mainUpdate"; }

    /// <summary>
    /// Returns false only when the server version is read and CheckTWUpdate reports nothing to
    /// update; a failed read or any exception leaves the answer true, so errors lean toward
    /// updating.
    /// </summary>
    public static bool QuickCheckNeedUpdate()
    {
        bool needUpdate = true;
        try
        {
            string strVerData;
            if (needUpdate && VersionHelper.GetServerVersionFull(out strVerData))
            {
                try
                {
                    //校验tuwan3D资源版本
                    needUpdate = TW_MainUpdateMod.CheckTWUpdate((string)JsonMapper.ToObject(strVerData)["data"]["selrevio3DVersionData"]);
                }
                catch (Exception ex)
                {
                    Debugger.LogError($"----DlgMainUpdate::QuickCheckNeedUpdate check selrevio3DVersionData hit execption {ex}");
                    needUpdate = true;
                }
            }
        }
        catch (Exception ex)
        {
            Debugger.LogError($"----DlgMainUpdate::QuickCheckNeedUpdate hit execption {ex}");
            needUpdate = true;
        }
        Debugger.Log($"----DlgMainUpdate::QuickCheckNeedUpdate needUpdate={needUpdate}");
        return needUpdate;
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        openTime = Time.realtimeSinceStartup;
        Debugger.Log("----------------DlgMainUpdate::Open");
        DaDianSystem.DaDian(new da_param<string>(TW_GameUpdateMod.EVENT_ResUpdate_Start), TW_GameUpdateMod.EVENT_ResUpdate_DaDian_Indent,
              TW_GameUpdateMod.EVENT_ResUpdate_DaDian_Part, "");
        base.Open(closeF, trs, param);
        // With USE_PREFAB false this branch is never taken, and the view built in code by
        // DlgMainUpdateNoRes is used instead.
        if (USE_PREFAB && ResourceManager.instance.IsHasAssets(AssetType.MAIN, AppConst.MAIN_UI_DLG_MAINUPDATE_NAME))
        {
            LoadPrefab("DlgMainUpdate", closeF, trs);
        }
        else
        {
            Debug.Log($"====DlgMainUpdate::Open 使用非prefab资源");
            mainUpdateNoRes = DlgMainUpdateNoRes.Create();
            // As LoadPrefab does, so that Close runs the caller's callback.
            mz_Name = AppConst.MAIN_UI_DLG_MAINUPDATE_NAME;
            m_CloseFunc = closeF;
        }
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TW_MainUpdateMod.EVENT_ResUpdateQuit, ResUpdateQuit);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TW_MainUpdateMod.EVENT_ResUpdateFinish, ResUpdateFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TW_MainUpdateMod.EVENT_ResUpdate, ResUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TW_MainUpdateMod.EVENT_ResUpdateBegin, ResUpdateBegin);

        openTime = Time.realtimeSinceStartup;
        // Repeats every 0.1 s so the dots keep moving even when no progress event arrives.
        updateTimer = TimerManager.Instance.CreateTimer(TimerType.RealTime, true, 0.1f, TimerUpdate);

        //开始资源更新
        IxsaRa.Singleton<TW_MainUpdateMod>.Inst.StartUpdate(AssetType.RES_Hall.ToString().ToLower(), TW_GameUpdateMod.HAVEDOWNLOAD, 0);
    }

    public override void Close()
    {
        // Close is the hand-off to login: DlgLogin opens whether the update succeeded, failed or
        // quit.
        DlgLogin._ins.Open();
        IxsaRa.Singleton<TW_GameUpdateMod>.Inst.StartBackgroudLoad();
        if (mainUpdateNoRes)
        {
            DlgMainUpdateNoRes.Destroy(ref mainUpdateNoRes);
        }
        // Handlers are removed before base.Close so that no late update event writes into the
        // destroyed view.
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TW_MainUpdateMod.EVENT_ResUpdateQuit, ResUpdateQuit);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TW_MainUpdateMod.EVENT_ResUpdateFinish, ResUpdateFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TW_MainUpdateMod.EVENT_ResUpdate, ResUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TW_MainUpdateMod.EVENT_ResUpdateBegin, ResUpdateBegin);
        if (updateTimer != null)
        {
            TimerManager.Instance.RemoveTimer(updateTimer);
            updateTimer = null;
        }
        base.Close();
        Debugger.Log($"----------------DlgMainUpdate::Close {Time.realtimeSinceStartup - openTime}");
        DaDianSystem.DaDian(new da_param<string>("u3d_finish"), "game_loading",
            "game_loading", "");
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        GameObject[] objs = m_Dlg.relatedGameObject;
        // Fewer than four related objects leaves the fields null; UpdateDisplayStr checks each one
        // before use.
        if (objs.Length >= 4)
        {
            Center = objs[0].transform;
            textProgress = objs[1].GetComponent<UIText>();
            textVersion = objs[2].GetComponent<UIText>();
            slider = objs[3].GetComponent<Slider>();
        }
    }

    public void ResUpdate(object obj)
    {
        // obj must be a boxed float and is read as a fraction, so 0.5 shows 50%.
        progress = (float)obj;
        UpdateDisplayStr();
    }

    public void ResUpdateFinish(object obj)
    {
        // A failed update is only logged, and Close still runs on every outcome, including a
        // non-bool obj that makes the cast throw.
        try
        {
            if (!(bool)obj)
            {
                Debug.LogError("====DlgMainUpdate::ResUpdateFinish faild");
            }
            else
            {
                Debug.Log("====DlgMainUpdate::ResUpdateFinish success");
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"====DlgMainUpdate::ResUpdateFinish {e}");
        }
        Close();
    }

    public void ResUpdateQuit(object obj)
    {
        Close();
    }

    public void ResUpdateBegin(object obj)
    {
        // A non-string obj gives a null version.
        remoteVersion = obj as string;
        Debugger.Log("====DlgMainUpdate::ResUpdateBegin " + remoteVersion);
        UpdateDisplayStr();
    }

    private void TimerUpdate()
    {
        UpdateDisplayStr();
    }

    private void UpdateDisplayStr()
    {
        string pointStr = string.Empty;
        float deltaTime = Time.realtimeSinceStartup - openTime;
        // Only the fractional second is kept, so the dots cycle once per second: 2.6 s after
        // opening leaves 0.6, which picks three dots; each string is padded to four characters so
        // the text width stays the same.
        deltaTime -= Mathf.FloorToInt(deltaTime);
        if (deltaTime < 0.25f)
        {
            pointStr = ".   ";
        }
        else if (deltaTime < 0.5f)
        {
            pointStr = "..  ";
        }
        else if (deltaTime < 0.75f)
        {
            pointStr = "... ";
        }
        else
        {
            pointStr = "....";
        }
        // Progress 0.371 becomes CeilToInt(37.1) = 38 percent; at 0 the progress text is empty and
        // the version text shows the checking message.
        progressText = (progress > 0 ? string.Format("更新进度{0}{1}%", pointStr, Mathf.CeilToInt(progress * 100)) : string.Empty);
        remoteVerText = (progress > 0 ? "更新版本:" + remoteVersion : "检查版本更新");
        // Both the prefab texts and the view built in code are updated, whichever of them exists.
        if (textVersion)
        {
            textVersion.text = remoteVerText;
        }
        if (mainUpdateNoRes)
        {
            mainUpdateNoRes.RemoteVersionText = remoteVerText;
        }
        if (textProgress)
        {
            textProgress.text = progressText;
        }
        if (slider)
        {
            slider.value = progress;
        }
        if (mainUpdateNoRes)
        {
            mainUpdateNoRes.ProgressText = progressText;
        }
    }
}
