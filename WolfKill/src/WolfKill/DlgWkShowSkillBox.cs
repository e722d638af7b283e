/*
 * Shows the skill box reveal for the skill id passed to Open. On show it loads the SkillBox prefab
 * under a parent and hands it the id, then starts a countdown to the end of phase config 2020024.
 * The countdown is hidden once the box dispatches SkillBoxOpen. When the phase changes to 2020025,
 * the box is opened, and when 2020025 ends the dialog closes. Listeners are added in OnShow and
 * removed in OnHide; the loader is cleared on hide and the tips timer on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace WolfKill;

public class DlgWkShowSkillBox : DlgBase
{
    /// <summary>
    /// Shared instance through which callers open this dialog.
    /// </summary>
    public static DlgWkShowSkillBox _ins = new DlgWkShowSkillBox();

    private Transform _parent;

    private WkSkillBox _wkSkillBox;

    private WkTimeSecondCountDown _countDownCmpt;

    private int _skillId;

    private ResLoader _loader;

    private GmTimer _closeTimer;

    private GmTimer _tipsTimer;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWkShowSkillBox", closeF, trs);
        if (param != null)
        {
            // A null param keeps the skill id from the previous open. A boxed non-int throws
            // InvalidCastException here.
            _skillId = (int)param;
        }
    }

    public override void OnInit(GameObject go)
    {
        base.OnInit(go);
        InitUIObjs();
        InitUIEvent();
    }

    private void InitUIObjs()
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        // The handlers depend on this fixed order of relatedGameObject in the prefab.
        _parent = relatedGameObject[0].transform;
        _countDownCmpt = relatedGameObject[1].GetComponent<WkTimeSecondCountDown>();
    }

    private void InitUIEvent()
    {
    }

    public override void OnShow()
    {
        base.OnShow();
        InitEventListener();
        LoadSkillBox();
        // In low-memory mode, the children at indices 1 and 2 of the parent's first child are
        // hidden.
        _parent.GetChild(0).GetChild(1).gameObject.SetActive(!AppConst.isLowMemMode);
        _parent.GetChild(0).GetChild(2).gameObject.SetActive(!AppConst.isLowMemMode);
        // SetTipsTime hides the countdown when this end timestamp is not positive.
        long curPhaseEndTimeByConfigID = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.GetCurPhaseEndTimeByConfigID(2020024);
        SetTipsTime(curPhaseEndTimeByConfigID, _countDownCmpt);
    }

    private void InitEventListener()
    {
        // Every listener added here is removed in DelEventListener, which OnHide calls.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SkillBoxOpen", OnSkillBoxOpen);
        Events.TableBoard.OnPhaseIDChanged += OnPhaseIDChanged;
        Events.TableBoard.OnPhaseEnd += OnPhaseEnd;
    }

    private void DelEventListener()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SkillBoxOpen", OnSkillBoxOpen);
        Events.TableBoard.OnPhaseIDChanged -= OnPhaseIDChanged;
        Events.TableBoard.OnPhaseEnd -= OnPhaseEnd;
    }

    public override void OnDestroy()
    {
        // The tips timer is released only here; OnHide does not remove it.
        if (_tipsTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_tipsTimer);
            _tipsTimer = null;
        }
        base.OnDestroy();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnHide(int Code)
    {
        if (_closeTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_closeTimer);
            _closeTimer = null;
        }
        if (_loader != null)
        {
            _loader.Clear();
        }
        base.OnHide(Code);
        DelEventListener();
    }

    private void LoadSkillBox()
    {
        string path = "SkillBox";
        // Drops any earlier load before starting a new one, so a re-show does not stack instances
        // from an older loader.
        if (_loader != null)
        {
            _loader.Clear();
        }
        // The callback parents the instance under _parent and resets its scale and position. It
        // then calls InitInfo with whatever _skillId holds at that moment.
        _loader = ResourceManager.instance.CreateLoader(AssetType.GameObj, path, path, delegate(UnityEngine.Object obj)
        {
            GameObject gameObject = obj as GameObject;
            gameObject.transform.SetParent(_parent);
            gameObject.SetActive(value: true);
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            _wkSkillBox = gameObject.GetComponent<WkSkillBox>();
            _wkSkillBox.InitInfo(_skillId);
        });
    }

    private void OnPhaseIDChanged(int phaseId)
    {
        // The bool cast uses Unity's object check, so a destroyed box counts as absent.
        // OnClickItem ignores the call if the box is not clickable yet or is already open.
        if (phaseId == 2020025 && (bool)_wkSkillBox)
        {
            _wkSkillBox.OnClickItem();
        }
    }

    private void OnSkillBoxOpen(object obj)
    {
        // Hides the countdown once the box opens.
        _countDownCmpt.gameObject.SetActive(value: false);
    }

    private void SetTipsTime(long endTime, WkTimeSecondCountDown countDown)
    {
        // A non-positive end time hides the countdown without creating a timer.
        if (endTime > 0)
        {
            // Removes any earlier timer before creating a new one, so repeated shows do not leave
            // two running.
            TimerManager.Instance.RemoveTimer(_tipsTimer);
            var (timer, num) = IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(loop: false, endTime, delegate
            {
                TimerManager.Instance.RemoveTimer(_tipsTimer);
                _tipsTimer = null;
            });
            _tipsTimer = timer;
            // Only a positive second return value shows the countdown; otherwise it is hidden.
            if (num > 0f)
            {
                if (_tipsTimer != null)
                {
                    countDown.gameObject.SetActive(value: true);
                    string safeStr = WkStrHelper.GetSafeStr(10160256);
                    // The countdown starts from the timer's remaining time, with a label looked up
                    // by string id.
                    countDown.SetTimer(_tipsTimer.GetLeaveTimee(), "", safeStr);
                }
            }
            else
            {
                countDown.gameObject.SetActive(value: false);
            }
        }
        else
        {
            countDown.gameObject.SetActive(value: false);
        }
    }

    private void OnPhaseEnd(int configPhaseID, int id)
    {
        // The dialog closes as soon as the 2020025 phase ends.
        if (configPhaseID == 2020025)
        {
            Close();
        }
    }
}
