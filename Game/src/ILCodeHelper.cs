/*
 * Covers two parts of startup and sound. ILCodeHelper, a scene component, loads AOT metadata
 * through HybridCLR for a fixed list of assemblies. It then loads the Engine, Common and Hall
 * assemblies, preferring copies in the resources folder over packaged ones, and binds a delegate
 * to Hall's ILCodeMain.DoFunc for DoFunc to call. AudioManager plays sounds on four AudioSources
 * (0 background, 1 UI, 2 fight, 3 speech), loading each clip through ResSoundClip the first time
 * it is requested and playing it from the load callback. It maps 0 to 1 settings onto mixer levels
 * and lowers the other channels while speech plays, raising them again in Update.
 */
using HybridCLR;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public class ILCodeHelper : MonoBehaviour
{
    private AppDomain appdomain;
    private MethodInfo m_Methord;
    private ILCodeMainDoFuncDelegate doFuncDelegate;
    private Assembly m_Asm;
    public bool isDebug = false;
    /// <summary>
    /// Streams closed and emptied in OnDestroy.
    /// </summary>
    private List<MemoryStream> m_DllBts = new List<MemoryStream>();
    private string mz_CurResName = "dll";

    /// <summary>
    /// Set in Awake, so Get returns null before the component has awoken.
    /// </summary>
    public static ILCodeHelper _ins;
    public static ILCodeHelper Get()
    {
        return _ins;
    }

    private void Awake()
    {
        _ins = this;
    }
    private object[] _ilParams = new object[0];
    EGameType _gameType;
    /// <summary>
    /// Coroutine that stores the game type and completes only after LoadHotFixAssembly finishes, so
    /// DoFunc has a target afterwards.
    /// </summary>
    public IEnumerator Init(EGameType gameType)
    {
        Debugger.Log("IL.Init");
        _gameType = gameType;
        yield return LoadHotFixAssembly();
    }

    public IEnumerator LoadHotFixAssembly()
    {
        List<string> aotMetaAssemblyFiles = new List<string>() { "DOTween.dll", "DOTween43.dll", "DOTween46.dll", "DOTweenPro.dll", "mscorlib.dll", "System.Core.dll", "System.dll", "Game.dll", "Third.dll", "System.dll", "Microsoft.NET.StringTools.dll", "System.Runtime.CompilerServices.Unsafe.dll" };

        // 注意，补充元数据是给AOT dll补充元数据，而不是给热更新dll补充元数据。
        // 热更新dll不缺元数据，不需要补充，如果调用LoadMetadataForAOTAssembly会返回错误
        HomologousImageMode mode = HomologousImageMode.SuperSet;
        // Each name is read from packagePath with .bytes appended. A load error is logged, but the
        // bytes are still passed on, and the HybridCLR result code is only logged, so a failing
        // entry does not stop the loop.
        foreach (var aotDllName in aotMetaAssemblyFiles)
        {
            string adlFileName = AppConst.packagePath + aotDllName + ".bytes";
            var w3 = new WWW(adlFileName);
            yield return w3;
            if (!string.IsNullOrEmpty(w3.error))
            {
                Debugger.LogError("dll load error----" + w3.error);
            }
            Debugger.Log("dll load----" + adlFileName);
            LoadImageErrorCode err = RuntimeApi.LoadMetadataForAOTAssembly(w3.bytes, mode);
            Debugger.Log($"LoadMetadataForAOTAssembly:{aotDllName}. mode:{mode} ret:{err}");

            w3 = null;
        }

        // Engine and Common are loaded before Hall, the assembly whose ILCodeMain type is bound
        // below.
        yield return LoadAssemblyByName("Engine");

        yield return LoadAssemblyByName("Common");

        string hdlFileName = AppConst.resourcesPath + "Hall.dll.bytes";
        if (!File.Exists(hdlFileName))
        {
            hdlFileName = AppConst.packagePath + "Hall.dll.bytes";
        }
        else
        {
            hdlFileName = "file://" + AppConst.resourcesPath + "Hall.dll.bytes";
        }
        {
            var w3 = new WWW(hdlFileName);
            yield return w3;
            // Assembly.Load runs before the error check, so the error is only logged.
            m_Asm = Assembly.Load(w3.bytes);
            Debugger.Log("dll load----" + hdlFileName);
            if (!string.IsNullOrEmpty(w3.error))
            {
                Debugger.LogError("dll load error----" + w3.error);
            }
        }

        // GetType returns null if Hall has no ILCodeMain type, and GetMethod then throws
        // NullReferenceException. CreateDelegate throws if DoFunc does not match
        // ILCodeMainDoFuncDelegate.
        m_Methord = m_Asm.GetType("ILCodeMain").GetMethod("DoFunc");
        doFuncDelegate = (ILCodeMainDoFuncDelegate)m_Methord.CreateDelegate
            (typeof(ILCodeMainDoFuncDelegate));
    }

    /// <summary>
    /// Uses the same local-first lookup as Hall; the returned Assembly is discarded, and the load
    /// itself is all this does.
    /// </summary>
    IEnumerator LoadAssemblyByName(string assembleName)
    {
        string loadDllName = AppConst.resourcesPath + assembleName + ".dll.bytes";
        if (!File.Exists(loadDllName))
        {
            loadDllName = AppConst.packagePath + assembleName + ".dll.bytes";
        }
        else
        {
            loadDllName = "file://" + AppConst.resourcesPath + assembleName + ".dll.bytes";
        }
        var www = new WWW(loadDllName);
        yield return www;
        Assembly.Load(www.bytes);
        Debugger.Log("dll load----" + loadDllName);
        if (!string.IsNullOrEmpty(www.error))
        {
            Debugger.LogError("dll load error----" + www.error);
        }
    }

    public void DoFunc(string funcName)
    {
        // The delegate takes no arguments, so the function name travels through the static
        // ILParams.msz_FuncName, which is set before each call.
        ILParams.msz_FuncName = funcName;

        // Nothing runs outside play mode or before LoadHotFixAssembly has bound the delegate.
        if (Application.isPlaying)
        {
            if (doFuncDelegate != null)
                doFuncDelegate();
        }

    }

    private void OnDestroy()
    {
        //如果有创建 先清理
        if (m_DllBts != null && m_DllBts.Count > 0)
        {
            for (int i = 0; i < m_DllBts.Count; i++)
            {
                if (m_DllBts[i] != null)
                    m_DllBts[i].Close();
            }
            m_DllBts.Clear();
        }
        m_Asm = null;
    }
}
/// <summary>
/// Callback type ResSoundClip uses to hand back itself and its loop flag once its clip has loaded.
/// </summary>
public delegate void OnClipLoad(ResSoundClip tmpc, bool loop);

/// <summary>
/// 一个资源音频数据
/// </summary>
public class ResSoundClip
{
    /// <summary>
    /// 音效资源名称
    /// </summary>
    public string mz_Name = null;
    /// <summary>
    /// 所属模块名称
    /// </summary>
    public string mz_ModName = null;
    /// <summary>
    /// Loader created by ResourceManager in the constructor and cleared in Clear.
    /// </summary>
    public ResLoader m_Loader;
    /// <summary>
    /// 当音频下载完成时回调
    /// </summary>
    OnClipLoad m_F;
    /// <summary>
    /// 声音数据
    /// </summary>
    public AudioClip m_Clip = null;
    /// <summary>
    /// 是否下载完成
    /// </summary>
    public bool m_isLoadOK = false;
    /// <summary>
    /// trs, Dis, Loop and id are what a fight sound needs to be played at a transform; they are
    /// fixed at construction.
    /// </summary>
    public Transform trs = null;
    public float Dis = 100;
    public bool Loop = false;
    public int id = 0;
    public ResSoundClip(string resName, string modName, OnClipLoad f, bool loop = false,
        Transform tr = null, float dis = 100, int index = 0)
    {
        mz_Name = resName;
        mz_ModName = modName;
        this.m_F = f;
        trs = tr;
        Dis = dis;
        Loop = loop;
        id = index;
        m_isLoadOK = false;
        if (m_Loader != null) m_Loader.Clear();
        // Loading starts at construction, with Loadok as the callback.
        m_Loader = ResourceManager.instance.CreateLoader(AssetType.Other, mz_Name, mz_ModName, Loadok);
    }
    /// <summary>
    /// 下载完成后保存资源数据
    /// </summary>
    /// <param name="tam"></param>
    public void Loadok(UnityEngine.Object tam)
    {
        // The as cast leaves m_Clip null when the asset is not an AudioClip, yet the clip still
        // counts as loaded and the callback still fires.
        m_Clip = tam as AudioClip;
        m_isLoadOK = true;
        if (m_F != null)
        {
            m_F(this, Loop);
        }
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        // Empties the fields and clears the loader; because m_F is nulled, a late Loadok would
        // only store the clip.
        mz_Name = "";
        mz_ModName = "";
        if (m_Loader != null) m_Loader.Clear();
        m_Loader = null;
        m_F = null;
        m_Clip = null;
        m_isLoadOK = false;
    }
}

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static AudioManager instance = null;

    public AudioMixer audioMixer;
    public AudioMixer uiEffectMixer;
    public AudioMixer fightEffectMixer;
    public AudioMixer speakMixer;

    /// <summary>
    /// Maps a module name (bgmMusic, uiMusic, fightMusic, speakMusic or a caller's own) to sound
    /// paths and their clip entries; built in Awake.
    /// </summary>
    private Dictionary<string, Dictionary<string, ResSoundClip>> m_ClipsDic = null;

    /// <summary>
    /// All AudioSources on this object in component order: 0 background, 1 UI, 2 fight, 3 speech.
    /// Update reads index 3, so at least four are needed.
    /// </summary>
    private AudioSource[] _audioSources;
    /// <summary>
    /// 战场特效 同种效果可能出现多个
    /// </summary>
    static Dictionary<int, AudioSource> ms_FightEffect = new Dictionary<int, AudioSource>();
    /// <summary>
    /// Next id handed out by PlayFightEffect; it is static, so ids keep rising for the whole run.
    /// </summary>
    static int effectIndex = 0;

    /// <summary>
    /// SetVolume maps 0 to 1 onto minVolume to maxVolume, a span of 60; muteVolume is used only by
    /// the Mute methods.
    /// </summary>
    const float maxVolume = 20f;
    const float minVolume = -40f;
    const float muteVolume = -80f;
    //原先BGM (也枚具是播语音后 环境音恢复）
    float backValue = 0;
    /// <summary>
    /// Levels saved before ducking and restored by Update and the Enable methods. backValue,
    /// uiValue and fightValue are read from the mixers, and speakValue is set by SetSpeakVolume;
    /// backValue starts at 0.
    /// </summary>
    float uiValue = 0;
    float fightValue = 0;
    float speakValue = 0;

    private float volumeRange
    {
        get { return maxVolume - minVolume; }
    }

    public const string totalSoundIsOn = "totalSoundIsOn";
    public const string totalSoundVal = "totalSoundVal";

    public const float defaultVolume = 0.5f;   // 默认音量声音，用于全局静音的恢复

    #region Init
    public void InitMixer()
    {
        // fightValue starts from the mixer's FightEffectVolume parameter, while DownFight later
        // reads MasterVolume into it.
        fightEffectMixer.GetFloat("FightEffectVolume", out fightValue);
        // The mixer groups are assigned only when exactly four sources exist.
        if (_audioSources != null && _audioSources.Length == 4)
        {
            _audioSources[0].outputAudioMixerGroup = audioMixer.FindMatchingGroups("BgMusic")[0];
            _audioSources[1].outputAudioMixerGroup = uiEffectMixer.outputAudioMixerGroup;
            _audioSources[2].outputAudioMixerGroup = fightEffectMixer.outputAudioMixerGroup;
            _audioSources[3].outputAudioMixerGroup = speakMixer.outputAudioMixerGroup;
        }
        InitVolume();
    }
    private void InitVolume()
    {
        // Sound is on by default: a missing flag is stored as 1.
        if (!PlayerPrefs.HasKey(totalSoundIsOn))
        {
            PlayerPrefs.SetInt(totalSoundIsOn, 1);
        }
        bool isOpen = PlayerPrefs.GetInt(totalSoundIsOn) == 1;
        if (isOpen)
        {
            EnableAll();
            InitVolumeFromRoomSetting();
        }
        else MuteAll();
    }
    private void InitVolumeFromRoomSetting()
    {
        // 2 marks a value as not set; a stored value within 0.1 of it is ignored, so only real
        // settings override the total volume that EnableAll applied.
        float soundVal = PlayerPrefs.GetFloat("EffectSoundVolume", 2f);
        float musicVal = PlayerPrefs.GetFloat("MusicVolume", 2f);
        if (Math.Abs(soundVal - 2f) >= 0.1)
        {
            SetMasterVolume(soundVal);
        }
        if (Math.Abs(musicVal - 2f) >= 0.1)
        {
            SetBGMVolume(musicVal);
        }
    }
    #endregion
    /// <summary>
    /// Waits one frame and does nothing else.
    /// </summary>
    public IEnumerator OnInit()
    {
        yield return null;
    }
    /// <summary>
    /// Plays a fight clip in 3D on the target's own AudioSource, added if missing and stopped and
    /// reused if present. The sound goes to audioMixer's FightEffect group and fades linearly from
    /// 1 unit out to silence at dis. Null or inactive targets are skipped. The source is registered
    /// under id for StopFightEffect, and Dictionary.Add throws if the id is already present.
    /// </summary>
    private void PlayTrs(Transform trs, int idx, AudioClip clip, bool loop, float dis, int id)
    {
        if (trs != null && trs.gameObject.activeSelf)
        {
            AudioSource audioSource = trs.gameObject.GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = trs.gameObject.AddComponent<AudioSource>();
            }
            if (audioSource != null)
            {
                audioSource.Stop();
                audioSource.clip = clip;
                audioSource.outputAudioMixerGroup = audioMixer.FindMatchingGroups("FightEffect")[0];
                audioSource.playOnAwake = false;
                audioSource.loop = loop;
                audioSource.spatialBlend = 1f;
                audioSource.minDistance = 1f;
                audioSource.maxDistance = dis;
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.Play();
                ms_FightEffect.Add(id, audioSource);
            }
        }
    }
    public void Play(int idx, AudioClip clip, bool loop, bool isStopLast = true)
    {
        // Channel 0 uses Play, so its loop flag applies. Other channels use PlayOneShot, which
        // ignores loop and lets a new sound overlap ones still playing. isStopLast stops the
        // source first, only when it is playing.
        AudioSource audioSource = _audioSources[idx];
        if (audioSource.isPlaying && isStopLast)
        {
            audioSource.Stop();
            audioSource.clip = null;
        }
        audioSource.loop = loop;
        audioSource.clip = clip;
        if (idx == 0)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.PlayOneShot(clip);
        }
    }

    public void OnLoadClipOK(ResSoundClip clip, bool loop)
    {
        // Load callback from ResSoundClip that routes by module name. A clip loaded under any
        // other module name, which PlayUIEffect's moduleName allows, is not played when loading
        // finishes, only on later requests once it is cached.
        if (clip.mz_ModName == "bgmMusic") Play(0, clip.m_Clip, loop);
        else if (clip.mz_ModName == "uiMusic") Play(1, clip.m_Clip, false, true);
        else if (clip.mz_ModName == "fightMusic")
        {
            PlayTrs(clip.trs, 2, clip.m_Clip, clip.Loop, clip.Dis, clip.id);
        }
        else if (clip.mz_ModName == "speakMusic")
        {
            // Speech zeroes the rise counters and ducks the other three channels, so Update
            // restores them from the bottom once speech stops.
            Play(3, clip.m_Clip, false, false);
            bgmVolumeRise = 0;
            uiVolumeRise = 0;
            fightVolumeRise = 0;
            DownBGM();
            DownUI();
            DownFight();
        }
    }

    /// <summary>
    /// Returns the clip only when it is already loaded. The first request creates a ResSoundClip,
    /// which starts loading and returns null, and OnLoadClipOK then plays the clip. Requests made
    /// while it is still loading also return null and start nothing, so loop, trs, dis and id stay
    /// those of the first request.
    /// </summary>
    public AudioClip CheckLoad(string soundPath, string moduleName, bool loop = false,
        Transform trs = null, float dis = 100, int id = 0)
    {
        if (!m_ClipsDic.ContainsKey(moduleName))
        {
            m_ClipsDic[moduleName] = new Dictionary<string, ResSoundClip>();
        }
        if (!m_ClipsDic[moduleName].ContainsKey(soundPath))
        {
            m_ClipsDic[moduleName][soundPath] = new ResSoundClip(soundPath, moduleName
                      , OnLoadClipOK, loop, trs, dis, id);
        }
        else if (m_ClipsDic[moduleName].ContainsKey(soundPath)
                && m_ClipsDic[moduleName][soundPath].m_isLoadOK)
        {
            return m_ClipsDic[moduleName][soundPath].m_Clip;
        }

        return null;
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="soundPath">背景音乐路径</param>
    public void PlayBGM(string soundPath, bool isLoop = true)
    {
        AudioClip clip = CheckLoad(soundPath, "bgmMusic", isLoop);
        if (clip != null)
        {
            Play(0, clip, isLoop);
        }
    }
    /// <summary>
    /// 播放ui音效
    /// </summary>
    /// <param name="soundPath">音效路径</param>
    /// MP3音频是有压缩的，AudioSource.PlayOneShot(clip)较长时间播放时压缩后的音频可能会丢失头部的音频数据，从而导致声音丢失一部分的问题
    public void PlayUIEffect(string soundPath, string moduleName = "uiMusic", bool loop = false)
    {
        AudioClip clip = CheckLoad(soundPath, moduleName, loop);
        if (clip != null)
        {
            Play(1, clip, false, true);
        }
    }
    /// <summary>
    /// 播放战场战斗音效 （多个地方可能出现相同的 不能关闭 但可以返回一个索引，用于主动关闭）
    /// </summary>
    /// <param name="trs">语音是一个空物体节点 挂到身上 如子弹身上，角色身上 第一点节点</param>
    /// <param name="soundPath">音效名称</param>
    /// <param name="dis">最大听见距离</param>
    /// <param name="loop">是否循环 如果需要召停止 需要标记循环</param>
    public int PlayFightEffect(Transform trs, string soundPath, float dis, bool loop = false)
    {
        // The id is taken before loading, so the caller can pass it to StopFightEffect even if the
        // clip plays later from OnLoadClipOK.
        int index = effectIndex++;
        AudioClip clip = CheckLoad(soundPath, "fightMusic", loop, trs, dis, index);
        if (clip != null)
        {
            PlayTrs(trs, 2, clip, loop, dis, index);
        }
        return index;
    }
    /// <summary>
    /// 停止某个战场特效
    /// </summary>
    /// <param name="id"></param>
    public void StopFightEffect(int id)
    {
        // Unknown ids, and ids Update has already dropped after their sound ended, are ignored.
        if (ms_FightEffect.ContainsKey(id))
        {
            ms_FightEffect[id].Stop();
            ms_FightEffect.Remove(id);
        }
    }
    /// <summary>
    /// 战场上所有特效结束
    /// </summary>
    public void StopFightEffectAll()
    {
        foreach (var item in ms_FightEffect)
        {
            // Destroyed sources compare equal to null in Unity and are skipped.
            if (item.Value != null) item.Value.Stop();
        }
        ms_FightEffect.Clear();
    }
    /// <summary>
    /// 播放说话音效 BGM、ui音效、战斗音效自动降低
    /// </summary>
    /// <param name="soundPath"></param>
    /// <param name="loop"></param>
    public void PlaySpeak(string soundPath, bool loop = false)
    {
        AudioClip clip = CheckLoad(soundPath, "speakMusic");
        if (clip != null)
        {
            // Here Play stops a line already playing on channel 3, while the load callback lets
            // lines overlap.
            Play(3, clip, true);
            bgmVolumeRise = 0;
            uiVolumeRise = 0;
            fightVolumeRise = 0;
            DownBGM();
            DownUI();
            DownFight();
        }
    }

    bool isDownBgmV = false;
    bool isDownUiV = false;
    bool isDownFightV = false;
    private void DownBGM()
    {
        // The level before ducking is read only when the channel is not already ducked, so a
        // second speech before recovery keeps the original level instead of capturing -40. Levels
        // at or below minVolume are left alone and not flagged. For example, BGM at -10 is saved
        // as backValue and dropped to -40.
        if (!isDownBgmV) audioMixer.GetFloat("BGMusicVolume", out backValue);
        if (backValue > minVolume)
        {
            isDownBgmV = true;
            audioMixer.SetFloat("BGMusicVolume", minVolume);
        }
        else
        {
            isDownBgmV = false;
        }
    }
    private void DownUI()
    {
        // Same as DownBGM, for the UI mixer's MasterVolume.
        if (!isDownUiV) uiEffectMixer.GetFloat("MasterVolume", out uiValue);
        if (uiValue > minVolume)
        {
            isDownUiV = true;
            uiEffectMixer.SetFloat("MasterVolume", minVolume);
        }
        else
        {
            isDownUiV = false;
        }
    }
    private void DownFight()
    {
        // Same as DownBGM, for the fight mixer's MasterVolume.
        if (!isDownFightV) fightEffectMixer.GetFloat("MasterVolume", out fightValue);
        if (fightValue > minVolume)
        {
            isDownFightV = true;
            fightEffectMixer.SetFloat("MasterVolume", minVolume);
        }
        else
        {
            isDownFightV = false;
        }
    }

    private void Stop(int idx = 0)
    {
        AudioSource audioSource = _audioSources[idx];
        // Unity's bool conversion also treats a destroyed source as false.
        if (audioSource)
        {
            audioSource.Stop();
            audioSource.clip = null;
        }
    }
    /// <param name="idx">声道 0背景 1UI 2战场 3语音</param>
    public void StopAndUnload(int idx = 0)
    {
        // idx follows the channel numbers; 2 also stops every fight effect, since those play on
        // sources attached to their targets.
        Stop(idx);
        string rName = "";
        if (idx == 0) rName = "bgmMusic";
        if (idx == 1) rName = "uiMusic";
        if (idx == 2)
        {
            rName = "fightMusic";
            StopFightEffectAll();
        }
        if (idx == 3) rName = "speakMusic";
        UnLoadModRes(rName);//每次销毁清理声音缓存
    }
    public void UnLoadModRes(string mdName)
    {
        // Clearing each ResSoundClip releases its loader, and removing the module makes the next
        // request for any of its sounds load again.
        if (m_ClipsDic.ContainsKey(mdName))
        {
            foreach (var item in m_ClipsDic[mdName].Values)
            {
                item.Clear();
            }
            m_ClipsDic[mdName].Clear();
            m_ClipsDic.Remove(mdName);
        }
    }
    public void StopAllAndUnload()
    {
        Stop();
        Stop(1);
        Stop(2);
        Stop(3);
        StopFightEffectAll();
        UnLoadModRes("bgmMusic");
        UnLoadModRes("uiMusic");
        UnLoadModRes("fightMusic");
        UnLoadModRes("speakMusic");
    }

    private void Pause(int idx = 0)
    {
        AudioSource audioSource = _audioSources[idx];
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
        }
    }

    private void Resume(int idx = 0)
    {
        AudioSource audioSource = _audioSources[idx];
        // UnPause runs only when the source is not playing, which includes a paused source.
        if (!audioSource.isPlaying)
        {
            audioSource.UnPause();
        }
    }

    public bool IsPlaying(int idx = 0)
    {
        AudioSource audioSource = _audioSources[idx];
        return audioSource.isPlaying;
    }

    /// <summary>
    /// 清理所有音频播放的剪辑
    /// </summary>
    public void ClearAllClip()
    {
        // Stops the four channels and every fight effect, then forgets the effect ids; loaded
        // clips stay cached in m_ClipsDic.
        for (int i = 0; i < _audioSources.Length; i++)
        {
            _audioSources[i].Stop();
            _audioSources[i].clip = null;
        }
        foreach (var item in ms_FightEffect)
        {
            item.Value.Stop();
        }
        ms_FightEffect.Clear();
    }

    #region 背景音乐控制

    /// <summary>
    /// 暂停背景音乐
    /// </summary>
    public void PauseBGM()
    {
        Pause(0);
    }
    /// <summary>
    /// 恢复背景音乐
    /// </summary>
    public void ResumeBGM()
    {
        Resume(0);
    }
    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBGM()
    {
        Stop(0);
    }

    #endregion

    #region 音量控制

    private void SetVolume(AudioMixer audioMixer, string name, float volume)
    {
        // Maps 0 to 1 linearly: 0 gives -40, 0.5 gives -10 and 1 gives 20; values outside 0 to 1
        // are not clamped.
        audioMixer.SetFloat(name, volumeRange * volume + minVolume);
    }
    public void SetMasterVolume(float volume)
    {
        SetVolume(audioMixer, "MasterVolume", volume);
    }
    public void EnableAll()
    {
        if (!PlayerPrefs.HasKey(totalSoundVal))
        {
            PlayerPrefs.SetFloat(totalSoundVal, defaultVolume);
        }
        // The total defaults to 0.5 and is stored on first use, which gives -10 on every channel.
        SetAll(PlayerPrefs.GetFloat(totalSoundVal, defaultVolume));
    }
    public void MuteAll()
    {
        MuteBGM();
        MuteUIEffect();
        MuteFightEffect();
        MuteSpeak();
    }
    public void SetAll(float val)
    {
        SetBGMVolume(val);
        SetUIEffectVolume(val);
        SetFightEffectVolume(val);
        SetSpeakVolume(val);
    }
    public void MuteBGM()
    {
        audioMixer.SetFloat("BGMusicVolume", muteVolume);
    }
    public void EnableBGM()
    {
        // backValue changes only when DownBGM reads the mixer, so before any speech this sets the
        // level to 0.
        audioMixer.SetFloat("BGMusicVolume", backValue);
    }
    public void SetBGMVolume(float volume)
    {
        SetVolume(audioMixer, "BGMusicVolume", volume);
    }
    public void MuteUIEffect()
    {
        uiEffectMixer.SetFloat("MasterVolume", muteVolume);
    }
    public void EnableUIVolume()
    {
        uiEffectMixer.SetFloat("MasterVolume", uiValue);
    }
    public void SetUIEffectVolume(float volume)
    {
        SetVolume(uiEffectMixer, "MasterVolume", volume);
    }
    public void MuteFightEffect()
    {
        fightEffectMixer.SetFloat("MasterVolume", muteVolume);
    }
    public void EnableFightVolume()
    {
        fightEffectMixer.SetFloat("MasterVolume", fightValue);
    }
    public void SetFightEffectVolume(float volume)
    {
        SetVolume(fightEffectMixer, "MasterVolume", volume);
    }
    public void MuteSpeak()
    {
        speakMixer.SetFloat("MasterVolume", muteVolume);
    }
    public void EnableSpeak()
    {
        speakMixer.SetFloat("MasterVolume", speakValue);
    }
    public void SetSpeakVolume(float volume)
    {
        // Unlike the other Set methods, this keeps the level in speakValue so EnableSpeak can
        // restore it.
        speakValue = volumeRange * volume + minVolume;
        speakMixer.SetFloat("MasterVolume", speakValue);
    }
    #endregion

    #region Awake & Update & Destroy
    private void Awake()
    {
        instance = this;
        m_ClipsDic = new Dictionary<string, Dictionary<string, ResSoundClip>>();
        _audioSources = GetComponents<AudioSource>();
        // Kept across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    float bgmVolumeRise = 0;
    float uiVolumeRise = 0;
    float fightVolumeRise = 0;
    List<int> deadEffect = new List<int>();
    private void Update()
    {
        // Ducked channels rise only while speech is silent. Each rise grows per second by 0.3 of
        // the gap between the saved level and minVolume, so every channel takes about 3.3 seconds
        // to recover. For example, BGM saved at -10 rises 9 per second, from -40 back to -10.
        // Mathf.Min stops at the saved level, and the flag is cleared on arrival.
        if (!_audioSources[3].isPlaying)
        {
            bgmVolumeRise += Time.deltaTime * (backValue - minVolume) * 0.3f;
            uiVolumeRise += Time.deltaTime * (uiValue - minVolume) * 0.3f;
            fightVolumeRise += Time.deltaTime * (fightValue - minVolume) * 0.3f;
            if (isDownBgmV)
            {
                audioMixer.SetFloat("BGMusicVolume", Mathf.Min(minVolume + bgmVolumeRise, backValue));
                if (minVolume + bgmVolumeRise >= backValue) isDownBgmV = false;
            }
            if (isDownUiV)
            {
                uiEffectMixer.SetFloat("MasterVolume", Mathf.Min(minVolume + uiVolumeRise, uiValue));
                if (minVolume + uiVolumeRise >= uiValue) isDownUiV = false;
            }
            if (isDownFightV)
            {
                fightEffectMixer.SetFloat("MasterVolume", Mathf.Min(minVolume + fightVolumeRise, fightValue));
                if (minVolume + fightVolumeRise >= fightValue) isDownFightV = false;
            }
        }
        //检测特效片段是否已经结束 剔除 
        deadEffect.Clear();
        // Ids are gathered first and removed after the loop, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException. Sources destroyed with their
        // transform compare equal to null and are dropped as well.
        foreach (var item in ms_FightEffect)
        {
            if (item.Value != null)
            {
                if (!item.Value.isPlaying)
                {
                    deadEffect.Add(item.Key);
                }
            }
            else
            {
                deadEffect.Add(item.Key);
            }
        }
        for (int i = 0; i < deadEffect.Count; i++)
        {
            ms_FightEffect.Remove(deadEffect[i]);
        }
        deadEffect.Clear();
    }
    private void OnDestroy()
    {
        instance = null;
    }
    #endregion

}
