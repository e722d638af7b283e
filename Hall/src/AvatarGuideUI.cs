/*
 * Drives a step-by-step tutorial overlay on the avatar screen. Each inspector-configured step UI
 * in steps is paired by index with a lazily built data entry that holds a localized string ID, a
 * highlight target and an action that places the hint text. SetStep shows only the matching step,
 * runs its action and points both screen guide controllers at the target. The data list reads
 * DlgAvatar._ins.UI when it is first built, so that dialog's UI must exist before the first
 * SetStep call.
 */
using Common.Config;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AvatarGuideUI : MonoBehaviour
{
    /// <summary>
    /// Serializable so each step's object, texts and offset can be set in the inspector. strID is
    /// hidden because SetStep copies it from the matching data entry.
    /// </summary>
    [Serializable]
    public class AvatarGuideStepUI
    {
        public GameObject obj;

        [HideInInspector]
        public int strID;

        public UIText uiText_1;
        public UIText uiText_2;

        public Vector2 offset;

        /// <summary>
        /// Write-only. Setting true activates obj when it is assigned, then writes the same
        /// localized string into both texts; an unknown strID leaves the texts unchanged. Setting
        /// false only deactivates obj.
        /// </summary>
        public bool visible
        {
            set
            {
                if (obj != null)
                {
                    obj.SetActive(value);
                }

                if (value)
                {
                    var conf = Common.Config.ConfLocalize.Get(strID);
                    if (conf != null)
                    {
                        uiText_1.text = conf.str;
                        uiText_2.text = conf.str;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runtime description of one step. action receives the step UI and this data, and every entry
    /// built in stepDatas uses it to place uiText_1.
    /// </summary>
    public class AvatarGuideStepData
    {
        public int strID;
        public Action<AvatarGuideStepUI, AvatarGuideStepData> action;
        public RectTransform guideUI;

        public AvatarGuideStepData(int strID, RectTransform guideUI = null, Action<AvatarGuideStepUI, AvatarGuideStepData> action = null)
        {
            this.strID = strID;
            this.action = action;
            this.guideUI = guideUI;
        }
    }

    /// <summary>
    /// Backing field for stepDatas; it stays null until the first read.
    /// </summary>
    private List<AvatarGuideStepData> _stepDatas;

    public ScreenGuideController screenGuideCtrl_1;
    public ScreenGuideController screenGuideCtrl_2;

    /// <summary>
    /// Inspector list whose order must match the seven entries built in stepDatas, since index i in
    /// both lists describes the same step.
    /// </summary>
    public List<AvatarGuideStepUI> steps;
    private List<AvatarGuideStepData> stepDatas
    {
        get
        {
            // Built once on first access; later reads return the same list, so the targets
            // captured from DlgAvatar._ins.UI are the ones present at that moment.
            if (_stepDatas == null)
            {
                _stepDatas = new List<AvatarGuideStepData>()
                {
                    new AvatarGuideStepData(10020039, DlgAvatar._ins.UI.step_1, (ui, Data) =>
                        {
                            ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.step_1.position;
                            SetPos(ui.uiText_1.rectTransform, ui);
                        }
                    ),
                    new AvatarGuideStepData(10020040, DlgAvatar._ins.UI.step_2, (ui,Data)=> {
                        // Takes the content panel's world position but zeroes x, so the hint sits
                        // at world x 0 at the panel's height.
                        Vector3 VV = DlgAvatar._ins.UI.avatarTypeContent.GetComponent<RectTransform>().position;
                        VV.x = 0;
                        ui.uiText_1.rectTransform.position = VV; 
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }),
                    new AvatarGuideStepData(10020041, DlgAvatar._ins.UI.step_3, (ui,Data)=> {
                        ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.saveButton.GetComponent<RectTransform>().position;  
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }),
                    new AvatarGuideStepData(10020042, DlgAvatar._ins.UI.step_4, (ui,Data)=> {
                        ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.clothToggle.GetComponent<RectTransform>().position; 
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }), 
                    new AvatarGuideStepData(10020043, DlgAvatar._ins.UI.step_5, (ui,Data)=> {
                        // Switches the clothes toggle on and raises a dialog event before the hint
                        // is positioned against the shop toggle.
                        DlgAvatar._ins.UI.clothToggle.isOn = true;
                        DlgAvatar._ins.OnEvent(22, 300, 6);
                        ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.shopToggle.GetComponent<RectTransform>().position; 
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }),
                    new AvatarGuideStepData(10020044, DlgAvatar._ins.UI.step_6, (ui,Data)=> {
                        // Same pattern as the previous step: the shop toggle is turned on and an
                        // event raised before the hint moves to the content panel.
                        DlgAvatar._ins.UI.shopToggle.isOn = true;
                        DlgAvatar._ins.OnEvent(22, 400, 0);
                        ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.avatarTypeContent.GetComponent<RectTransform>().position; 
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }),
                    new AvatarGuideStepData(10020045, DlgAvatar._ins.UI.step_7,(ui,Data) => {
                        ui.uiText_1.rectTransform.position = DlgAvatar._ins.UI.UIText_xiuTicket.GetComponent<RectTransform>().position; 
                        SetPos(ui.uiText_1.rectTransform, ui);
                    }),
                };

                // Only logs the mismatch. SetStep reads stepDatas[i] for every index of steps, so
                // steps must not outnumber the data entries.
                if (steps.Count != _stepDatas.Count)
                {
                    Debugger.LogError("ERROR!!!AvatarGuideUI steps.Count != stepDatas.Count");
                }
            }
            return _stepDatas;
        }
    }

    /// <summary>
    /// Shows the step at index step and hides all others; an index outside 0 to steps.Count-1 hides
    /// every step. For the visible step, the action runs after the text is set. Then a non-null
    /// guideUI becomes the highlight target of both controllers; otherwise both are reset with
    /// InitGuide.
    /// </summary>
    public void SetStep(int step)
    {
        if (steps == null)
        {
            return;
        }

        for (int i = 0; i < steps.Count; i++)
        {
            AvatarGuideStepUI uiStep = steps[i];
            AvatarGuideStepData uiData = stepDatas[i];
            bool visible = i == step;

            // strID must be copied before visible is set, because the visible setter reads it to
            // load the text.
            uiStep.strID = uiData.strID;
            uiStep.visible = visible;
            if (visible)
            {
                uiData.action?.Invoke(uiStep, uiData);

                if (uiData.guideUI != null)
                {
                    screenGuideCtrl_1.m_RectTrans = uiData.guideUI.GetComponent<RectTransform>();
                    screenGuideCtrl_2.m_RectTrans = uiData.guideUI.GetComponent<RectTransform>();
                }
                else
                {
                    screenGuideCtrl_1.InitGuide();
                    screenGuideCtrl_2.InitGuide();
                }
            }
        }
    }

    /// <summary>
    /// Applies the step's offset in local space after the action has placed the rect in world
    /// space. Example: localPosition (10, 20) with offset (5, -8) becomes (15, 12), and z is kept.
    /// </summary>
    private void SetPos(RectTransform rect, AvatarGuideStepUI ui)
    {
        Vector3 LP = rect.localPosition;
        LP.x += ui.offset.x;
        LP.y += ui.offset.y;
        rect.localPosition = LP;
    }
}
