/*
 * Builds a player's 3D avatar and shows it in a UI image. SetData either uses a cached JSON string
 * or fetches one over HTTP. SetData_http then parses the dress data, collects the part prefab
 * names and hands them to role3D. It also attaches the show camera to the gender-specific anchor
 * and starts a repeating timer that plays a "stand" trigger at random intervals. Half a second
 * after SetData, a one-shot timer binds the render texture to the given image and calls onFinish.
 * Part swaps go through LoadPart and UnloadPart, and colour changes through SetDefaultColor and
 * ChangeColor, all of which read defaultDressData as parsed by SetAvatar.
 */
using Common;
using Common.Config;
using SelveVia;
using DG.Tweening;
using Sirenix.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 小人控制类型
/// </summary>

public partial class CommonAvatarUI : MonoBehaviour
{
    /// <summary>
    /// 3DModel
    /// </summary>
    public SAvatarShow3D role3D;

    /// <summary>
    /// 存储3D Model的场景摄像机
    /// </summary>
    public Transform U3DShowCamera;

    /// <summary>
    /// 跟随对象 存放模型的位置对象
    /// </summary>
    public Transform objRoot;

    /// <summary>
    /// 捏脸使用 3DShow脚本
    /// </summary>
    public UI3DShow u_Role3D;

    public Transform manPos;
    public Transform womanPos;

    private string defaultJsonStr;

    /// <summary>
    /// Picks the default tab-to-part map for defaultDressData.sex. A sex of 1 reads manDefaultDic
    /// and any other value reads womanDefaultDic, so defaultDressData must already be parsed.
    /// </summary>
    public Dictionary<int, int> defaultDic
    {
        get {  return defaultDressData.sex == 1 ? manDefaultDic : womanDefaultDic; }
    }

    /// <summary>
    /// Maps a tab sn to the entry SetAvatar will render. It is filled from the parsed tab list and
    /// then overwritten by replacement entries. Keys are only ever assigned, never cleared, so tabs
    /// from an earlier call stay present.
    /// </summary>
    private Dictionary<int, AvatarTabData> curDressDic = new Dictionary<int, AvatarTabData>();
    public DressData defaultDressData;
    private Dictionary<int, int> manDefaultDic = new Dictionary<int, int>();
    private Dictionary<int, int> womanDefaultDic = new Dictionary<int, int>();

    private bool isCloseCenter;
    private const float cameraMoveTime = 0.25f;

    /// <summary>
    /// Clearing first makes sure defaults from a previously shown player cannot leak into this one.
    /// </summary>
    private void InitDefaultDress(DressData data)
    {
        manDefaultDic.Clear();
        womanDefaultDic.Clear();

        SetDefaultDress(data.manDefaultAvatarList, ref manDefaultDic);
        SetDefaultDress(data.womanDefaultAvatarList, ref womanDefaultDic);
    }

    /// <summary>
    /// Stores each entry as tab sn -&gt; part sn, so a later entry for the same tab wins. A null or
    /// empty list leaves the map empty.
    /// </summary>
    private void SetDefaultDress(List<AvatarTabData> avatarList, ref Dictionary<int, int> dic)
    {
        if (avatarList == null || avatarList.Count < 1) return;
        for (int i = 0; i < avatarList.Count; i++)
        {
            AvatarTabData _data = avatarList[i];
            dic[_data.avatarTabsSn] = _data.avatarPartSn;
        }
    }

    /// <summary>
    /// Returns the current gender's default part sn for the tab, or -1 when that tab has no
    /// default.
    /// </summary>
    public int GetDefaultPartID(int tabID)
    {
        {
            int part;
            if(defaultDic.TryGetValue(tabID,out part))
            {
                return part;
            }
        }
        return -1;
    }

    private bool ContainDefaultPartID(int tabID)
    {
        return defaultDic.ContainsKey(tabID);
    }

    /// <summary>
    /// The worn tab list for the active gender, chosen by the same sex == 1 test as defaultDic.
    /// </summary>
    public List<AvatarTabData> avatarTabsList
    {
        get {  return defaultDressData.sex == 1 ? defaultDressData.manAvatarTabsList : defaultDressData.womanAvatarTabsList; }
    }

    /// <summary>
    /// 默认时按上面部件的类型，这里设置也会影响男士武器等部件是否隐藏的判断
    /// </summary>
    private int m_Sex
    {
        // Starts from the stored sex. When a character part is set and its config exists, that
        // config's cloth_gender overrides it. Example: sex 0 with a character part whose
        // cloth_gender is 1 gives 1, so SetCamera picks manPos. The setter writes the raw sex
        // only.
        get
        {
            var sex = defaultDressData.sex;
            if (defaultDressData.characterPartId != 0)
            {
                ConfAvatarParts resConfCharacter = ConfAvatarParts.Get(defaultDressData.characterPartId);
                if (resConfCharacter != null)
                {
                    sex = resConfCharacter.cloth_gender;
                }
            }
            return sex;
        }
        set
        {
            defaultDressData.sex = value;
        }
    }

    /// <summary>
    /// defaultJsonStr must be stored before SetAvatar, which parses it. SetCamera has to come after
    /// SetAvatar because m_Sex reads the freshly parsed data. The old blink timer is removed before
    /// a new one is created, so repeated calls keep a single blink loop.
    /// </summary>
    private void SetData_http(string str)
    {
        //给捏脸使用
        defaultJsonStr = str;

        SetAvatar(true);
        SetCamera();
        UIManager.instance.SetBg(false);
        ResetBlinkNextTime();
        TimerManager.Instance.RemoveTimer(mTimer);
        mTimer = TimerManager.Instance.CreateTimer(TimerType.Second, true, 1f, () =>
        {
            //眨眼
            if (Time.realtimeSinceStartup >= blinkNextTime)
            {
                // The timer ticks once per second but plays the trigger only after the random
                // deadline has passed, then pushes the deadline ahead again.
                role3D.SetTrigger("stand");
                ResetBlinkNextTime();
            }
        });
    }

    /// <summary>
    /// Arguments of the last SetData call are kept as fields because ReplaceDress and
    /// TraverseDefaultDressData read them later, which can be after the HTTP reply arrives.
    /// </summary>
    int id;
    int[] replaceClothArr;
    int? forceSex;
    private bool printStepDatas;
    private bool printDressDic;
    /// <param name="replaceClothArr">专门替换掉的</param>
    public void SetData(int id, string cacheStr, UIRawImage image, Action onFinish, int[] replaceClothArr = null, int? forceSex = null)
    {
        // An empty or whitespace cacheStr triggers a fetch by player id. Otherwise the cached JSON
        // is applied synchronously. forceSex, when given, replaces the parsed sex. replaceClothArr
        // ids override parsed parts.
        this.id = id;
        this.replaceClothArr = replaceClothArr;
        this.forceSex = forceSex;
        if (cacheStr.IsNullOrWhitespace())
        {
            HttpRequestUtil.AsyncGet($"{LE_COMMON_API.getPlayerDataUrl}?toUserId={id}", (string str) =>
            {
                SetData_http(str);
            });
        }
        else
        {
            SetData_http(cacheStr);
        }


        // The presentation timer is restarted on every call. After 0.5 s it reads u_Role3D's
        // render texture whether or not the HTTP reply has been applied.
        ClearTimer();
        gmTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false, 0.5f, () =>
        {
            RenderTexture rt = u_Role3D.m_Rt;
            if (image != null)
            {
                image.texture = rt;
                RectTransform rect = image.gameObject.GetComponent<RectTransform>();
                // Keeps the image width and sets the height to the texture's aspect ratio. A
                // 400-wide rect with a 512x1024 texture becomes 400x800.
                rect.sizeDelta = new Vector2(rect.rect.width, rect.rect.width / rt.width * rt.height);
            }
            onFinish?.Invoke();
        });
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void SetTrigger(string trigger, EAvatarPartType type)
    {
        role3D.SetTrigger(trigger, type);
    }

    GmTimer gmTimer;

    /// <summary>
    /// Removes only the presentation timer; the blink timer is removed separately.
    /// </summary>
    private void ClearTimer()
    {
        TimerManager.Instance.RemoveTimer(gmTimer);
    }

    private GmTimer mTimer;

    public float blinkMaxInterval = 6f;
    public float blinkMinInterval = 3f;
    private float blinkNextTime = 0;

    private void ResetBlinkNextTime()
    {
        // Float Random.Range includes both ends, so with the defaults the next blink lands 3 to 6
        // seconds from now. Real time is used, so it ignores timeScale.
        blinkNextTime = Time.realtimeSinceStartup + UnityEngine.Random.Range(blinkMinInterval, blinkMaxInterval);
    }


    private string lastTabCamPos = null;

    /// <summary>
    /// 设置摄像机坐标
    /// </summary>
    private void SetCamera()
    {
        // The camera is reparented and its local pose zeroed, so the anchor's transform alone
        // defines the framing.
        Transform camConfig = m_Sex == 1 ? manPos : womanPos;
        U3DShowCamera.SetParent(camConfig);
        U3DShowCamera.localPosition = Vector3.zero;
        U3DShowCamera.localRotation = Quaternion.identity;
    }

    public static void LogError(string str)
    {
    }

    /// <summary>
    /// Chooses the fallback prefab shown beneath a part. A part occupying one tab falls back to
    /// that tab's default part. A part occupying two tabs falls back to the fixed
    /// twoPlaceDressDefaultID part. Any other count, or a missing config, gives an empty string.
    /// </summary>
    private string GetDefaultDress(ConfAvatarParts conf)
    {
        if (conf == null)
        {
            return string.Empty;
        }

        int hideAvatar = conf.cloth_type.Length;
        if (hideAvatar == 1)
        {
            ConfAvatarTabs tabsConf = ConfAvatarTabs.Get(conf.cloth_type[0]);
            if (tabsConf != null)
            {
                ConfAvatarParts tabConf = ConfAvatarParts.Get(GetDefaultPartID(tabsConf.sn));
                if (tabConf != null)
                {
                    return tabConf.prefab_name;
                }
            }
        }
        else if (hideAvatar == 2)
        {
            ConfAvatarParts tabConf = ConfAvatarParts.Get(twoPlaceDressDefaultID);
            if (tabConf != null)
            {
                return tabConf.prefab_name;
            }
        }

        return string.Empty;
    }

    private int twoPlaceDressDefaultID
    {
        get { return 210100030; }
    }

    /// <summary>
    /// Puts on dressId, optionally taking off unDressId first. The old prefab is deleted only when
    /// its first cloth type differs from the new one's. The parts it had hidden (dis_part) are
    /// shown again. The new prefab is added with its fallback, and its dis_part names are queued on
    /// role3D's hide list, which is applied when the part finishes loading. Both configs must
    /// exist.
    /// </summary>
    private void LoadPart(int dressId, int unDressId = 0)
    {
        //重组数据
        string hideAvatarStr = null;

        //切换的是一个tab
        ConfAvatarParts resConfCharacter = ConfAvatarParts.Get(dressId);

        if (unDressId != 0)
        {
            ConfAvatarParts unDressConf = ConfAvatarParts.Get(unDressId);
            hideAvatarStr = unDressConf.prefab_name;
            if (unDressConf.cloth_type[0] != resConfCharacter.cloth_type[0])    //这个判断是 不是和 裤子 上衣 切换
            {
                role3D.DelParts(new List<string>() { hideAvatarStr });
            }


            List<string> showAvatarPartsList = unDressConf.dis_part.ToList();
            role3D.ShowParts(showAvatarPartsList);
        }

        hideAvatarStr = resConfCharacter.prefab_name;
        string defaultDressStr = GetDefaultDress(resConfCharacter);
        role3D.AddParts(new List<(string, string)>() { ( hideAvatarStr, defaultDressStr ) }, dressId);
        role3D.AddHideList(resConfCharacter.dis_part.ToList());
    }


    //切换tab的时候处理
    private void UnloadPart(int unDressId)
    {
        // Removes the part's prefab and re-shows the parts it had hidden. An id with no config
        // does nothing.
        ConfAvatarParts unDressConf = Common.Config.ConfAvatarParts.Get(unDressId);
        if (unDressConf != null)
        {
            role3D.DelParts(new List<string>() { unDressConf.prefab_name });
            role3D.ShowParts(unDressConf.dis_part.ToList());
        }
    }

    /// <summary>
    /// Depth-first search by exact name. Each child is checked and then its whole subtree before
    /// the next sibling, and the first match is returned, or null if there is none.
    /// </summary>
    private Transform RecursiveFindObject(Transform parent, string targetName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);

            if (child.name == targetName)
            {
                return child; // 找到目标物体
            }

            // 递归查找子物体
            Transform foundInChild = RecursiveFindObject(child, targetName);
            if (foundInChild != null)
            {
                return foundInChild; // 在子物体中找到目标物体
            }
        }

        return null; // 没有找到目标物体
    }

    private void InitCurDressDic()
    {
        //初始数据
        TraverseDefaultDressData((one) =>
        {
            // A later entry for the same tab replaces the earlier one.
            curDressDic[one.avatarTabsSn] = one;
        });
    }

    private void TraverseDefaultDressData(Action<AvatarTabData> func)
    {
        {
            // The JSON is re-parsed on every call, so defaultDressData becomes a new object each
            // time. forceSex is applied before the default maps and avatarTabsList are resolved,
            // so both follow the forced gender.
            PlayerDataSC dressData = DressDataBase<PlayerDataSC>.FromJson(defaultJsonStr);
            defaultDressData = dressData.data;
            if (forceSex != null)
            {
                defaultDressData.sex = forceSex.Value;
            }
            InitDefaultDress(defaultDressData);
            if (avatarTabsList != null)
            {
                for (int i = 0; i < avatarTabsList.Count; i++)
                {
                    AvatarTabData _data = avatarTabsList[i];
                    func?.Invoke(_data);
                }
            }
        }
    }

    private void InitAvatarData()
    {

    }

    /// <summary>
    /// curAvatarTabs chooses the effect in ChangeColor, and curAvatarPartId is the part recoloured
    /// after each part load. Both start at 0, which matches no ChangeColor case.
    /// </summary>
    int curAvatarTabs = 0;
    int curAvatarPartId = 0;

    public void SetDefaultColor(int avatarPartsID)
    {
        // A colour is applied only when the part's first tab has a non-zero color_show. The colour
        // id comes from the matching worn entry, else from the part's first change_color option.
        ConfAvatarParts tabPartConf = ConfAvatarParts.Get(avatarPartsID);
        if (Common.Config.ConfAvatarTabs.Get(tabPartConf.cloth_type[0]).color_show != 0)
        {
            AvatarTabData data = avatarTabsList.Find((o) => { return o.avatarPartSn == avatarPartsID; });
            int colorID = tabPartConf.change_color[0];
            if (data != null)
            {
                colorID = data.colorID;
            }
            ChangeColor(colorID);
        }
    }

    //转换颜色
    public static Color HexToColor(string hex)
    {
        // Reads the first six characters as RRGGBB, two hex digits per channel, with alpha left at
        // 1. Example: "FF8000" gives (1, 0.502, 0). A leading '#' is not skipped, and a string
        // shorter than six characters makes Substring throw.
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    /// <summary>
    /// 颜色ID
    /// </summary>
    public void ChangeColor(int id)
    {
        // Falls back to white and logs when the colour id has no config.
        Color resColor = Color.white;
        var conf = Common.Config.ConfChangeColor.Get(id);
        if (conf != null)
        {
            resColor = HexToColor(conf.color);
        }
        else
        {
            Debugger.LogError($"颜色错误{id}");
        }
        //变色都是ps动画
        switch (curAvatarTabs)
        {
            //内衬
            case 2001:
                {
                    role3D.StartMarkUpEffect(EAvatarPartType.Weapon, EMakeUpType.Neck, resColor, conf.intensity);
                }
                break;
            //化妆
            case 2007:
                {
                    role3D.StartMarkUpEffect(EAvatarPartType.Body, EMakeUpType.Eye, resColor);
                    role3D.StartMarkUpEffect(EAvatarPartType.Face, EMakeUpType.Eyebrow, resColor);
                }
                break;
            //腮红
            case 2008:
                {
                    role3D.StartMarkUpEffect(EAvatarPartType.Body, EMakeUpType.Cheek, resColor);
                }
                break;
            //口红
            case 2011:
                {
                    role3D.StartMarkUpEffect(EAvatarPartType.Body, EMakeUpType.Lip, resColor);
                }
                break;
            //美瞳
            case 2013:
                {
                    role3D.StartMarkUpEffect(EAvatarPartType.Body, EMakeUpType.EyeShell, resColor);
                }
                break;
            case 2009:
                break;
            //发饰1--------3个部位一起播放
            case 2010:
                break;
            case 2012:
                break;
        }
    }

    /// <summary>
    /// 批量替换
    /// </summary>
    private void ReplaceDress()
    {
        // Ids are applied in order, so a later id overrides an earlier one on the same tab.
        if (replaceClothArr == null) return;
        for (int i = 0; i < replaceClothArr.Length; i++)
        {
            SetReplaceDress(replaceClothArr[i]);
        }
    }

    void SetReplaceData(int tab, int part)
    {
        // Writes the override into curDressDic and also rewrites every matching entry in the
        // active gender's tab list. This means the list later passed to SetModelRes carries the
        // replaced part too.
        curDressDic[tab] = new AvatarTabData(tab, part, -1, 1);
        var manAvatarTabsList = avatarTabsList;
        if (manAvatarTabsList != null)
        {
            var _list = manAvatarTabsList;
            foreach (var item in _list)
            {
                if (item.avatarTabsSn == tab)
                {
                    item.avatarPartSn = part;
                }
            }
        }
    }

    void SetReplaceDress(int id)
    {
        // Tries the configs in a fixed order: avatar part (sets every tab it covers), face (tab
        // 2007), makeup (tab 2006), then suit (recurses into each member id). The first match
        // wins, and ids found in none of them are ignored.
        var part = ConfAvatarParts.Get(id);
        if (part != null)
        {
            if (part.cloth_type != null)
            {
                foreach (var item in part.cloth_type)
                {
                    SetReplaceData(item, id);
                }
            }
            return;
        }
        if (ConfFace.Get(id) != null)
        {
            int tab = 2007;
            SetReplaceData(tab, id);
            return;
        }
        if (ConfMakeup.Get(id) != null)
        {
            int tab = 2006;
            SetReplaceData(tab, id);
            return;
        }
        var confSuit = ConfSuit.Get(id);
        if (confSuit != null && confSuit.avatarparts_list != null)
        {
            foreach (var item in confSuit.avatarparts_list)
            {
                SetReplaceDress(item);
            }
            return;
        }
    }

    /// <summary>
    /// 设置身体   身体都是公用的 1001是男 1046是女   1002是男身套装  1047是女身套装
    /// </summary>
    private void SetAvatar(bool isInit)
    {
        // Must run before ReplaceDress so the overrides land on top of the parsed data.
        InitCurDressDic();

        if (isInit)
        {
            //初始的搭配传进来就行 除了头部数据
            InitAvatarData();
        }

        //每个皮肤下的身体肢体都是不一样的  用sex进行 取的
        //性别头 需要放到前面
        List<string> customNeckPartsList = new List<string>() { CommonUtils.GetAvatarFace(m_Sex) };
        // This is the same list instance as customNeckPartsList, so the face prefab stays first
        // and every part is appended after it.
        List<string> customPartsList = customNeckPartsList;
        List<string> customDressStr = new List<string>();
        // A part covering several tabs appears under each of those tabs once replaced. Checking by
        // part sn adds its prefab only once.
        HashSet<int> repeatSet = new HashSet<int>();
        //角色模型预制体组成软路径
        ReplaceDress();

        bool noError = true;

        foreach (var kvp in curDressDic)
        {
            if (repeatSet.Contains(kvp.Value.avatarPartSn))
            {
                continue;
            }
            repeatSet.Add(kvp.Value.avatarPartSn);
            ConfAvatarParts avatarPartsConf = Common.Config.ConfAvatarParts.Get(kvp.Value.avatarPartSn);
            if (avatarPartsConf != null)
            {
                // Only parts whose first tab has change_type 1 contribute a prefab here.
                if (ConfAvatarTabs.Get(avatarPartsConf.cloth_type[0]).change_type == 1)
                {
                    if (!string.IsNullOrEmpty(avatarPartsConf.prefab_name))
                    {
                        customPartsList.Add(avatarPartsConf.prefab_name);
                    }
                    else
                    {
                        Debugger.Log($"ConfAvatarParts {kvp.Value.avatarPartSn} prefab_name==null");
                    }
                }
            }
            else
            {
                if (kvp.Value.avatarPartSn != 0)
                {
                    Debugger.Log($"ConfAvatarParts 没有 {kvp}");
                }
                //找默认
                if (kvp.Value.avatarTabsSn == 1001 || kvp.Value.avatarTabsSn == 1002)
                {
                    foreach (var defaultDress in (defaultDressData.sex == 1? defaultDressData.manDefaultAvatarList: defaultDressData.womanDefaultAvatarList))
                    {
                        if (defaultDress.avatarTabsSn == kvp.Value.avatarTabsSn)
                        {
                            ConfAvatarParts avatarPartsConf2 = Common.Config.ConfAvatarParts.Get(defaultDress.avatarPartSn);
                            if (avatarPartsConf2 != null)
                            {
                                customPartsList.Add(avatarPartsConf2.prefab_name);
                            }
                            else
                            {
                                customDressStr.Add(defaultDress.avatarPartSn.ToString());
                            }
                            break;
                        }
                    }
                    DaDianSystem.DaDian(new DaDianInfo<string, string>("selrevio_error", $"avatarTabsSn={kvp.Value.avatarTabsSn} avatarPartSn={kvp.Value.avatarPartSn}"), "selrevio_error", "selrevio_error", "");
                }
            }
        }
        customDressStr.Clear();
        if (customDressStr.Count > 0)
        {
            noError = false;
            string str = "uiAvatarSnErr=";
            for (int i = 0; i < customDressStr.Count; i++)
            {
                str += customDressStr[i].ToString();
                str += ",";
            }
            DaDianSystem.DaDian(new DaDianInfo<string, string>("selrevio_error", str), "selrevio_error", "selrevio_error", "");
            LE_Event_Mgr.Get().DispatchEvent("OnAvatarSnErr", customDressStr);
        }
        // Ties role3D to this GameObject, so a model that finishes loading after this object is
        // destroyed is thrown away.
        role3D.SetDependenceMode(true, gameObject);

        // A valid character part takes priority. Its name, tab list and initial parts come from
        // AvatarManager, and the parts collected above are ignored. If the character config is
        // missing, an error is logged and the plain body path runs.
        if (defaultDressData.characterPartId != 0)
        {
            ConfAvatarCharacter resConfCharacter = ConfAvatarCharacter.Get(defaultDressData.characterPartId);
            if (resConfCharacter != null)
            {
                List<string> customInitParts = new List<string>();
                AvatarManager.SetAvatarCharacterData(resConfCharacter, out string characterName, out List<AvatarTabData> characterAvatarTabsList, out customInitParts, true);
                
                string curIdleClipName = null;
                role3D.SetModelRes(characterName, characterAvatarTabsList, customInitParts, noError, null, curIdleClipName);
                return;
            }
            else
            {
                Debugger.LogError("没有找到 AvatarCharacter sn=" + defaultDressData.characterPartId.ToString());
            }
        }
        string body = CommonUtils.GetAvatarBody(m_Sex);
        role3D.SetModelRes(body, avatarTabsList, customPartsList, noError, null, null);
    }

    /// <summary>
    /// 放在Awake防止其他默认脚本还没运行
    /// </summary>
    void Awake()
    {
        // role3D is initialised here so its UIActor exists before onPartLoadedFunc is assigned to
        // it. Each finished part load then re-applies the colour of curAvatarPartId.
        role3D.ForceInit();

        //完成Avatar后调用
        role3D.onPartLoadedFunc = (int dressId) =>
        {
            SetDefaultColor(curAvatarPartId);
        };

        RectTransform rectTransform = UIManager.instance.GetComponent<RectTransform>();
        float screenScaleFactor = rectTransform.lossyScale.x;
        // Dividing by the UI root's world scale cancels canvas scaling for the model root.
        // Example: a lossy scale of 0.01 gives a local scale of 100.
        objRoot.localScale = Vector3.one / screenScaleFactor;
    }

    void OnDestroy()
    {
        // Both timers are removed so their callbacks never reach a destroyed object.
        TimerManager.Instance.RemoveTimer(mTimer);
        ClearTimer();
    }
}
