/*
 * Builds and drives the KTV console dialog, where a singer sets mic, music and ear-monitor volume,
 * picks voice and room effects, and toggles the original vocal track and scoring. OnInit finds
 * widgets through the dialog's relatedGameObject array, collects sprites keyed by child name,
 * clones one item template per effect entry in TW_KTVMod's setting data, then restores the saved
 * state. Each control handler forwards the change to TW_KTVMod, AgoraManager or the music player
 * and persists it in KTVConsoleLocalData. Effect changes go through a TW_KTVMod callback, and the
 * Agora preset is applied only when that callback reports success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Selrevio;
using Agora.Rtc;
using IxsaRa;
using Hall;

/// <summary>
/// KTV设置台 音量转化系数 400
/// </summary>

public class DlgKTVConsole : DlgBase
{
    /// <summary>
    /// Shared instance used by the close handler and reachable from other dialogs.
    /// </summary>
    public static DlgKTVConsole _ins = new DlgKTVConsole();

    private UISlider _MicVolumeSlider;
    private UISlider _MusicVolumeSlider;
    private UISlider _EarBackSlider;
    private ToggleBtnWrapper _OriginSwitchWrapper;

    /// <summary>
    /// Sprites are keyed by the child object names under the Select and UnSelect nodes, and these
    /// names must equal the effect Ids as strings, because every item lookup indexes these maps
    /// directly and a missing key throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, Sprite> _PersonSoundSelectDic = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> _EvnSoundSelectDic = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> _PersonSoundUnSelectDic = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> _EvnSoundUnSelectDic = new Dictionary<string, Sprite>();
    private GameObject _PersonSoundRes;
    private GameObject _EvnSoundRes;
    private ToggleBtnWrapper _EarBackWrapper;
    private EarBackProgressItem _EarBackProgressItem;
    private ToggleBtnWrapper _SetScoreWrapper;

    /// <summary>
    /// Item wrappers built in OnInit; Clear destroys their GameObjects and empties the lists so a
    /// reopened dialog starts fresh.
    /// </summary>
    private readonly List<KTVEffectData> _PersonSoundList = new List<KTVEffectData>();
    private readonly List<KTVEffectData> _EvnSoundList = new List<KTVEffectData>();
    private GameObject _ItemTemplete;
    private Transform _PersonSoundItemRoot;
    private Transform _EvnSoundItemRoot;
    /// <summary>
    /// Last ear-monitoring state the engine accepted, which may differ from the requested one when
    /// the Agora call fails.
    /// </summary>
    private bool _IsEarInOpen;

    /// <summary>
    /// Maps a voice effect Id, as a string, to the Agora beautifier preset applied after the
    /// selection succeeds; an Id absent here throws inside the success callback.
    /// </summary>
    private Dictionary<string, VOICE_BEAUTIFIER_PRESET> _PersonSoundID2Effect = new Dictionary<string, VOICE_BEAUTIFIER_PRESET>()
    {
        {"6",VOICE_BEAUTIFIER_PRESET.VOICE_BEAUTIFIER_OFF },
        {"0",VOICE_BEAUTIFIER_PRESET.TIMBRE_TRANSFORMATION_RESOUNDING },
        {"1",VOICE_BEAUTIFIER_PRESET.TIMBRE_TRANSFORMATION_MELLOW },
        {"4",VOICE_BEAUTIFIER_PRESET.ULTRA_HIGH_QUALITY_VOICE },
        {"5",VOICE_BEAUTIFIER_PRESET.CHAT_BEAUTIFIER_FRESH },
    };

    /// <summary>
    /// Maps an environment effect Id, as a string, to the Agora audio effect preset; the keys are
    /// taken as given.
    /// </summary>
    private Dictionary<string, AUDIO_EFFECT_PRESET> _EnvSoundID2Effect = new Dictionary<string, AUDIO_EFFECT_PRESET>()
    {
        {"0",AUDIO_EFFECT_PRESET.AUDIO_EFFECT_OFF },
        {"33620224",AUDIO_EFFECT_PRESET.ROOM_ACOUSTICS_KTV },
        {"33620480",AUDIO_EFFECT_PRESET.ROOM_ACOUSTICS_VOCAL_CONCERT },
        {"33621504",AUDIO_EFFECT_PRESET.ROOM_ACOUSTICS_SPACIAL },
        {"33751552",AUDIO_EFFECT_PRESET.STYLE_TRANSFORMATION_POPULAR },
    };

    /// <summary>
    /// Loads the prefab and makes this dialog the top entry of the UI name stack.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        this.LoadPrefab("DlgKTVConsole", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// The sprite dictionaries must be emptied here, because OnInit fills them with Add, which
    /// throws on a key already present.
    /// </summary>
    public override void Clear()
    {
        foreach (var item in _PersonSoundList) {
            item.Destroy();
        }
        foreach (var item in _EvnSoundList)
        {
            item.Destroy();
        }
        _PersonSoundList.Clear();
        _EvnSoundList.Clear();
        _PersonSoundSelectDic.Clear();
        _EvnSoundSelectDic.Clear();
        _PersonSoundUnSelectDic.Clear();
        _EvnSoundUnSelectDic.Clear();
        base.Clear();
    }


    #region override function
    /// <summary>
    /// Slots of relatedGameObject are fixed: 0 to 2 sliders, 3 original toggle, 4 environment
    /// sprites, 5 voice sprites, 6 and 7 item roots, 8 template, 9 ear toggle, 10 score toggle.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var goCol = m_Dlg.relatedGameObject;
        _MicVolumeSlider = goCol[0].GetComponent<UISlider>();
        _MusicVolumeSlider = goCol[1].GetComponent<UISlider>();
        _EarBackSlider = goCol[2].GetComponent<UISlider>();
        // OriginalSwitch uses 1 for on; any other value starts the toggle off.
        var originalSwitch = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.OriginalSwitch == 1;
        _OriginSwitchWrapper = new ToggleBtnWrapper(goCol[3], _OnClickOriginSoundEvt, originalSwitch);
        //人声特效切换
        var selectTran = goCol[5].transform.Find("Select");
        // Duplicate child names under Select or UnSelect would make Add throw.
        for (int i = 0; i < selectTran.childCount; i++)
        {
            var child = selectTran.GetChild(i);
            _PersonSoundSelectDic.Add(child.name, child.GetComponent<Image>().sprite);
        }
        var unSelectTran = goCol[5].transform.Find("UnSelect");
        for (int i = 0; i < unSelectTran.transform.childCount; i++)
        {
            var child = unSelectTran.GetChild(i);
            _PersonSoundUnSelectDic.Add(child.name, child.GetComponent<Image>().sprite);
        }
        //环境特效切换
        selectTran = goCol[4].transform.Find("Select");
        for (int i = 0; i < selectTran.childCount; i++)
        {
            var child = selectTran.GetChild(i);
            _EvnSoundSelectDic.Add(child.name, child.GetComponent<Image>().sprite);
        }
        unSelectTran = goCol[4].transform.Find("UnSelect");
        for (int i = 0; i < unSelectTran.transform.childCount; i++)
        {
            var child = unSelectTran.GetChild(i);
            _EvnSoundUnSelectDic.Add(child.name, child.GetComponent<Image>().sprite);
        }

        _PersonSoundItemRoot = goCol[6].transform;
        _EvnSoundItemRoot = goCol[7].transform;
        _ItemTemplete = goCol[8];
        // The ear-monitor panel is the parent of the ear slider; it starts greyed and is enabled
        // later by _TrySetEarBack.
        _EarBackProgressItem = new EarBackProgressItem(goCol[2].transform.parent.gameObject);
        _EarBackProgressItem.SetActive(false);
        SetEvent((int)ENUM_EventType.CLICK, -1, _OnClickCloseEvt); //关闭界面
        SetEvent((int)ENUM_EventType.CLICK, (int)ENUM_ForumPublish.OnClickCloseBtn, _OnClickCloseEvt);//关闭事件
        SetEvent((int)ENUM_EventType.DRAG, (int)ENUM_GlobleEvent.OnDragKTVConsoleMicSlider, _OnMicVolumeSliderDrag);
        SetEvent((int)ENUM_EventType.DRAG, (int)ENUM_GlobleEvent.OnDragKTVConsoleMusicSlider, _OnMusicVolumeSliderDrag);
        SetEvent((int)ENUM_EventType.DRAG, (int)ENUM_GlobleEvent.OnDragKTVConsoleEarBackSlider, _OnEarBackSliderDrag);
        SetEvent((int)ENUM_EventType.CLICK, (int)ENUM_GlobleEvent.OnClickKTVConsoleSwitchSong, _OnClickSwitchSongEvt);
        //加载人声特效内容
        for (int i = 0; i < IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.PersonSoundList.Count; i++)
        {
            // Each entry clones the hidden template, keeps it active under its root, and starts
            // unselected.
            var musicData = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.PersonSoundList[i];
            GameObject item = UnityEngine.Object.Instantiate(_ItemTemplete);
            item.SetActive(true);
            item.transform.SetParent(_PersonSoundItemRoot, false);
            item.transform.localScale = Vector3.one;
            var ktvItem = new KTVEffectData(item, musicData);
            ktvItem.SetSprite(_PersonSoundUnSelectDic[musicData.Id.ToString()]);
            // Clicking passes the item's own Id, so the whole list is re-evaluated and exactly the
            // items with that Id turn selected.
            ktvItem.OnClick((string id)=> 
            {
                _OnSelectPersonSound(id);
            });
            this._PersonSoundList.Add(ktvItem);
        }
        //加载环境特效内容
        for (int i = 0; i < IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.SoundList.Count; i++)
        {
            var musicData = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.SoundList[i];
            GameObject item = UnityEngine.Object.Instantiate(_ItemTemplete);
            item.SetActive(true);
            item.transform.SetParent(_EvnSoundItemRoot, false);
            item.transform.localScale = Vector3.one;
            var ktvItem = new KTVEffectData(item, musicData);
            ktvItem.SetSprite(_EvnSoundUnSelectDic[musicData.Id.ToString()]);
            ktvItem.OnClick((string id) => 
            {
                _OnSelectEvnSound(id);
            });
            this._EvnSoundList.Add(ktvItem);
        }

        // From here the order matters: the lists and the ear panel must exist before the calls
        // below use them.
        _IsEarInOpen = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.EarInIsOpen;
        _EarBackWrapper = new ToggleBtnWrapper(goCol[9],_OnClickEarBackEvt, _IsEarInOpen);
        var earBackVol = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.EarInVolume;
        // EarInVolume is stored as 0 to 100; dividing restores the slider fraction, for example 45
        // gives 0.45.
        _EarBackSlider.value = earBackVol / 100f;
        // Reapplies the saved ear-monitor state to the engine; if that fails, the panel stays
        // greyed.
        _TrySetEarBack(_IsEarInOpen);
        // Reselects the stored voice and environment Ids, which also sends them through TW_KTVMod
        // again and, on success, reapplies the Agora presets.
        _OnSelectPersonSound(IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.PersonSoundId);
        _OnSelectEvnSound(IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.SoundId);
        // Volumes are restored to the sliders directly; unlike the drag handlers, this does not
        // push them to the engine or player.
        _MusicVolumeSlider.value = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.BGMVolume;
        _MicVolumeSlider.value = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.PersonVolume;
        var hasScore = IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.ScoreSwitch == 1;
        _SetScoreWrapper = new ToggleBtnWrapper(goCol[10], _OnClickSetScoreEvt, hasScore);
    }
 
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }
    public override void OnShow()
    {
        base.OnShow();
    }
    #endregion


    /// <summary>
    /// Walks every voice item, highlights the ones whose Id equals id and resets the rest, so only
    /// one sprite state per item holds after the call.
    /// </summary>
    private void _OnSelectPersonSound(string id)
    {
        for (int i = 0; i < _PersonSoundList.Count; i++)
        {
            var effectData = _PersonSoundList[i];
            if (effectData.Select(id))
            {
                effectData.SetSprite(_PersonSoundSelectDic[effectData.Id]);
                // The Agora preset changes only if TW_KTVMod reports success; otherwise the
                // highlight has already moved but the audio effect stays as it was.
                IxsaRa.Singleton<TW_KTVMod>.Inst.SetPersonSoundEffect(effectData.Id, (ret) =>
                {
                    if (ret) {
                        // id equals effectData.Id here because Select matched, so either key gives
                        // the same preset.
                        var effect = _PersonSoundID2Effect[id];
                        AgoraManager.inst.SetVoiceBeautifierPreset(effect);
                    }
                });
            }
            else
            {
                effectData.SetSprite(_PersonSoundUnSelectDic[effectData.Id]);
            }
        }
    }

    /// <summary>
    /// Same selection pass as for voice effects, using the environment sprites, SetEvnEffect and
    /// the audio effect preset map.
    /// </summary>
    private void _OnSelectEvnSound(string id)
    {
        for (int i = 0; i < _EvnSoundList.Count; i++)
        {
            var effectData = _EvnSoundList[i];
            if (effectData.Select(id))
            {
                effectData.SetSprite(_EvnSoundSelectDic[effectData.Id]);
                IxsaRa.Singleton<TW_KTVMod>.Inst.SetEvnEffect(effectData.Id, (ret) =>
                {
                    if (ret) {
                        var effect = _EnvSoundID2Effect[id];
                        AgoraManager.inst.SetAudioEffectPreset(effect);
                    }
                });
            }
            else
            {
                effectData.SetSprite(_EvnSoundUnSelectDic[effectData.Id]);
            }
        }
    }


    //关闭界面
    void _OnClickCloseEvt(int arg1, object arg2)
    {
        _ins.Close();
    }

    /// <summary>
    /// Does nothing when the dialog object has not been created yet.
    /// </summary>
    public void SetUIState(UIState state)
    {
        if(m_Dlg != null)
        {
            this.m_Dlg.uiState = state;
        }
    }

    /// <summary>
    /// 原唱开关点击事件
    /// </summary>
    /// <param name="isActive"></param>
    void _OnClickOriginSoundEvt(bool isActive)
    {
        // The switch is encoded as 1 for on and 2 for off, the same encoding OnInit reads from
        // OriginalSwitch.
        int iOpen = isActive == true ? 1 : 2;
        IxsaRa.Singleton<TW_KTVMod>.Inst.OriginSongSwitch(iOpen, result =>
        {
            if (result)
            {
                IxsaRa.Singleton<TW_KTVMod>.Inst.SetOriginSwitch(iOpen);
                // Audience members store the new setting but leave the room's BGM state untouched.
                if (IxsaRa.Singleton<TW_KTVMod>.Inst.RoleState != KTVRoleState.Audience)
                {
                    DlgKTVRoom._ins.SetBGMState(IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.OriginalSwitch);
                }
            }
        });
    }

    void _OnMicVolumeSliderDrag(int arg1, object arg2)
    {
        // Uses the conversion factor of 400: a slider value of 0.5 sends 200 to AgoraManager,
        // while the raw 0.5 is what gets saved and later restored.
        float micVol = _MicVolumeSlider.value * 400;
        AgoraManager.inst.OnMicValueChange(micVol);
        IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.PersonVolume = _MicVolumeSlider.value;
        IxsaRa.Singleton<TW_KTVMod>.Inst.SaveKTVConsoleLocalData();
    }
    void _OnMusicVolumeSliderDrag(int arg1, object arg2)
    {
        // The music slider value goes to the player unscaled and is saved as is.
        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.AdjustVolume(_MusicVolumeSlider.value);
        IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.BGMVolume = _MusicVolumeSlider.value ;
        IxsaRa.Singleton<TW_KTVMod>.Inst.SaveKTVConsoleLocalData();
    }

    void _OnClickEarBackEvt(bool isActive) 
    {
        _TrySetEarBack(isActive);
    }
    /// <summary>
    /// Asks Agora to turn ear monitoring on or off with the built-in audio filters, and only on a
    /// zero result updates the cached flag and saved data.
    /// </summary>
    void _TrySetEarBack(bool isOpen)
    {
        // 0 表示成功，!0 表示失败
        var ret = AgoraManager.inst.EnableInEarMonitoring(isOpen, (int)EAR_MONITORING_FILTER_TYPE.EAR_MONITORING_FILTER_BUILT_IN_AUDIO_FILTERS);
        if (ret == 0) 
        {
            _IsEarInOpen = isOpen;
            IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.EarInIsOpen = isOpen;
            IxsaRa.Singleton<TW_KTVMod>.Inst.SaveKTVConsoleLocalData();
        }
        // Runs whether or not the call succeeded, so the panel always shows the last accepted
        // state, not the requested one.
        _EarBackProgressItem.SetActive(_IsEarInOpen);
    }

    void _OnEarBackSliderDrag(int arg1,object arg2) 
    {
        // Clamps to 0..1 before scaling, then truncates: 0.456 becomes 45, and values beyond the
        // range become 0 or 100.
        var vol = (int)(Mathf.Clamp01(_EarBackSlider.value) * 100);
        AgoraManager.inst.SetInEarMonitoringVolume(vol);
        IxsaRa.Singleton<TW_KTVMod>.Inst.KTVConsoleLocalData.EarInVolume = vol;
        IxsaRa.Singleton<TW_KTVMod>.Inst.SaveKTVConsoleLocalData();
    }

    void _OnClickSwitchSongEvt(int arg1, object arg2) 
    {
        IxsaRa.Singleton<TW_KTVMod>.Inst.TrySwitchSong();
    }

    /// <summary>
    /// ScoreSwitch is written as 1 or 2 only after a successful callback; on failure the stored
    /// value keeps the old state.
    /// </summary>
    private void _OnClickSetScoreEvt(bool isActive) 
    {
        IxsaRa.Singleton<TW_KTVMod>.Inst.SetScoreSwitch(isActive, (ret)=> 
        {
            if (ret) 
            {
                IxsaRa.Singleton<TW_KTVMod>.Inst.KTVSettingData.ScoreSwitch = isActive ? 1 : 2;
            }
        });
    }

    #region class
    /// <summary>
    /// Wraps the ear-monitor panel found by the child names Title and Progress, and greys or
    /// enables it as a whole.
    /// </summary>
    class EarBackProgressItem 
    {
        private readonly GameObject _Obj;
        private readonly UIText _TitleTxt;
        private readonly UISlider _UISlider;
        private readonly Image _ImgFill;
        private readonly Image _ImgHandle;
        public EarBackProgressItem(GameObject go) 
        {
            this._Obj = go;
            this._TitleTxt = go.transform.Find("Title").GetComponent<UIText>();
            this._UISlider = go.transform.Find("Progress").GetComponent<UISlider>();
            this._ImgFill = _UISlider.fillRect.gameObject.GetComponent<Image>();
            this._ImgHandle = _UISlider.handleRect.gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// Active gives a black title with white fill and handle and makes the slider interactive;
        /// inactive turns all three grey and blocks input.
        /// </summary>
        public void SetActive(bool active) 
        {
            if (active)
            {
                this._UISlider.interactable = true;
                this._TitleTxt.color = Color.black;
                this._ImgFill.color = Color.white;
                this._ImgHandle.color = Color.white;
            }
            else 
            {
                this._UISlider.interactable = false;
                this._TitleTxt.color = Color.grey;
                this._ImgFill.color = Color.grey;
                this._ImgHandle.color = Color.grey;
            }
        }
    }
    /// <summary>
    /// Wraps one cloned effect item, with its Bg image for the state sprite, Text label and button,
    /// and the KTVSoundData behind it.
    /// </summary>
    class KTVEffectData 
    {
        private GameObject _Obj;
        private UIButton _Btn;
        private KTVSoundData _Data;
        private readonly Image _Img;
        /// <summary>
        /// Ids are compared and used as dictionary keys in string form throughout the dialog.
        /// </summary>
        public string Id { get { return _Data.Id.ToString(); } }

        public KTVEffectData(GameObject obj,KTVSoundData data) 
        {
            this._Obj = obj;
            this._Data = data;
            this._Img = obj.transform.Find("Bg").GetComponent<Image>();
            var _NameTxt = obj.transform.Find("Text").GetComponent<UIText>();
            this._Btn = obj.GetComponent<UIButton>();
            _NameTxt.text = data.Name;
        }

        /// <summary>
        /// Destroys the cloned GameObject and drops the references; the wrapper must not be used
        /// afterwards.
        /// </summary>
        public void Destroy() 
        {
            UnityEngine.Object.Destroy(_Obj);
            _Obj = null;
            _Data = null;
        }
        /// <summary>
        /// Compares by string, so an id such as "6" matches a data Id whose ToString gives "6".
        /// </summary>
        public bool Select(string id) 
        {
            return id == _Data.Id.ToString();
        }

        public void SetSprite(Sprite sprite) 
        {
            this._Img.sprite = sprite;
        }

        /// <summary>
        /// Adds a listener on each call, so calling this twice would invoke the callback twice per
        /// click.
        /// </summary>
        public void OnClick(Action<string> callBack) 
        {
            this._Btn.onClick.AddListener(()=> 
            {
                callBack?.Invoke(_Data.Id.ToString());
            });
        }
    }
    #endregion
}
