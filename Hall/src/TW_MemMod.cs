/*
 * Frees unused Unity assets and runs garbage collection on request through the "OnMemClear" event:
 * a non-null argument does it at once, while a null argument sets a flag that a timer created with
 * 5 checks, so several deferred requests lead to one cleanup.
 */
using System;
using UnityEngine;

public class TW_MemMod : IxsaRa.ModuleBase<TW_MemMod>
{
    private GmTimer mTimer;
    /// <summary>
    /// Set by a deferred request; cleared when OnTimer runs the cleanup.
    /// </summary>
    private bool mClearFlag = false;
    public override void Init()
    {
        base.Init();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnMemClear", new EventFunction(OnMemClear));
        mTimer = TimerManager.Instance.CreateTimer(TimerType.FrameShotNoFrame, true, 5, OnTimer);
    }
    public override void Dispose()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnMemClear", new EventFunction(OnMemClear));
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
        }
        base.Dispose();
    }


    void OnTimer()
    {
        if (mClearFlag)
        {
            mClearFlag = false;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }


    void OnMemClear(object O)
    {
        if (O != null)
        {
            mClearFlag = false;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else
        {
            mClearFlag = true;

        }
    }
}
