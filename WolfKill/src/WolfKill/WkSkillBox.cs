/*
 * Plays the reveal of a skill box. InitInfo stores the skill id, binds the button, and fills the
 * icon and name from ConfTableRoleSkill. After _startDelayTime the box appears with the drop
 * effect. After _waitDropEndTime it switches to the shake effect, and the shake sound repeats
 * every _boxShakeDeltaTime until the box is opened. OnClickItem opens it once: it stops pending
 * timers, fires the Open animator trigger, shows the open effect and the UI area, and dispatches
 * SkillBoxOpen. Whenever the table board contains phase 2020025, each stage opens the box at once.
 * All timers are removed on destroy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WolfKill.Config;
namespace WolfKill;

public class WkSkillBox : MonoBehaviour
{
    public GameObject BoxGo;

    public Animator BoxAnimator;

    public GameObject UIAreaGo;

    public UIButton ClickBtn;

    public UIImage SkillIcon;

    public UIText SkillName;

    public GameObject EffDropDownGo;

    public GameObject EffShakeGo;

    public GameObject EffOpenGo;

    private float _startDelayTime = 1f;

    private float _waitDropEndTime = 1f;

    /// <summary>
    /// Set on the first successful open, so OnClickItem runs its body at most once.
    /// </summary>
    private bool _ifClicked;

    /// <summary>
    /// False until StartShow runs, so clicks and phase-driven opens are ignored before the box is
    /// visible.
    /// </summary>
    private bool _canClick;

    private GmTimer _startDelayTimer;

    private GmTimer _waitDropEndTimer;

    private float _waitCanClickTime;

    private GmTimer _showUITimer;

    private float _showUIDelayTime;

    private GmTimer _boxShakeTimer;

    private string _clickAnimTrigger = "Open";

    private float _boxShakeDeltaTime = 1f;

    private int _skillId;

    public void InitInfo(int skillId)
    {
        _skillId = skillId;
        ClickBtn.RemoveListener();
        ClickBtn.onClick.AddListener(OnClickItem);
        FillUI();
        UIAreaGo.SetActive(value: false);
        BoxGo.SetActive(value: false);
        // On the auto-open path, StartShow already calls OnClickItem. The following call then
        // returns early because _ifClicked is set.
        if (NeedAutoOpen())
        {
            StartShow();
            OnClickItem();
            return;
        }
        // Replaces any pending start timer, so calling InitInfo again does not schedule StartShow
        // twice.
        if (_startDelayTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_startDelayTimer);
            _startDelayTimer = null;
        }
        _startDelayTimer = TimerManager.Instance.CreateTimer(TimerType.CLIENT, false, _startDelayTime, StartShow);
    }

    private bool NeedAutoOpen()
    {
        return IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CheckContainsPhaseByConfigID(2020025);
    }

    private void StartShow()
    {
        // Set before the auto-open check, so the OnClickItem call below passes its guard.
        _canClick = true;
        BoxGo.SetActive(value: true);
        Utils.SafeActive(EffDropDownGo, true);
        Utils.SafeActive(EffShakeGo, false);
        Utils.SafeActive(EffOpenGo, false);
        if (NeedAutoOpen())
        {
            OnClickItem();
            return;
        }
        if (_waitDropEndTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_waitDropEndTimer);
            _waitDropEndTimer = null;
        }
        _waitDropEndTimer = TimerManager.Instance.CreateTimer(TimerType.CLIENT, false, _waitDropEndTime, OnDropEnd);
        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayUiEffect("baoxiangdiaoluo");
    }

    private void FillUI()
    {
        ConfTableRoleSkill conf = ConfTableRoleSkill.Get(_skillId);
        // With no config row, the icon and name keep their prefab values. Empty config fields also
        // leave the prefab values.
        if (conf == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(conf.boxSkillIcon))
        {
            SkillIcon.SetSprite(conf.boxSkillIcon);
        }
        if (!string.IsNullOrEmpty(conf.boxSkillName))
        {
            SkillName.SetText(conf.boxSkillName);
        }
    }

    private void OnDropEnd()
    {
        // Checked again because the phase may have begun during the drop delay.
        if (NeedAutoOpen())
        {
            OnClickItem();
            return;
        }
        Utils.SafeActive(EffDropDownGo, false);
        Utils.SafeActive(EffShakeGo, true);
        Utils.SafeActive(EffOpenGo, false);
        DoBoxShake();
        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayUiEffect("baoxiangyaohuang");
        if (_boxShakeTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_boxShakeTimer);
            _boxShakeTimer = null;
        }
        // A one-shot timer that OnBoxShake recreates each time, forming a loop that only
        // OnClickItem or OnDestroy breaks.
        _boxShakeTimer = TimerManager.Instance.CreateTimer(TimerType.CLIENT, false, _boxShakeDeltaTime, OnBoxShake);
    }

    private void OnBoxShake()
    {
        DoBoxShake();
        if (_boxShakeTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_boxShakeTimer);
            _boxShakeTimer = null;
        }
        _boxShakeTimer = TimerManager.Instance.CreateTimer(TimerType.CLIENT, false, _boxShakeDeltaTime, OnBoxShake);
    }

    private void DoBoxShake()
    {
        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayUiEffect("baoxiangyaohuang");
    }

    public void OnClickItem()
    {
        // Ignores calls before StartShow or after the box has opened.
        if (!_canClick || _ifClicked)
        {
            return;
        }
        _ifClicked = true;
        // Stops the drop and shake timers so neither stage can resume after the box opens.
        if (_waitDropEndTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_waitDropEndTimer);
            _waitDropEndTimer = null;
        }
        if (_boxShakeTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_boxShakeTimer);
            _boxShakeTimer = null;
        }
        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayUiEffect("baoxiangkaiqi");
        BoxAnimator.SetTrigger(_clickAnimTrigger);
        Utils.SafeActive(EffDropDownGo, false);
        Utils.SafeActive(EffShakeGo, false);
        Utils.SafeActive(EffOpenGo, true);
        ShowUIArea();
        // DlgWkShowSkillBox listens for this event to hide its countdown.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SkillBoxOpen");
    }

    private void ShowUIArea()
    {
        UIAreaGo.SetActive(value: true);
    }

    private void OnDestroy()
    {
        // Removes every pending timer so none fires after this component is destroyed.
        if (_waitDropEndTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_waitDropEndTimer);
            _waitDropEndTimer = null;
        }
        if (_showUITimer != null)
        {
            TimerManager.Instance.RemoveTimer(_showUITimer);
            _showUITimer = null;
        }
        if (_boxShakeTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_boxShakeTimer);
            _boxShakeTimer = null;
        }
        if (_startDelayTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_startDelayTimer);
            _startDelayTimer = null;
        }
    }
}
