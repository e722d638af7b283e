/*
 * Runs the character-selection dialog: a list of preset avatar characters shown on a 3D model,
 * with each character's price, buy and use buttons, and the player's wallet. Open records where
 * the dialog was opened from, OnInit wires the buttons and the role3D load callbacks, and OnShow
 * registers event handlers and then sends the price, player-outfit and wallet requests. Each HTTP
 * reply is re-sent as an LE_Event_Mgr event, so GetConfigInfo, GetPlayerData and GetWalletUrl only
 * run while the dialog is shown. GetPlayerData builds the character list, picks the row in use,
 * loads its model and scene, and starts the blink timer. Prices live in static dictionaries that
 * can arrive after the list is built; InitataList then leaves a callback that rebuilds the list
 * once they come.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Selrevio;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SelveVia;
using System.Collections;
using Common;
using Common.Config;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DlgAvatarSelect : DlgBase
{
    /// <summary>
    /// Shared instance; DlgAvatar reopens the dialog through it, and every callback here works on
    /// this one object's fields.
    /// </summary>
    public static DlgAvatarSelect _ins = new DlgAvatarSelect();

    /// <summary>
    /// Constant key handed to the base dialog class; it is not used anywhere else in this class.
    /// </summary>
    protected override string daDianName
    {
        get
        {
            return "selrevio_fashion";
        }
    }

    /// <summary>
    /// Maps a tab id (avatarTabsSn) to the part worn in that tab. InitCurDressDic fills it,
    /// LoadClothWithIDList, ChangeBlender, ChangeTexture, ChangeMakeup and the SetAvatar callback
    /// change it, and Clear empties it.
    /// </summary>
    private Dictionary<int, AvatarTabData> curDressDic = new Dictionary<int, AvatarTabData>();
    /// <summary>
    /// Selectable characters, sorted by sortWeight from high to low; curIndex, curUseIndex and the
    /// list rows all index into it, so they must be recomputed whenever it is rebuilt.
    /// </summary>
    private List<ConfAvatarCharacter> dataList = new List<ConfAvatarCharacter>();

    private List<ConfAvatarBG> sceneConfList = new List<ConfAvatarBG>();

    /// <summary>
    /// UpdateItem reads sceneConfList[key] for each entry, so every key must be a valid index into
    /// sceneConfList.
    /// </summary>
    private Dictionary<int, AvatarSceneItem> itemDic = new Dictionary<int, AvatarSceneItem>();

    /// <summary>
    /// Loading indicators keyed by part or scene id; each value is either an AvatarUILoading or an
    /// AvatarSceneItem, and CloseLoadingMode checks which at runtime.
    /// </summary>
    private Dictionary<int, object> loadingDic = new Dictionary<int, object>();

    public AvatarSelectUI UI;

    /// <summary>
    /// Player whose outfit is fetched and who receives purchases: the id passed to Open when opened
    /// from SendGift, otherwise the logged-in user's uid.
    /// </summary>
    public int avatarPlayerID
    {
        get { return isAvatarOpenFromSendGift ? playerID : Selrevio.Const.Store.userData.uid; }
    }
    [HideInInspector]
    private int playerID;
    /// <summary>
    /// Part ids to try on in ChatPreview mode, and the gender of the first of them, or -1 when it
    /// could not be found.
    /// </summary>
    private List<int> previewList;
    private int previewSex;

    /// <summary>
    /// Raw outfit reply, kept so TraverseDefaultDressData can parse fresh objects from it again
    /// later.
    /// </summary>
    private string defaultJsonStr;
    public DressData defaultDressData;
    /// <summary>
    /// A separate parse of the same reply, kept as the server's outfit before any change made in
    /// this session; SetShopCloth and SetDefaultColor restore from it.
    /// </summary>
    private DressData orgDefaultDressData;

    /// <summary>
    /// Finds and caches the first CharacterElement in the scene whose part type is CHARACTER, and
    /// logs an error when there is none.
    /// </summary>
    private CharacterElement characterElement
    {
        get
        {
            // The search only runs while the cache is empty; in Unity a destroyed component
            // compares equal to null, so a destroyed cached element causes a new search.
            if (_characterElement == null)
            {
                var ce = UnityEngine.Object.FindObjectsOfType<CharacterElement>();
                if (ce != null || ce.Length != 0)
                {
                    foreach (var one in ce)
                    {
                        if(one.AvatarPartType == EAvatarPartType.CHARACTER)
                        {
                            _characterElement = one;
                            break;
                        }
                    }
                }
            }
            if (_characterElement == null)
            {
                Debugger.LogError("CharacterElement == null");
            }
            return _characterElement;
        }
    }
    private CharacterElement _characterElement;

    /// <summary>
    /// A sex value of 1 selects the man lists; any other value selects the woman lists.
    /// avatarTabsList and defaultDic follow the same rule.
    /// </summary>
    public List<AvatarTabData> defaultAvatarList
    {
        get
        {
            return defaultDressData.sex == 1 ? defaultDressData.manDefaultAvatarList : defaultDressData.womanDefaultAvatarList;
        }
    }

    /// <summary>
    /// In ChatPreview mode the body follows the previewed clothes' gender, unless that gender is
    /// -1; for example previewSex 0 with playerSex 1 gives body 0, while previewSex -1 falls back
    /// to 1. Every other mode uses playerSex.
    /// </summary>
    private string avatarBodyRes
    {
        get
        {
            int s = (avatarOpenFrom == ConstDefine.AvatarOpenFrom.ChatPreview) ? (previewSex == -1 ? playerSex : previewSex) : playerSex;
            return CommonUtils.GetAvatarBody(s);
        }
    }
    public List<AvatarTabData> avatarTabsList
    {
        get { return defaultDressData.sex == 1 ? defaultDressData.manAvatarTabsList : defaultDressData.womanAvatarTabsList; }
    }
    /// <summary>
    /// Null until TraverseDefaultDressData has run once. The list is chosen by the current
    /// defaultDressData.sex, not by the original data's sex.
    /// </summary>
    private List<AvatarTabData> orgAvatarTabsList
    {
        get
        {
            if(orgDefaultDressData == null)
            {
                return null;
            }
            return defaultDressData.sex == 1 ? orgDefaultDressData.manAvatarTabsList : orgDefaultDressData.womanAvatarTabsList;
        }
    }

    /// <summary>
    /// Reads 0 until the first wallet reply has been parsed.
    /// </summary>
    public int playerDiamond
    {
        get { return walletData == null ? 0 : walletData.data.diamond; }
    }
    public int playerSex
    {
        get
        {
            return defaultDressData.sex;
        }
        set
        {
            defaultDressData.sex = value;
        }
    }

    private bool isAvatarOpenFromSendGift
    {
        get
        {
            return this.avatarOpenFrom == ConstDefine.AvatarOpenFrom.SendGift;
        }
    }

    [HideInInspector]
    public WalletDataSC walletData;

    /// <summary>
    /// Tab id that ChangeColor switches on and that RefreshItemList passes to the list.
    /// </summary>
    [HideInInspector]
    private int curAvatarTabs = 0;
    private int curAvatarPartId = 0;

    [HideInInspector]
    public const float cameraMoveTime = 0.25f;

    /// <summary>
    /// One-shot flag: when set, the next LoadClothLink call clears it and attaches no link prefabs.
    /// </summary>
    private bool skipLoadLink = false;

    /// <summary>
    /// Turns on the curDressDic dumps in PrintDressDic.
    /// </summary>
    private bool printDressDic;
    /// <summary>
    /// curIndex is the highlighted row in dataList; curUseIndex is the row whose sn matches the
    /// character currently in use.
    /// </summary>
    private int curIndex;
    private int curUseIndex;
    private ConfAvatarBG curSceneConf;
    public int saveIndex;
    private bool isListDataDirty;

    /// <summary>
    /// Fires the trigger on the face first and then on the body, so both meshes play the same
    /// state; pass includeFace false to move only the body.
    /// </summary>
    private void SetAnimTrigger(string anim, bool includeFace = true)
    {
        if (includeFace)
        {
            UI.role3D.SetTrigger(anim, EAvatarPartType.FACE);
        }
        UI.role3D.SetTrigger(anim, EAvatarPartType.CHARACTER);
    }

    private void SetAnimStand()
    {
        SetAnimTrigger("stand");
    }

    /// <summary>
    /// Returns an empty string for a missing id, so the result can go straight into UI text.
    /// </summary>
    public static string GetConfLocalize(int id)
    {
        var conf = ConfLocalize.Get(id);
        return conf == null ? string.Empty : conf.str;
    }

    /// <summary>
    /// A missing id logs an error instead of opening an empty tip.
    /// </summary>
    private void OpenTips(int id)
    {
        var confLocalize = ConfLocalize.Get(id);
        if (confLocalize != null)
        {
            DlgTips._ins.Open(null, null, confLocalize.str);
            return;
        }
        Debugger.LogError(string.Format("ConfLocalize.Get({0}) == null", id));
    }

    //资源加载器
    private ResLoader sLoader;
    /// <summary>
    /// Each loader is kept so the next request of the same kind can Clear it before replacing it:
    /// sLoader for the scene, tLoader for part textures, mLoader for makeup textures.
    /// </summary>
    private ResLoader tLoader;
    private ResLoader mLoader;
    /// <summary>
    /// linkLoaders holds every attachment load started by the latest LoadClothLink; linkLoader is
    /// the last one added.
    /// </summary>
    private ResLoader linkLoader;
    private List<ResLoader> linkLoaders = new List<ResLoader>();

    /// <summary>
    /// Loader and instance of the one-shot effect that plays with a part's action; only one exists
    /// at a time.
    /// </summary>
    private ResLoader actEffectLoader;
    private GameObject actEffectObj;

    /// <summary>
    /// False when the default list is null. GetPriceInfo uses it to skip the missing-price log for
    /// parts that are defaults.
    /// </summary>
    public bool CheckIsDefault(int id)
    {
        return defaultAvatarList == null ? false : defaultAvatarList.Any(o => o.avatarPartSn == id);
    }

    /// <summary>
    /// Closes first, then tells other screens which way the dialog was left. Opening from Mine also
    /// puts the original server outfit back, through SetShopCloth(false); any other source except
    /// Splash gets UI_AVATAR_ONCLOSE with its open source as an int.
    /// </summary>
    private void QuitAvatar()
    {
        Close();
        switch (avatarOpenFrom)
        {
            case ConstDefine.AvatarOpenFrom.Mine:
                SetShopCloth(false); //恢复成原装扮
                LE_Event_Mgr.Get().DispatchEvent("ON_AVATAR_CLOSE");
                break;
            case ConstDefine.AvatarOpenFrom.Splash:
                LE_Event_Mgr.Get().DispatchEvent("ON_AVATAR_CLOSE");
                break;
            default:
                LE_Event_Mgr.Get().DispatchEvent("UI_AVATAR_ONCLOSE", (int)avatarOpenFrom);
                break;
        }
    }

    /// <summary>
    /// Repeating timer that drives the face blink; blinkNextTime is the realtimeSinceStartup value
    /// when the next blink is due.
    /// </summary>
    private GmTimer mTimer;
    private float blinkNextTime = 0;

    /// <summary>
    /// A null or empty reply counts as a network failure: the localized tip is shown and true is
    /// returned, so callers stop before parsing.
    /// </summary>
    public static bool CheckNetError(string msg)
    {
        var e = string.IsNullOrEmpty(msg);
        if (e)
        {
            var conf = ConfLocalize.Get(10020066);
            var str = conf == null ? string.Empty : conf.str;
            DlgTips._ins.Open(null, null, str);
        }
        return e;
    }

    /// <summary>
    /// Checks reachability before a request is sent, and shows the same tip through the static
    /// overload by passing null.
    /// </summary>
    public bool CheckNetError()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            CheckNetError(null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks the id up as a part, then as makeup, then as a suit. A part reports only its first
    /// cloth_type, so a part spanning several tabs maps to its first tab; -1 means the id was found
    /// in none of the three tables.
    /// </summary>
    private int GetTabIdFromPartID(int id)
    {
        var conf = ConfAvatarParts.Get(id);
        if (conf != null)
        {
            return conf.cloth_type[0];
        }
        if(ConfMakeup.Get(id) != null)
        {
            return this.makeUpTabsID;
        }
        if (ConfSuit.Get(id) != null)
        {
            return suitTabsID;
        }
        return -1;
    }
    /// <summary>
    /// Only the first id decides the gender; an empty or null list, or an unknown first id, gives
    /// -1.
    /// </summary>
    private int GetSexFromPartID(List<int> list)
    {
        if (list == null || list.Count < 1)
        {
            return -1;
        }
        var id = list[0];
        var conf = ConfAvatarParts.Get(id);
        if (conf != null)
        {
            return conf.cloth_gender;
        }
        var conf2 = ConfMakeup.Get(id);
        if (conf2 != null)
        {
            return conf2.cloth_gender;
        }
        var conf3 = ConfSuit.Get(id);
        if (conf3 != null)
        {
            return conf3.cloth_gender;
        }
        return -1;
    }

    /// <summary>
    /// Handler for the GetWalletUrl event. Each currency has two labels, both set from the same
    /// value; a missing reply or field leaves both empty. The money bar layout is then rebuilt.
    /// </summary>
    private void GetWalletUrl(object o)
    {
        var str = (string)o;
        walletData = DressDataBase<WalletDataSC>.FromJson(str);
        Debugger.Log("钱包数据sc\r\n" + str);
        UI.UIText_diamond.text = UI.UIText_diamond_1.text = walletData?.data?.diamondStr ?? "";
        UI.UIText_money.text = UI.UIText_money_1.text = walletData?.data?.goldsStr ?? "";
        UI.UIText_xiuTicket.text = UI.UIText_xiuTicket_1.text = walletData?.data?.xiuTicketStr ?? "";
        ResetMoneyBar();
    }

    /// <summary>
    /// Processes the outfit reply at once, with isCheck false, rather than through the deferred
    /// timer used by GetPlayerDataCom.
    /// </summary>
    private void GetPlayerDataDef(object o)
    {
        GetPlayerData(o,false);
    }

    /// <summary>
    /// Pending deferred call to GetPlayerData; a newer reply removes it before scheduling its own.
    /// </summary>
    private GmTimer loadTimer;

    /// <summary>
    /// Runs GetPlayerData through TimerManager instead of inside the event dispatch; removing any
    /// earlier pending loadTimer first means an unprocessed older reply is replaced by the newer
    /// one.
    /// </summary>
    private void GetPlayerDataCom(object o)
    {
        if (loadTimer != null)
        {
            TimerManager.Instance.RemoveTimer(loadTimer);
        }
        loadTimer = TimerManager.Instance.CreateTimer(TimerType.NEW, false, 0, () =>
        {
            GetPlayerData(o, true);
        });
    }

    /// <summary>
    /// Requests the price configuration and re-sends the reply as the GetConfigInfo event; a null
    /// API url is replaced by an empty string.
    /// </summary>
    private void InitPrice()
    {
        string url = LE_COMMON_API.getConfigInfo ?? "";
        Debugger.Log("getConfigInfo cs\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, (str) =>
        {
            LE_Event_Mgr.Get().DispatchEvent("GetConfigInfo", str);
        });
    }

    private void GetConfigInfoCom(object o)
    {
        GetConfigInfo(o, true);
    }

    private Action OnGetConfigInfo;

    /// <summary>
    /// An unparsable reply returns early and keeps the old price tables; a nonzero code shows the
    /// server message. Otherwise both static tables are replaced by new empty ones before filling,
    /// so entries from an earlier fetch are dropped. If data is null, the tables stay empty and
    /// OnGetConfigInfo is not called.
    /// </summary>
    private void GetConfigInfo(object o, bool isCheck)
    {
        var str = (string)o;
        Debugger.Log("getConfigInfo sc\r\n" + str);
        var sc = DressDataBase<ConfigInfoSC>.FromJson(str);
        if (sc == null)
        {
            return;
        }
        if (sc.code != 0)
        {
            DlgTips._ins.Open(null, null, sc.message);
            return;
        }
        var info = sc.data;
        priceDic = new Dictionary<int, PriceInfo>();
        avatarTabDic = new Dictionary<int, List<int>>();
        if (info == null)
        {
            return;
        }
        AddDic(info.makeupPriceList);
        AddDic(info.suitPriceList);
        AddDic(info.avatarBgPriceList);

        if (info.avatarPartPriceInfoList != null)
        {
            foreach (var one in info.avatarPartPriceInfoList)
            {
                AddDic(one.priceInfoList);
            }
        }

        // Per-tab id lists: 2006 matches makeUpTabsID and 1000 matches suitTabsID. A part price
        // group is stored under its clothType and is written after these three, so a clothType
        // equal to one of those keys overwrites it.
        avatarTabDic[2006] = info.GetPriceList(info.makeupPriceList);
        avatarTabDic[1000] = info.GetPriceList(info.suitPriceList);
        avatarTabDic[3001] = info.GetPriceList(info.avatarBgPriceList);

        if (info.avatarPartPriceInfoList != null)
        {
            foreach (var one in info.avatarPartPriceInfoList)
            {
                avatarTabDic[one.clothType] = info.GetPriceList(one.priceInfoList);
            }
        }
        // Set only by InitataList when the list was built before any prices existed; it rebuilds
        // the list now that prices are known.
        if(OnGetConfigInfo != null)
        {
            OnGetConfigInfo();
        }
    }

    /// <summary>
    /// When an sn appears more than once, the last entry wins, and later lists overwrite earlier
    /// ones as well.
    /// </summary>
    private void AddDic(List<PriceInfo> list)
    {
        if (list == null || list.Count < 1)
        {
            return;
        }
        foreach (var one in list)
        {
            priceDic[one.sn] = one;
        }
    }

    /// <summary>
    /// Static, so prices are shared by all instances and persist between openings; both are null
    /// until the first successful config reply.
    /// </summary>
    private static Dictionary<int, PriceInfo> priceDic;
    private static Dictionary<int, List<int>> avatarTabDic;
    #region api

    /// <summary>
    /// Before prices are loaded, the method returns false but still gives a non-null placeholder
    /// PriceInfo, so callers can read it. Once prices are loaded, a missing id yields a null
    /// priceInfo, and the error is logged only for non-default parts.
    /// </summary>
    public bool GetPriceInfo(int id, out PriceInfo priceInfo)
    {
        if(priceDic == null)
        {
            priceInfo = new PriceInfo(id, 1, -1, 1);
            Debug.LogError("GetPriceInfo priceDic == null");
            return false;
        }
        bool b = priceDic.TryGetValue(id, out priceInfo);
        if (!b && !CheckIsDefault(id))
        {
            Debugger.LogError(string.Format("GetPriceInfo null {0}", id));
        }
        return b;
    }
    #endregion

    /// <summary>
    /// Handles the outfit reply: on failure it offers a retry and a close button; on success it
    /// builds the list, selects the row in use, loads the model and scene, and starts the blink
    /// timer.
    /// </summary>
    private void GetPlayerData(object o, bool isCheck)
    {
        var str = (string)o;
        Debugger.Log("玩家装扮sc\r\n" + str);
        defaultJsonStr = str;
        var sc = DressDataBase<PlayerDataSC>.FromJson(defaultJsonStr);
        // Assigned before the reply is checked, so a failed reply leaves defaultDressData null
        // until a retry succeeds.
        defaultDressData = sc?.data;
        UI.SetPlayerDataLoadingObj(false);
        if (string.IsNullOrEmpty(str) || sc == null || sc.code != 0)
        {
            // The retry re-requests the outfit and shows the loading overlay again. It is passed
            // both as the box's third argument and as the second button's action.
            Action reset = () =>
            {
                LoadPlayerMode();
                UI.SetPlayerDataLoadingObj(true);
            };
            DlgMessageBox._ins.OpenBox(string.Empty, DlgAvatarSelect.GetConfLocalize(10020059), reset
                , new ButtonInfo[] { new ButtonInfo(DlgAvatarSelect.GetConfLocalize(10020061), true, () =>
                {
                    // Closes as if the close button was pressed; the arguments are not 9800, so no
                    // list-click rules apply.
                    OnCloseButtonClick_select(6, 6);
                } )
                , new ButtonInfo(DlgAvatarSelect.GetConfLocalize(10020060), true, reset)});
            return;
        }
        // Cleared so that OnModelLoaded does not rebuild the outfit from curDressDic after this
        // model loads.
        loadDefaultMode = false;
        bool isLoadData = false;
        Debugger.Log(string.Format("是否需要加载默认装扮 = {0}", isLoadData));
        // The list must exist before InitCurIndex, because the index it finds points into
        // dataList.
        InitataList();

        InitCurIndex(sc.data);

        if (isLoadData)
        {
            loadDefaultMode = true;
            LoadDefaultCloth();
        }
        else
        {
            // Uses an event id other than 9800, so the repeated-row check and the switch tracking
            // event are skipped and the model always loads.
            OnSelectItemClick(6, curIndex);
        }
        InitScene();
        PrintDressDic();
        // Printed before and after the list refresh; both dumps appear only when printDressDic is
        // set.
        RefreshItemList();
        PrintDressDic();

        ResetBlinkNextTime();
        // The timer repeats but only acts once realtimeSinceStartup passes blinkNextTime, and it
        // triggers stand on the face alone, so blinks do not interrupt body animations. After each
        // blink the next time is drawn at random again.
        mTimer = TimerManager.Instance.CreateTimer(TimerType.NEW, true, 1, () =>
        {
            if(Time.realtimeSinceStartup >= blinkNextTime)
            {
                UI.role3D.SetTrigger("stand", EAvatarPartType.FACE);
                ResetBlinkNextTime();
            }
        });
        //埋点
        DaDianMap.DaDian(new AvatarEntranceEvent<int, string>(entrance_type, defaultDressData.characterPartId.ToString()));
    }

    /// <summary>
    /// Code sent with the entrance tracking event: sources Register, Mine and HomeMyDressSet each
    /// have their own value, and every other source sends 1.
    /// </summary>
    private int entrance_type
    {
        get
        {
            switch (avatarOpenFrom)
            {
                case ConstDefine.AvatarOpenFrom.Register:
                    return 52;
                case ConstDefine.AvatarOpenFrom.Mine:
                    return 53;
                case ConstDefine.AvatarOpenFrom.HomeMyDressSet:
                    return 54;
            }
            return 1;
        }
    }

    /// <summary>
    /// Payload is { reply, suitPartId } from UseCharacter; carrying the id means the reply is
    /// applied to the character that was requested, even if the highlighted row has changed since.
    /// </summary>
    private void AvatarEnableCharacter(object o)
    {
        object[] objs = (object[])o;
        string str = (string)objs[0];
        int suitPartId = (int)objs[1];
        Debugger.Log("AvatarEnableCharacter sc\r\n" + str);
        if (CheckNetError(str))
        {
            return;
        }
        var sc = DressDataBase<EnableCharacterSC>.FromJson(str);
        if (sc.code == 0)
        {
            OpenTips(10020014);
            defaultDressData.characterPartId = suitPartId;
            // Passes false so only curUseIndex moves and the highlighted row stays where it is;
            // RefreshItemList(false) redraws without restoring the saved scroll position.
            InitCurIndex(defaultDressData, false);
            RefreshItemList(false);
            var conf = ConfAvatarCharacter.Get(suitPartId);
            if(conf != null)
            {
                RefreshBtnState(conf);
            }
        }
        else
        {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }
    /// <summary>
    /// Fixed tab ids; they match the avatarTabDic keys used for suits and makeup in GetConfigInfo.
    /// </summary>
    private int suitTabsID
    {
        get { return 1000; }
    }
    private int makeUpTabsID
    {
        get { return 2006; }
    }

    /// <summary>
    /// Open pushes mz_Name for every source except Mine; for Mine the push happens here when the UI
    /// is shown, so OnCloseButtonClick_select finds the name on top in both cases.
    /// </summary>
    public void SetAllUI(bool isOpen)
    {
        UpdateBottomShow(isOpen);
        if (isOpen)
        {
            if(avatarOpenFrom == ConstDefine.AvatarOpenFrom.Mine)
            {
                UINameStack.Push(mz_Name);
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// Body part names to show (preBodyParts) and prefabs to delete (preDelParts) once loading
    /// finishes; OnAllPartLoadOK and onLoaded apply them and then set both to null.
    /// </summary>
    private List<string> preBodyParts;
    private List<string> preDelParts;

    /// <summary>
    /// Appends without removing duplicates; the list is created on first use.
    /// </summary>
    private void AddDelParts(params string[] list)
    {
        if (preDelParts == null)
        {
            preDelParts = new List<string>();
        }
        preDelParts.AddRange(list);
    }

    /// <summary>
    /// Does nothing before any part has been queued to show.
    /// </summary>
    private void DelShowPartWhenLoad(List<string> lst)
    {
        if (preBodyParts == null)
        {
            return;
        }
        foreach (var one in lst)
        {
            preBodyParts.Remove(one);
        }
    }

    /// <summary>
    /// Remove followed by Add keeps each name only once and moves it to the end of the list.
    /// </summary>
    private void AddShowPartWhenLoad(List<string> lst)
    {
        if (preBodyParts == null)
        {
            preBodyParts = new List<string>();
        }
        foreach (var one in lst)
        {
            preBodyParts.Remove(one);
            preBodyParts.Add(one);
        }
    }
    
    /// <summary>
    /// Puts the listed parts or makeup onto the current model. type is stored in each
    /// AvatarTabData; SetShopCloth passes 0 for shop previews and 1 otherwise. dressID goes to
    /// role3D.SetCharacter. Parts replaced here have their hidden body pieces queued to show again,
    /// and their prefab queued for deletion unless a new part takes over its tab.
    /// </summary>
    private void LoadClothWithIDList(List<int> list, int type, int dressID)
    {
        var parts = new List<string>();
        var avatarTabDatas = new List<AvatarTabData>();
        //需要额外更新的
        HashSet<int> extraParts = new HashSet<int>();
        HashSet<string> disHash = new HashSet<string>();

        // Writes the part into its tab entry and the load lists. The tab entry gets the first
        // configured colour or 0, while the AvatarTabData sent to role3D gets -1 when the part has
        // no colours.
        void AddData(int cloth_type, ConfAvatarParts cd)
        {
            if (cd != null)
            {
                curDressDic[cloth_type].avatarTabsSn = cloth_type;
                curDressDic[cloth_type].avatarPartSn = cd.sn;
                //颜色
                curDressDic[cloth_type].colorID = cd.change_color != null && cd.change_color.Length != 0 ? cd.change_color[0] : 0;

                parts.Add(cd.prefab_name);

                disHash.AddRange(cd.dis_part);
                avatarTabDatas.Add(new AvatarTabData(cloth_type, cd.sn, cd.change_color.Length != 0 ? cd.change_color[0] : -1, type));
            }
        }

        foreach (var id in list)
        {
            var cd = ConfAvatarParts.Get(id);
            if (cd != null)
            {
                foreach (var clothType in cd.cloth_type)
                {
                    if (curDressDic.ContainsKey(clothType))
                    {
                        // The change type comes from the part's first tab, even while looping over
                        // its other tabs. Blend and Texture parts are applied in place and skip
                        // the prefab path.
                        var type2 = (AvatarChangeType)ConfAvatarTabs.Get(cd.cloth_type[0]).change_type;
                        switch (type2)
                        {
                            case AvatarChangeType.Blend:
                                ChangeBlender(id);
                                continue;
                            case AvatarChangeType.Texture:
                                ChangeTexture(id);
                                continue;
                        }
                        int partID = curDressDic[clothType].avatarPartSn;
                        // Another part was in this tab; it is remembered so its body-hiding and
                        // prefab can be undone after the loop.
                        if (id != partID)
                        {
                            extraParts.Add(partID);
                            var cldPart = ConfAvatarParts.Get(partID);
                            //把一块大的拆分成多块小的时
                            if (cldPart != null && cldPart.cloth_type.Length > 1)
                            {
                                foreach (var ct in cldPart.cloth_type)
                                {
                                    if (ct != clothType)
                                    {
                                        var avatarTabData = defaultAvatarList.Find((AvatarTabData o) =>
                                        {
                                            return o.avatarTabsSn == ct;
                                        });
                                        if (avatarTabData != null)
                                        {
                                            AddData(ct, ConfAvatarParts.Get(avatarTabData.avatarPartSn));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The same part is already worn here, so the rest of this part's tabs
                            // are skipped and nothing is reloaded.
                            break;
                        }
                    }
                    else
                    {
                        // First time this tab is seen: the entry is created with colour 0 and then
                        // filled by AddData.
                        curDressDic[clothType] = new AvatarTabData(clothType, cd.sn, 0, type);
                    }
                    AddData(clothType, cd);
                }
            }
            else
            {
                var cm = ConfMakeup.Get(id);
                if (cm != null)
                {
                    ChangeMakeup(cm);
                }
                else
                {
                    Debugger.LogError(string.Format("ConfAvatarParts ConfMakeup .Get({0}) == null", id));
                }
            }
        }
        HashSet<string> showBodyHash = new HashSet<string>();
        HashSet<string> hideBodyHash = new HashSet<string>();
        // For each replaced part, body pieces it hid are shown again unless a new part also hides
        // them. Its prefab is deleted only when no listed part's first tab is one of its tabs,
        // because otherwise the new prefab takes its place.
        foreach (var one in extraParts)
        {
            var conf = ConfAvatarParts.Get(one);
            if (conf != null)
            {
                if (conf.dis_part != null && conf.dis_part.Length != 0)
                {
                    foreach (var oneBody in conf.dis_part)
                    {
                        if (!disHash.Contains(oneBody))
                        {
                            showBodyHash.Add(oneBody);
                        }
                    }
                }
                bool isFind = true;
                //额外的部件
                foreach (var oneCloth in list)
                {
                    var clothconf = ConfAvatarParts.Get(oneCloth);
                    if (clothconf != null)
                    {
                        if (conf.cloth_type.Contains(clothconf.cloth_type[0]))
                        {
                            isFind = false;
                            break;
                        }
                    }
                }
                if (isFind)
                {
                    hideBodyHash.Add(conf.prefab_name);
                }
            }
        }
        AddDelParts(hideBodyHash.ToArray());
        AddShowPartWhenLoad(showBodyHash.ToList());
        UI.role3D.SetCharacter(parts, avatarTabDatas, dressID);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame in Unity, so childCount does not shrink during
    /// this loop and each old scene object is removed.
    /// </summary>
    public void ChangeScene(ConfAvatarBG conf)
    {
        //清空现有场景
        for (int i = 0; i < UI.stageRoot.childCount; i++)
        {
            UnityEngine.Object.Destroy(UI.stageRoot.GetChild(i).gameObject);
        }
        if (sLoader != null)
        {
            sLoader.Clear();
            sLoader = null;
        }
        // The callback closes the loading indicator found by the config's position in
        // sceneConfList (-1 when it is not in the list), places the prefab using the three-element
        // position and angle arrays, and dispatches UI_OnSceneChanged even when loading failed.
        sLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, conf.prefab_name, conf.prefab_name, (obj) =>
        {
            var index = sceneConfList.IndexOf(conf);
            CloseLoadingMode(index);
            if (obj == null)
            {
                Debugger.LogError("加载 " + conf.prefab_name + " == null");
            }
            else
            {
                GameObject childGo = obj as GameObject;
                childGo.transform.parent = UI.stageRoot;
                childGo.transform.localPosition = new Vector3(conf.position[0], conf.position[1], conf.position[2]);
                childGo.transform.localScale = Vector3.one * conf.scale;
                childGo.transform.localEulerAngles = new Vector3(conf.angle[0], conf.angle[1], conf.angle[2]);
            }
            LE_Event_Mgr.Get().DispatchEvent("UI_OnSceneChanged");
        });
    }

    /// <summary>
    /// Tab id to default part id for the current sex; GetDefaultPartID and ContainDefaultPartID
    /// read it.
    /// </summary>
    public Dictionary<int, int> defaultDic
    {
        get
        {
            return defaultDressData.sex == 1 ? manDefaultDic : womanDefaultDic;
        }
    }
    private Dictionary<int, int> manDefaultDic = new Dictionary<int, int>();
    private Dictionary<int, int> womanDefaultDic = new Dictionary<int, int>();
    /// <summary>
    /// Default part ids of both sexes together, used by CheckIsDefaultPart whatever the current sex
    /// is.
    /// </summary>
    private HashSet<int> defaultPartSnSet = new HashSet<int>();

    /// <summary>
    /// Rebuilds both per-sex maps and the combined set from scratch on every call.
    /// </summary>
    private void InitDefaultDress(DressData data)
    {
        manDefaultDic.Clear();
        womanDefaultDic.Clear();

        SetDefaultDress(data.manDefaultAvatarList, ref manDefaultDic);
        SetDefaultDress(data.womanDefaultAvatarList, ref womanDefaultDic);
        defaultPartSnSet.Clear();
        defaultPartSnSet.AddRange(data.manDefaultAvatarList.Select((o) => { return o.avatarPartSn; }));
        defaultPartSnSet.AddRange(data.womanDefaultAvatarList.Select((o) => { return o.avatarPartSn; }));
    }

    public bool CheckIsDefaultPart(int id)
    {
        return defaultPartSnSet.Contains(id);
    }

    /// <summary>
    /// If the server lists one tab twice with different parts, the conflict is logged and the last
    /// part wins.
    /// </summary>
    private void SetDefaultDress(List<AvatarTabData> avatarList, ref Dictionary<int, int> dic)
    {
        if (avatarList == null || avatarList.Count < 1)
        {
            return;
        }
        foreach (var one in avatarList)
        {
            if (dic.ContainsKey(one.avatarTabsSn) && dic[one.avatarTabsSn] != one.avatarPartSn)
            {
                Debugger.LogError(string.Format("The default dress generated by the server is wrong,\r\n" + "the same tab {0} ", one.avatarTabsSn)
                    + string.Format("gives two different values {0}、{1}", dic[one.avatarTabsSn], one.avatarPartSn));
            }
            dic[one.avatarTabsSn] = one.avatarPartSn;
        }
    }

    /// <summary>
    /// Returns -1 and logs when the tab has no default; ChangeTexture then looks up part -1.
    /// </summary>
    public int GetDefaultPartID(int tabID)
    {
        int partID;
        if (defaultDic.TryGetValue(tabID, out partID))
        {
            return partID;
        }
        Debugger.LogError(string.Format("{0} 没有默认装扮", tabID));
        return -1;
    }

    private bool ContainDefaultPartID(int tabID)
    {
        return defaultDic.ContainsKey(tabID);
    }

    /// <summary>
    /// The wallet is reloaded only when the state goes from unreachable (0) to reachable (1): 0
    /// then 1 reloads, while 1 then 1 or 1 then 0 do not.
    /// </summary>
    private bool curReachable;
    public void CheckNetState(object o)
    {
        bool state = (int)o == 1;
        if (!curReachable && state)
        {
            UpdateWallet();
        }
        curReachable = state;
    }
    /// <summary>
    /// Repeating timer that posts the reachability state as CheckNetState.
    /// </summary>
    private GmTimer mNetCheckTm;
    // 递归查找骨骼
    Transform RecursiveFindObject(Transform parent, string targetName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == targetName)
            {
                return child; // 找到，返回
            }
            Transform foundObject = RecursiveFindObject(child, targetName); // 递归查找
            if (foundObject != null)
            {
                return foundObject; // 子孙对象中找到，递归返回
            }
        }
        return null; // 未找到
    }

    #region 规则
    /// <summary>
    /// Order matters: server tabs first, then preview parts on top of them, then an empty entry
    /// (part 0) for every configured tab still missing, so later code can index curDressDic[tab]
    /// for any configured tab without a missing key.
    /// </summary>
    private void InitCurDressDic()
    {
        curDressDic.Clear();
        TraverseDefaultDressData((one) =>
        {
            curDressDic[one.avatarTabsSn] = one;
        });
        AvatarRedPointManager.Init(avatarPlayerID, playerSex);
        //预览
        SetPreviewParam();
        //不显示的置为0
        ConfAvatarTabs.ForEach((a) =>
        {
            if (!curDressDic.ContainsKey(a.sn))
            {
                curDressDic[a.sn] = new AvatarTabData(a.sn, 0, 0, 1);
            }
        });
    }

    /// <summary>
    /// Only in ChatPreview mode with a non-empty list. Suits are expanded into their parts, and
    /// each part goes into its own tab; ids whose tab is -1 are skipped.
    /// </summary>
    private void SetPreviewParam()
    {
        if (avatarOpenFrom != ConstDefine.AvatarOpenFrom.ChatPreview)
        {
            return;
        }
        if (previewList == null || previewList.Count < 1)
        {
            return;
        }
        foreach (var one in previewList)
        {
            int tabID = GetTabIdFromPartID(one);
            if (tabID == suitTabsID)
            {
                ConfSuit suit = ConfSuit.Get(one);
                if (suit != null && suit.avatarparts_list != null && suit.avatarparts_list.Length != 0)
                {
                    foreach (var child in suit.avatarparts_list)
                    {
                        int tabID_ = GetTabIdFromPartID(child);
                        if (!curDressDic.ContainsKey(tabID_))
                        {
                            curDressDic[tabID_] = new AvatarTabData(tabID_, child, 0, 1);
                        }
                        else
                        {
                            curDressDic[tabID_].avatarPartSn = child;
                        }
                    }
                }
            }
            else if (curDressDic.ContainsKey(tabID))
            {
                curDressDic[tabID].avatarPartSn = one;
            }
            else if (tabID != -1)
            {
                curDressDic[tabID] = new AvatarTabData(tabID, one, 0, 1);
            }
        }
    }

    /// <summary>
    /// Rebuilds the default maps and orgDefaultDressData from defaultJsonStr on every call.
    /// defaultDressData is replaced only when null, so session changes such as characterPartId or a
    /// bought item survive. func is then called for each tab entry of the current sex.
    /// </summary>
    private void TraverseDefaultDressData(Action<AvatarTabData> func)
    {
        var sc = DressDataBase<PlayerDataSC>.FromJson(defaultJsonStr);
        orgDefaultDressData = DressDataBase<PlayerDataSC>.FromJson(defaultJsonStr).data;
        InitDefaultDress(sc.data);
        if(defaultDressData == null)
        {
            defaultDressData = sc.data;
        }
        if (avatarTabsList != null)
        {
            foreach (var one in avatarTabsList)
            {
                
                if (func != null)
                {
                    func(one);
                }
            }
        }
    }

    private void InitScene()
    {
        var sc = ConfAvatarBG.Get(defaultDressData.scene);
        if (sc != null)
        {
            ChangeScene(sc);
        }
        else
        {
            Debugger.LogError(string.Format("ConfAvatarBG.Get({0}) == null", defaultDressData.scene));
        }
    }

    /// <summary>
    /// If prices are not loaded yet, the list is rebuilt once they arrive, through OnGetConfigInfo;
    /// otherwise the callback is cleared.
    /// </summary>
    private void InitataList()
    {
        OnGetConfigInfo = priceDic == null ? (Action)RefreshDataListAfterPrice : null;
        dataList.Clear();
        ConfAvatarCharacter.ForEach((a) =>
        {
            PriceInfo info;
            // Entry sn 0 is kept whatever its price. Without prices GetPriceInfo returns false, so
            // before the config reply the list holds only sn 0 rows.
            if (a.sn == 0 || GetPriceInfo(a.sn, out info))
            {
                dataList.Add(a);
            }
            else
            {
                Debug.LogError(string.Format("没有角色{0}的价格，从列表删除", a.sn));
            }
        });
        // Sorted from high to low: weights 5 and 9 put 9 first. List.Sort is not stable, so rows
        // with equal weights have no fixed order.
        dataList.Sort((ConfAvatarCharacter a, ConfAvatarCharacter b) => { return b.sortWeight - a.sortWeight; });
    }

    /// <summary>
    /// Rebuilds the character list when prices arrive after it was built without them, keeping the
    /// current selection.
    /// </summary>
    private void RefreshDataListAfterPrice()
    {
        // Rows move when the list is rebuilt, so the selected row is found again by sn. For
        // example sn 0 at index 0 may now be at index 3, and curIndex becomes 3; if the sn is
        // gone, FindIndex gives -1 and Math.Max turns it into 0.
        int sn = dataList[curIndex].sn;
        InitataList();
        curIndex = Math.Max(0, dataList.FindIndex((c) => { return c.sn == sn; }));
        // Passes false so only curUseIndex is recomputed against the new order.
        InitCurIndex(defaultDressData, false);
        RefreshItemList();
    }

    #endregion
    #region 角色相关
    //使用角色
    public void UseCharacter()
    {
        // Uses the highlighted row; the id travels with the reply event so AvatarEnableCharacter
        // applies it even if the selection changes before the reply.
        int suitPartId = dataList[curIndex].sn;
        string url = string.Format("{0}?suitPartId={1}", LE_COMMON_API.enableSuit, suitPartId);
        Debugger.Log("使用\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, (str) =>
        {
            LE_Event_Mgr.Get().DispatchEvent("AvatarEnableCharacter", new object[] { str, suitPartId });
        }, null, true);
        // The tracking event is sent when the request goes out, before the server answers.
        DaDianMap.DaDian(new ActionEvent<string, string>("use", suitPartId.ToString()));
    }


    /// <summary>
    /// Leaves for DlgAvatar and gives it a callback that reopens this dialog with the same source.
    /// Open with a bare enum does not reset playerID or previewList, so they keep their earlier
    /// values.
    /// </summary>
    public void OnBtnCustomerClick_select(int a, object b)
    {
        DaDianMap.DaDian(new ActionEvent<string, int>("dress_up", defaultDressData.characterPartId));
        Close();
        DlgAvatar._ins.Open(() => { _ins.Open(null, null, avatarOpenFrom); }, null, avatarOpenFrom);
    }

    public void OnBtnBuyClick_select(int a, object b)
    {
        Purchase();
    }

    /// <summary>
    /// confirm 1 asks GetGiftConfirm, which can lower it to 0 while the stored skip-confirmation
    /// period is running; other values are sent as they are. The reply is dispatched with the
    /// request and part id so AvatarPurchaseCharacter can react.
    /// </summary>
    public async void Purchase(int confirm = 1)
    {
        PurchaseCS purchaseCS = new PurchaseCS();
        var conf = dataList[curIndex];
        int partID = conf.sn;

        purchaseCS.avatarPartSn.Add(new PurchaseCS.SaveAvatarVo(4001, partID, -1));
        purchaseCS.pay_confirm = confirm == 1 ? this.GetGiftConfirm(1) : confirm;
        purchaseCS.targetId = this.avatarPlayerID;
        purchaseCS.roomId = 0;

        Debugger.Log("PurchaseCS\r\n" + purchaseCS.ToJson());
        var msg = await Selrevio.HttpRequestUtil.POSTAsync(LE_COMMON_API.purchaseUrl, purchaseCS, "application/x-www-form-urlencoded");
        LE_Event_Mgr.Get().DispatchEvent("AvatarPurchaseCharacter", new object[] { msg, purchaseCS, partID });
        var clothConf = ConfAvatarParts.Get(partID);
        // Tracked only for a first attempt (confirm 1), not for the retry from
        // PurchaseWithoutConfirm. Currency and cost read 0 when the character sn has no
        // ConfAvatarParts entry.
        if(confirm == 1)
        {
            DaDianMap.DaDian(new PurchaseEvent<string, string, int, int>("buy", partID.ToString(), clothConf != null ? clothConf.currency_type : 0, clothConf!=null ? clothConf.cost : 0));
        }
    }

    /// <summary>
    /// Retry handed to DlgAvatarBuyConvert; it buys again with confirm 0.
    /// </summary>
    private void PurchaseWithoutConfirm()
    {
        Purchase(0);
    }

    /// <summary>
    /// On success the item is added to purchasedList, so HaveItem turns true and the buttons switch
    /// to use mode. Code -2 shows the message and opens recharge, -1100 opens the conversion dialog
    /// with a retry action, and any failure resets DlgAvatarSale's isClickBuy.
    /// </summary>
    private void AvatarPurchaseCharacter(object o)
    {
        object[] objs = (object[])o;
        string str = (string)objs[0];
        PurchaseCS param = (PurchaseCS)objs[1];
        int partID = (int)objs[2];
        Debugger.Log("PurchaseSC\r\n" + str);
        if (CheckNetError(str))
        {
            return;
        }
        var sc = DressDataBase<PurchaseSC>.FromJson(str);
        if (sc == null)
        {
            Debugger.LogError("PurchaseSC ==null");
            return;
        }
        if (sc.code == 0)
        {
            defaultDressData.purchasedList.Add(new Item(partID, -1));
            var charConf = ConfAvatarCharacter.Get(partID);
            if(charConf != null)
            {
                RefreshBtnState(charConf);
            }
        }
        else
        {
            if (sc.code == -2)
            {
                DlgTips._ins.Open(null, null, sc.message);
                Debugger.LogError("跳转金币购买");
                LE_Event_Mgr.Get().DispatchEvent("OpenRechargeInOtherPackage");
            }
            else if(sc.code == -1100)
            {
                DlgAvatarBuyConvert._ins.Open(null, null, new object[] { sc.data.result, new HashSet<int>(), (Action)PurchaseWithoutConfirm });
            }
            else 
            {
                DlgTips._ins.Open(null, null, sc.message);
            }

            DlgAvatarSale._ins.isClickBuy = false;
        }
    }
    
    /// <summary>
    /// The stored GIFTQUESTION value is an expiry in the units of Utils.GetCurrentTime; when the
    /// key is missing it reads "0" and nothing changes. Example: stored 1000 with current time 900
    /// turns 1 into 0; at 1100 it stays 1.
    /// </summary>
    public int GetGiftConfirm(int isConfirm = 1)
    {
        //读取设置
        var curTime = Utils.GetCurrentTime();
        Int64 giftConfirmExp = Convert.ToInt64(PlayerPrefs.GetString("GIFTQUESTION", "0"));
        if (giftConfirmExp > 0 && curTime < giftConfirmExp && isConfirm == 1)
        {
            isConfirm = 0;
        }

        return isConfirm;
    }


    public void OnBtnUseClick_select(int a, object b)
    {
        // Checks reachability before the use request is sent.
        if (CheckNetError())
        {
            return;
        }
        UseCharacter();
    }

    /// <summary>
    /// Sets the face blend shape of the part worn in this tab back to 0 before applying the new
    /// one, so two shapes do not add up; the caller has already checked that the tab exists.
    /// </summary>
    private void ChangeBlender(int id)
    {
        var typeId = ConfAvatarParts.Get(id).cloth_type[0];
        AvatarTabData data;
        this.curDressDic.TryGetValue(typeId, out data);
        ConfFace conf0 = ConfFace.Get(data.avatarPartSn);
        if (conf0 != null)
        {
            UI.role3D.SetBlendShapeWeight(conf0.key, 0, EAvatarPartType.FACE);
        }
        ConfFace conf = ConfFace.Get(id);
        if (conf != null)
        {
            UI.role3D.SetBlendShapeWeight(conf.key, conf.value, EAvatarPartType.FACE);
        }
        else
        {
            Debugger.LogError(string.Format("ConfFace.Get({0}) == null", id));
        }
        curDressDic[typeId].avatarPartSn = id;
    }

    /// <summary>
    /// Choosing the part already worn in a tab switches that tab back to its default. For example,
    /// wearing 501 and choosing 501 loads the tab's default part instead.
    /// </summary>
    private void ChangeTexture(int dressId)
    {
        ConfAvatarParts conf = ConfAvatarParts.Get(dressId);
        AvatarTabData data;
        curDressDic.TryGetValue(conf.cloth_type[0], out data);
        int baseCloth = data.avatarPartSn;
        //当前修改的和选中的为同一个部件 就还原成默认装扮
        dressId = dressId == baseCloth ? GetDefaultPartID(conf.cloth_type[0]) : dressId;

        conf = ConfAvatarParts.Get(dressId);

        if (conf != null)
        {
            if (tLoader != null)
            {
                tLoader.Clear();
                tLoader = null;
            }
            // The previous texture load is cleared first. curDressDic is updated at once, while
            // the texture and the loading-indicator close come later in the callback.
            tLoader = ResourceManager.instance.CreateLoader(AssetType.Texture2D, conf.prefab_name, conf.prefab_name, (obj) =>
            {
                Common.Character.ChangeTextureCD(obj, conf, (EAvatarPartType ept, EMakeUpType emut, Texture2D tex) =>
                {
                    UI.role3D.StartMarkUpEffect(ept, emut, tex);
                });
                CloseLoadingMode(dressId);
            });
            curDressDic[conf.cloth_type[0]].avatarPartSn = dressId;
        }
        else
        {
            Debugger.LogError(string.Format("ConfAvatarParts.Get({0}) == null", dressId));
        }
    }

    private void ChangeMakeup(ConfMakeup confMakeup)
    {
        if (mLoader != null)
        {
            mLoader.Clear();
            mLoader = null;
        }
        // After the texture loads: lip gloss uses the rouge colour with the texture, eye colour
        // uses the colour config named by color_mouth (and records that id in tab 2013, the tab
        // ChangeColor maps to EYESCOLOR), and the eyebrow uses color_eye.
        mLoader = ResourceManager.instance.CreateLoader(AssetType.Texture2D, confMakeup.texture_name, confMakeup.texture_name, (obj) =>
        {
            UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.LIP_GLOSS, DlgColor.HexToColor(confMakeup.color_rouge), (Texture2D)obj);
            var confColor = ConfChangeColor.Get(confMakeup.color_mouth);
            if (confColor != null)
            {
                UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.EYESCOLOR, DlgColor.HexToColor(confColor.color));
                curDressDic[2013].colorID = confMakeup.color_mouth;
            }
            UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.EYEBROW, DlgColor.HexToColor(confMakeup.color_eye));
            CloseLoadingMode(confMakeup.sn);
        });
    }

    /// <summary>
    /// The shared loading overlay is always hidden; the per-item indicator is hidden only when one
    /// is registered under this id.
    /// </summary>
    private void CloseLoadingMode(int id)
    {
        UI.loadingObj.isLoading = false;
        object item;
        if (loadingDic.TryGetValue(id, out item))
        {
            if (item is AvatarUILoading)
            {
                ((AvatarUILoading)item).isLoading = false;
            }
            else if (item is AvatarSceneItem)
            {
                ((AvatarSceneItem)item).loading.isLoading = false;
            }
        }
    }

    private void ClearLoadingDic()
    {
        loadingDic.Clear();
    }

    /// <summary>
    /// Logs at error level; the optional label is written as a first line above the dump.
    /// </summary>
    private void PrintDressDic(string str = null)
    {
        if (printDressDic)
        {
            StringBuilder builder = new StringBuilder("curDressDic :");
            foreach (var one in curDressDic)
            {
                builder.Append(string.Format("\r\n{0} => {1}", one.Key, one.Value.avatarPartSn));
            }
            if (string.IsNullOrEmpty(str))
            {
                Debugger.LogError(builder + "");
                return;
            } 
            Debugger.LogError(string.Format("{0}\r\n{1}", str, builder));
        }
    }
    #endregion

    #region 关闭

    public void CloseAvatarScene()
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("CloseAvatarScene");
        UpdateBottomShow(true);
    }

    /// <summary>
    /// mz_Name is popped only when it is on top, so closing while another screen is pushed above
    /// does not remove that screen's entry; TopUIName keeps its value if the stack becomes empty.
    /// </summary>
    private void OnCloseButtonClick_select(int a, object b)
    {
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if(UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        QuitAvatar();
    }

    #endregion

    /// <summary>
    /// The hardware back button only closes the dialog while it is the top UI.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if(TopUIName == mz_Name)
        {
            OnCloseButtonClick_select(0, null);
        }
    }

    /// <summary>
    /// Three modes: useList set means preview those shop items; useShop false with no list means
    /// restore the server's original outfit; otherwise nothing new is loaded. Tabs currently worn
    /// that the new set does not cover and that have no default have their prefab queued for
    /// deletion.
    /// </summary>
    private void SetShopCloth(bool useShop, List<int> useList = null)
    {
        List<int> list = new List<int>();
        HashSet<int> set = new HashSet<int>();
        // Works on the caller's list in place: suits are removed and their parts appended. For
        // example [S, p3], with S made of p1 and p2, becomes [p3, p1, p2]. Going backwards lets
        // RemoveAt run without skipping items.
        void PrepareData(List<int> orgList)
        {
            list = orgList;
            List<int> addList = new List<int>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var info = ConfSuit.Get(list[i]);
                if (info != null)
                {
                    addList.AddRange(info.avatarparts_list);
                    list.RemoveAt(i);
                }
            }
            list.AddRange(addList);
            foreach (var partID in list)
            {
                var partConf = ConfAvatarParts.Get(partID);
                if (partConf != null)
                {
                    set.AddRange(partConf.cloth_type);
                }
            }
        }
        if (useList != null)
        {
            PrepareData(useList);
        }
        else if (!useShop && orgAvatarTabsList != null)
        {
            foreach (var one in orgAvatarTabsList)
            {
                list.Add(one.avatarPartSn);
                set.Add(one.avatarTabsSn);
            }
        }
        List<string> hideList = new List<string>();
        //判断装扮栏位的其他部件
        foreach (var one in curDressDic)
        {
            if (!set.Contains(one.Key) && !defaultAvatarList.Any((o) => { return o.avatarTabsSn == one.Key; }))
            {
                var conf = ConfAvatarParts.Get(one.Value.avatarPartSn);
                if (conf != null)
                {
                    hideList.Add(conf.prefab_name);
                }
            }
        }
        AddDelParts(hideList.ToArray());
        // Type 0 marks shop previews and 1 restored outfit parts in the tab data.
        LoadClothWithIDList(list, useShop ? 0 : 1, -1);
    }
    private void UpdateBottomShow(bool isShow)
    {
        if (isShow)
        {
            if (isListDataDirty)
            {
                isListDataDirty = false;
            }
        }
    }

    /// <summary>
    /// Only for parts whose first tab allows colour. The colour saved in the server's original
    /// outfit wins; otherwise the part's first configured colour is used. ChangeColor then applies
    /// it by curAvatarTabs.
    /// </summary>
    public void SetDefaultColor(int avatarPartsID)
    {
        ConfAvatarParts avatarPartConf = ConfAvatarParts.Get(avatarPartsID);
        //部件是否支持变色
        if (ConfAvatarTabs.Get(avatarPartConf.cloth_type[0]).color_show != 0)
        {
            AvatarTabData avatarData = orgAvatarTabsList.Find((AvatarTabData o) =>
            {
                return o.avatarPartSn == avatarPartsID;
            });
            int colorID = avatarPartConf.change_color[0];
            if(avatarData != null)
            {
                colorID = avatarData.colorID;
            }
            ChangeColor(colorID);
        }
    }

    /// <summary>
    /// Ignored while the dialog is not open. An unknown colour id logs an error and white is used;
    /// which effect runs depends on curAvatarTabs, and tabs without a case do nothing.
    /// </summary>
    public void ChangeColor(int id)
    {
        if (!m_OnOpen)
        {
            return;
        }
        Color color = Color.white;
        ConfChangeColor confChangeColor = ConfChangeColor.Get(id);
        if (confChangeColor != null)
        {
            color = DlgColor.HexToColor(confChangeColor.color);
        }
        else
        {
            Debugger.LogError(string.Format("颜色错误{0}", id));
        }
        switch (curAvatarTabs)
        {
            case 2001://假睫毛
                UI.role3D.StartMarkUpEffect(EAvatarPartType.EYELASH, EMakeUpType.EYELASH, color, confChangeColor.intensity);
                break;
            case 2007://眼影
                UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.EYESHADOW, color);
                UI.role3D.StartMarkUpEffect(EAvatarPartType.CHARACTER, EMakeUpType.EYELINER, color);
                break;
            case 2008://口红
                UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.LIPSTIC, color);
                break;
            case 2011://胭脂
                UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.BLUSH, color);
                break;
            case 2013://美瞳
                UI.role3D.StartMarkUpEffect(EAvatarPartType.FACE, EMakeUpType.EYESCOLOR, color);
                break;
            case 2006://妆容
            case 2009:
            case 2010:
            case 2012:
                break;
        }
    }
    /// <summary>
    /// Called by role3D when a whole model has loaded. Pending show and delete lists are applied,
    /// link prefabs attached and the loading indicator closed; in loadDefaultMode the player's
    /// outfit is then put on top.
    /// </summary>
    private void OnModelLoaded(int dressId)
    {
        if (onLoaded != null)
        {
            onLoaded();
        }

        LoadClothLink(dressId);
        CloseLoadingMode(dressId);
        if (loadDefaultMode)
        {
            SetAvatar();
        }
    }

    /// <summary>
    /// Set by SetCharacter and used once by OnAllPartLoadOK to start that character's timeline;
    /// curTimeLineID is kept so the running timeline can be stopped before another starts.
    /// </summary>
    ConfAvatarCharacter curConfCharacter;
    int curTimeLineID;

    /// <summary>
    /// Plays the chosen character's timeline once, then applies the queued body pieces to show,
    /// then the queued prefabs to delete, and clears all of them.
    /// </summary>
    private void OnAllPartLoadOK()
    {
        if (curConfCharacter != null)
        {
            if (!string.IsNullOrEmpty(curConfCharacter.act_timeline))
            {
                PlayAnimOrTimeline(curConfCharacter.act_timeline);
            }
            curConfCharacter = null;
        }

        if (preBodyParts != null)
        {
            UI.role3D.ShowParts(preBodyParts);
        }
        preBodyParts = null;

        if (preDelParts != null)
        {
            UI.role3D.DelParts(preDelParts);
        }
        preDelParts = null;
    }

    /// <summary>
    /// Resets the rig to stand and stops the current timeline before starting the new one, so two
    /// timelines never drive the actor together.
    /// </summary>
    private void PlayAnimOrTimeline(string act_timeline)
    {
        if (!string.IsNullOrEmpty(act_timeline))
        {
            SetAnimStand();
            Avatar.TimelineMgr.instance.StopTimeLine(curTimeLineID, false);
            curTimeLineID = Avatar.TimelineMgr.instance.PlayTimeLine(act_timeline, UI.role3D.actorEntity, () =>
            {
            });
        }
    }

    /// <summary>
    /// Realtime before which another part-change action is not started; OnShow sets it to -1 so the
    /// first part can always animate.
    /// </summary>
    private float changeActT = -1.0f;
    /// <summary>
    /// Called by role3D when one changed part has loaded. A part with act_id plays one of them at
    /// random, subject to the cooldown; a part without act_id plays its timeline instead.
    /// </summary>
    private void OnPartLoadedFunc(int dressId)
    {
        LoadClothLink(dressId);
        CloseLoadingMode(dressId);
        var acnConf = ConfAvatarParts.Get(dressId);
        if (acnConf == null)
        {
            return;
        }
        SetDefaultColor(dressId);
        if (acnConf.act_id.Length != 0)
        {
            var index = UnityEngine.Random.Range(0, acnConf.act_id.Length);
            var conf = ConfAvatarAni.Get(acnConf.act_id[index]);
            if (conf != null)
            {
                // Cooldown: with act_time 3 fired at time 10, further actions are ignored until
                // 13; a skipped action also skips its effect.
                if (Time.realtimeSinceStartup >= changeActT)
                {
                    changeActT = Time.realtimeSinceStartup + conf.act_time;
                    SetAnimTrigger(conf.change_act);
                    CreateActEffect(acnConf.act_effect);
                }
            }
            else
            {
                Debugger.LogError(string.Format("ConfAvatarAni.Get({0}) == null", acnConf.act_id[index]));
            }
        }
        else if (!string.IsNullOrEmpty(acnConf.act_timeline))
        {
            SetAnimStand();
            Avatar.TimelineMgr.instance.StopTimeLine(curTimeLineID, false);
            curTimeLineID = Avatar.TimelineMgr.instance.PlayTimeLine(acnConf.act_timeline, UI.role3D.actorEntity, () =>
            {
            });
        }
    }

    /// <summary>
    /// The old effect is destroyed before res is checked, so an empty res just removes the current
    /// effect. A loaded effect sits at the model's origin with no rotation and unit scale.
    /// </summary>
    private void CreateActEffect(string res)
    {
        ClearActEffectObj();
        if (string.IsNullOrEmpty(res))
        {
            return;
        }
        if (actEffectLoader != null)
        {
            actEffectLoader.Clear();
        }
        actEffectLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, res, res, (obj) =>
        {
            if (obj == null)
            {
                Debugger.LogError("CreateActEffect ResourceManager.instance.CreateLoader " + res + " error");
                return;
            }
            actEffectObj = obj as GameObject;
            actEffectObj.transform.parent = this.UI.role3D.transform;
            actEffectObj.transform.localEulerAngles = Vector3.zero;
            actEffectObj.transform.localPosition = Vector3.zero;
            actEffectObj.transform.localScale = Vector3.one;
        });
    }

    private void ClearActEffectObj()
    {
        // The Unity bool check is false for a destroyed object, so calling this again after a
        // Destroy does nothing.
        if (actEffectObj)
        {
            GameObject.Destroy(actEffectObj);
        }
    }

    /// <summary>
    /// Row refresh from the list; payload is { row index, row transform, flag }. The row gets its
    /// price (null or a placeholder when missing) and the selected, in-use and current character
    /// ids.
    /// </summary>
    public void OnSelectItemUpdate(int a, object b)
    {
        object[] o = b as object[];
        int idx = (int)o[0];
        AvatarSelectItem item = ((Transform)o[1]).GetComponent<AvatarSelectItem>();
        int isset = (int)o[2];
        ConfAvatarCharacter data = dataList[idx];
        PriceInfo info;
        GetPriceInfo(data.sn, out info);
        item.SetData(idx, curIndex, curUseIndex, null, true, info, defaultDressData.characterPartId);
    }

    /// <summary>
    /// sn 0 builds the player's own outfit through SetAvatar; any other sn loads the preset body
    /// and parts from AvatarManager and remembers the config for OnAllPartLoadOK.
    /// </summary>
    private void SetCharacter(ConfAvatarCharacter data)
    {
        if (data.sn == 0)
        {
            SetAvatar();
            return;
        }
        curConfCharacter = data;
        string avatarBody;
        List<AvatarTabData> bodyTypeDatas;
        List<string> bodyModels;
        AvatarManager.SetAvatarCharacterData(data, out avatarBody, out bodyTypeDatas, out bodyModels);
        UI.role3D.SetModelRes(avatarBody, bodyTypeDatas, bodyModels, true);
    }

    /// <summary>
    /// a is the event id. Only 9800 (list clicks registered in OnInit) ignores a click on the row
    /// already selected and sends the switch tracking event; internal calls use another id to force
    /// a reload.
    /// </summary>
    private void OnSelectItemClick(int a, object b)
    {
        ClearLoadingDic();
        Avatar.TimelineMgr.instance.StopTimeLine(curTimeLineID, false);
        int i = Convert.ToInt32(b);
        if (a == 9800)
        {
            if (curIndex == i)
            {
                return;
            }
        }
        curIndex = i;
        var conf = this.dataList[curIndex];
        SetCharacter(conf);
        RefreshBtnState(conf);

        Transform grid = UI.wrapContent.transform;
        for (int i2 = 0; i2 < grid.childCount; i2++)
        {
            // Each visible row updates its own highlight, since rows are reused by the list and
            // hold no shared state.
            grid.GetChild(i2).GetComponent<AvatarSelectItem>().UpdateIsOn(curIndex);
        }
        UI.u_Role3D.ResetRotate();
        if (a == 9800)
        {
            string str = "switch";
            int id2 = conf.sn;
            DaDianMap.DaDian(new ActionEvent<string, string>(str, id2.ToString()));
        }
    }

    /// <summary>
    /// Row sn 0 shows customize mode, owned characters show use mode, and the rest show buy mode
    /// with their price; each mode is told whether this row is the character in use. With no price
    /// at all a 999999 price is shown and an error logged.
    /// </summary>
    private void RefreshBtnState(ConfAvatarCharacter data)
    {
        if (data.sn == 0)
        {
            UI.SetCustomerMode(defaultDressData.characterPartId == data.sn);
            return;
        }
        if (HaveItem(data.sn))
        {
            UI.SetUseMode(defaultDressData.characterPartId == data.sn);
            return;
        }
        PriceInfo info;
        GetPriceInfo(data.sn, out info);
        if (info != null)
        {
            UI.SetBuyMode(info.currency_type, info.cost.ToString());
            return;
        }
        UI.SetBuyMode(1, "999999");
        Debug.LogError(string.Format("GetPriceInfo {0}", data.sn));
    }

    /// <summary>
    /// Owned means bought or received.
    /// </summary>
    private bool HaveItem(int sn)
    {
        return defaultDressData.purchasedList.Any((a) => { return a.avatarPartSn == sn; }) || defaultDressData.receiveList.Any((a) => { return a.avatarPartSn == sn; });
    }

    private void UpdateItem()
    {
        foreach (var i in itemDic)
        {
            i.Value.SetInfo(sceneConfList[i.Key], i.Key);
        }
    }

    #region 主面板数据处理

    /// <summary>
    /// Finds the row of the character in use. With refreshCurIndex false, only curUseIndex changes.
    /// If no row matches, curUseIndex keeps its old value and, when refreshing, the selection falls
    /// back to the sn 0 row; for example characterPartId 77 missing from [sn 5, sn 0] selects index
    /// 1.
    /// </summary>
    private void InitCurIndex(DressData dressData, bool refreshCurIndex = true)
    {
        if (refreshCurIndex)
        {
            curIndex = 0;
        }
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].sn == dressData.characterPartId)
                {
                    if (refreshCurIndex)
                    {
                        curIndex = i;
                    }
                    curUseIndex = i;
                    return;
                }
            }
        }
        
        if (refreshCurIndex)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].sn == 0)
                {
                    curIndex = i;
                    return;
                }
            }
            Debug.LogError("InitCurIndex ERROR");
        }
    }

    private void RefreshItemList(bool setPos = true)
    {
        // Saved before SetDataNum rebuilds the rows, and restored after when setPos is true, so
        // the list does not jump back to the start.
        var currentScrollV = UI.listScrollView.horizontalNormalizedPosition;
        UI.wrapContent.SetDataNum(dataList.Count, curAvatarTabs, true);
        if (setPos)
        {
            UI.listScrollView.horizontalNormalizedPosition = currentScrollV;
        }
    }
    #endregion

    #region 一般回调

    private void OnAvatarBuySuccess(object b)
    {
        UpdateWallet();
    }


    /// <summary>
    /// Payload is the shop's id list; SetShopCloth may change it in place.
    /// </summary>
    private void ShopListItemClick(object b)
    {
        List<int> list = (List<int>)b;
        SetShopCloth(true, list);
    }

    #endregion

    private void ResetBlinkNextTime()
    {
        // Random.Range with floats includes both ends, so the gap lies between blinkMinInterval
        // and blinkMaxInterval inclusive.
        blinkNextTime = Time.realtimeSinceStartup + UnityEngine.Random.Range(UI.blinkMinInterval, UI.blinkMaxInterval);
    }
    #region 系统回调



    /// <summary>
    /// param is either a bare AvatarOpenFrom, or an object array whose first item is the source and
    /// whose second is the target player id (SendGift) or the preview part list (ChatPreview).
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgAvatarSelect", closeF, trs, string.Empty);
        if (param is ConstDefine.AvatarOpenFrom)
        {
            avatarOpenFrom = (ConstDefine.AvatarOpenFrom)param;
        }
        else
        {
            var arr = (object[])param;
            avatarOpenFrom = (ConstDefine.AvatarOpenFrom)arr[0];
            switch (avatarOpenFrom)
            {
                case ConstDefine.AvatarOpenFrom.SendGift:

                    playerID = (int)arr[1];
                    break;
                case ConstDefine.AvatarOpenFrom.ChatPreview:
                    previewList = (List<int>)arr[1];
                    previewSex = GetSexFromPartID(previewList);
                    break;
            }
        }

        if (avatarOpenFrom != ConstDefine.AvatarOpenFrom.Mine)
        {
            UINameStack.Push(mz_Name);
            TopUIName = UINameStack.Peek();
        }
    }
    /// <summary>
    /// Besides the base clear, this empties curDressDic and DlgQipaoTips' shown-time table.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        curAvatarPartId = 0;
        curDressDic.Clear();
        DlgQipaoTips._ins.showTimeDic.Clear();
    }

    /// <summary>
    /// b is ignored so the method can be registered directly as a handler; the reply comes back as
    /// the GetWalletUrl event.
    /// </summary>
    public void UpdateWallet(object b = null)
    {
        string url = LE_COMMON_API.getWalletUrl;
        Debugger.Log("拉取钱包数据\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, (str) =>
        {
            LE_Event_Mgr.Get().DispatchEvent("GetWalletUrl", str);
        });
    }

    /// <summary>
    /// Waits until the end of the frame so the new label texts have their sizes before the money
    /// bar layout is marked for rebuild.
    /// </summary>
    private void ResetMoneyBar()
    {
        UIManager.instance.StartCoroutine(enumerator());

        IEnumerator enumerator()
        {
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.MarkLayoutForRebuild(UI.diamondRoot);
        }
    }

    /// <summary>
    /// Rebuilds curDressDic and returns the face prefab followed by one prefab per distinct part in
    /// tabs whose change_type is 1. The set means a part spanning two tabs is added once, and part
    /// 0 has no config so it is skipped.
    /// </summary>
    private List<string> GetLoadPartsList()
    {
        InitCurDressDic();
        var list = new List<string>();
        //人脸
        list.Add(CommonUtils.GetAvatarFace(playerSex));
        //部件
        HashSet<int> set = new HashSet<int>();
        foreach (var one in curDressDic)
        {
            if (!set.Contains(one.Value.avatarPartSn))
            {
                set.Add(one.Value.avatarPartSn);
                var conf = ConfAvatarParts.Get(one.Value.avatarPartSn);
                if(conf != null)
                {
                    if (ConfAvatarTabs.Get(conf.cloth_type[0]).change_type == 1)
                    {
                        if (!string.IsNullOrEmpty(conf.prefab_name))
                        {
                            list.Add(conf.prefab_name);
                        }
                        else
                        {
                            Debugger.LogError(string.Format("ConfAvatarParts {0} prefab_name==null", one.Value.avatarPartSn));
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Waits one frame, then applies the prefabs with the full tab list to the model already
    /// loaded.
    /// </summary>
    IEnumerator Func(List<string> list)
    {
        yield return new WaitForEndOfFrame();
        UI.role3D.SetCharacter(list, this.avatarTabsList, -1);
    }

    /// <summary>
    /// In loadDefaultMode the flag is cleared first, so the following OnModelLoaded does not call
    /// back here, and the parts go onto the existing model. Otherwise body and parts load together.
    /// </summary>
    private void SetAvatar()
    {
        var list = GetLoadPartsList();
        if (loadDefaultMode)
        {
            loadDefaultMode = false;
            UIManager.instance.StartCoroutine(Func(list));
        }
        else
        {
            // data maps tab id to the part role3D actually used; tabs it leaves out are set to 0
            // in curDressDic.
            UI.role3D.SetModelRes(avatarBodyRes, avatarTabsList, list, true, (data) =>
            {
                var checkList = new List<int>();
                foreach (var one in this.curDressDic)
                {
                    if (data.ContainsKey(one.Key))
                    {
                        this.curDressDic[one.Key].avatarPartSn = data[one.Key];
                    }
                    else
                    {
                        checkList.Add(one.Key);
                    }
                }
                foreach (var one in checkList)
                {
                    this.curDressDic[one].avatarPartSn = 0;
                }
            });
        }
    }

    private bool loadDefaultMode;
    private Action onLoaded;

    /// <summary>
    /// Loads the per-sex default for each tab whose change_type is 1. The body pieces those parts
    /// hide are hidden on the model and removed from the pending show list.
    /// </summary>
    public void LoadDefaultCloth()
    {
        InitCurDressDic();
        int playerSex = defaultDressData.sex;
        List<string> list = new List<string>();
        //人脸
        list.Add(CommonUtils.GetAvatarFace(playerSex));
        List<AvatarTabData> avatarTabDatas = new List<AvatarTabData>();

        ConfAvatarTabs.ForEach((tab) =>
        {
            if (ContainDefaultPartID(tab.sn) && tab.change_type == 1)
            {
                var partConf = ConfAvatarParts.Get(GetDefaultPartID(tab.sn));
                list.Add(partConf.prefab_name);
                
                UI.role3D.AddHideList(partConf.dis_part.ToList());
                DelShowPartWhenLoad(partConf.dis_part.ToList());
                avatarTabDatas.Add(new AvatarTabData(tab.sn, partConf.sn, partConf.change_color.Length != 0 ? partConf.change_color[0] : -1, 1));
            }
        });
        UI.role3D.SetModelRes(avatarBodyRes, avatarTabDatas, list, true);
    }

    /// <summary>
    /// Attaches the link prefabs (ConfAvatarLink) of a part, or of each part of a suit, to bones of
    /// the CHARACTER element. CharacterElement objects are indexed by name without "(Clone)" so a
    /// part's prefab_name finds its object.
    /// </summary>
    private void LoadClothLink(int id)
    {
        if(characterElement == null)
        {
            return;
        }
        if (skipLoadLink)
        {
            skipLoadLink = false;
            return;
        }
        CharacterElement[] characterElements = UnityEngine.Object.FindObjectsOfType<CharacterElement>();
        if (characterElements == null || characterElements.Length < 1)
        {
            return;
        }
        Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
        foreach (var one in characterElements)
        {
            var name = one.name.Replace("(Clone)", string.Empty);
            dic[name] = one.gameObject;
        }
        List<int> clothPartList = new List<int>();
        var conf = ConfSuit.Get(id);
        if(conf != null)
        {
            clothPartList.AddRange(conf.avatarparts_list);
        }
        else
        {
            clothPartList.Add(id);
        }
        Transform targetT = null;
        // Earlier link loads are cleared only once a new link has a bone to attach to, so a part
        // without links leaves the existing ones alone.
        bool linkCleared = false;
        foreach (var one in clothPartList)
        {
            var partConf = ConfAvatarParts.Get(one);
            if (partConf != null && partConf.avatar_link_id != null && partConf.avatar_link_id.Length != 0)
            {
                for (int i = 0; i < partConf.avatar_link_id.Length; i++)
                {
                    var linkConf = ConfAvatarLink.Get(partConf.avatar_link_id[i]);
                    if (linkConf != null)
                    {
                        if (string.IsNullOrEmpty(linkConf.root_name) || string.IsNullOrEmpty(linkConf.prefab_name) || linkConf.angle.Length != 3)
                        {
                            Debugger.LogError(string.Format("ConfAvatarLink {0} error", linkConf.sn));
                        }
                        else 
                        {
                            if (characterElement.ChildTrans.TryGetValue(linkConf.root_name, out targetT) && targetT != null)
                            {
                                if (!linkCleared)
                                {
                                    linkCleared = true;
                                    foreach (var loader in linkLoaders)
                                    {
                                        loader.Clear();
                                    }
                                    linkLoaders.Clear();
                                    linkLoader = null;
                                }
                                // Copied because targetT is reused by later iterations, while the
                                // load callback runs later and needs this bone.
                                var linkTarget = targetT;
                                linkLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, linkConf.prefab_name, linkConf.prefab_name, (obj) =>
                                {
                                    if (obj == null)
                                    {
                                        Debugger.LogError("ConfAvatarLink " + linkConf.prefab_name + " error");
                                        return;
                                    }
                                    var linkObj = obj as GameObject;

                                    linkObj.transform.parent = linkTarget;
                                    linkObj.transform.localEulerAngles = new Vector3(linkConf.angle[0], linkConf.angle[1], linkConf.angle[2]);
                                    linkObj.transform.localPosition = Vector3.zero;
                                    linkObj.transform.localScale = Vector3.one;
                                    // The link object is handed to a DestroyAction added on the
                                    // part's own object, when that object was found by prefab
                                    // name.
                                    if (dic.ContainsKey(partConf.prefab_name) && dic[partConf.prefab_name] != null)
                                    {
                                        dic[partConf.prefab_name].AddComponent<DestroyAction>().obj = linkObj;
                                    }
                                });
                                linkLoaders.Add(linkLoader);
                                // Only the first usable link of each part is attached.
                                break;
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Fetches the outfit of avatarPlayerID; the reply returns as the GetPlayerData event and goes
    /// through GetPlayerDataCom.
    /// </summary>
    public void LoadPlayerMode()
    {
        string url = string.Format("{0}?toUserId={1}", LE_COMMON_API.getPlayerDataUrl, avatarPlayerID);
        Debugger.Log("拉取玩家装扮\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, (str) =>
        {
            LE_Event_Mgr.Get().DispatchEvent("GetPlayerData", str);
        }, null, true);
    }

    /// <summary>
    /// Posts 1 when any network is reachable and 0 otherwise, for CheckNetState.
    /// </summary>
    private void OnNetCheck()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            LE_Event_Mgr.Get().DispatchEvent("CheckNetState", 0);
        }
        else
        {
            LE_Event_Mgr.Get().DispatchEvent("CheckNetState", 1);
        }
    }
    /// <summary>
    /// Binds the button ids used by the handlers (9800 is the list click that OnSelectItemClick
    /// checks) and the role3D load callbacks.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        defaultDressData = null;
        UI = Go.GetComponent<AvatarSelectUI>();

        base.SetEvent((int)ENUM_BtnEventType.OnClick, -1, OnCloseButtonClick_select);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 9800, OnSelectItemClick);
        base.SetEvent((int)ENUM_ItemEventType.OnReposition, 9200, OnSelectItemUpdate);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 898, OnBtnCustomerClick_select);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 899, OnBtnBuyClick_select);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 9900, OnBtnUseClick_select);

        base.SetEvent((int)ENUM_BtnEventType.OnClick, 1601, AvatarMoneyBar.OnAddDiamondClick);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 1602, AvatarMoneyBar.OnAddXiuCoinClick);
        base.SetEvent((int)ENUM_BtnEventType.OnClick, 1603, AvatarMoneyBar.OnAddCoinClick);

        UI.role3D.onModelLoaded = OnModelLoaded;
        UI.role3D.onAllPartLoadOK = OnAllPartLoadOK;
        UI.role3D.onPartLoadedFunc = OnPartLoadedFunc;//切换模型部件加载完毕

        //修复IpadOS设备适配问题
        float scale = UIManager.instance.GetComponent<RectTransform>().lossyScale.x;
        UI.objRoot.localScale = Vector3.one / scale;
        UI.stageRoot.localScale = Vector3.one / scale;
    }
    private ConstDefine.AvatarOpenFrom avatarOpenFrom;

    /// <summary>
    /// Registers all reply handlers, then sends the outfit and wallet requests. curReachable starts
    /// from the current state, so the first timer tick reloads the wallet only after a real
    /// reconnect.
    /// </summary>
    public override void OnShow()
    {
        InitPrice();
        UI.SetPlayerDataLoadingObj(true);
        curReachable = Application.internetReachability != NetworkReachability.NotReachable;
        UIManager.instance.SetBg(false);

        LE_Event_Mgr.Get().DispatchEvent("UI_SHOWAVATAR_SPLASH", 0);
        base.OnShow();

        FrameListener.inst.SetRegularFrame(true);

        LE_Event_Mgr.Get().AddEvent("GetWalletUrl", GetWalletUrl);
        LE_Event_Mgr.Get().AddEvent("GetPlayerData", GetPlayerDataCom);
        LE_Event_Mgr.Get().AddEvent("GetConfigInfo", GetConfigInfoCom);
        LE_Event_Mgr.Get().AddEvent("AvatarEnableCharacter", AvatarEnableCharacter);
        LE_Event_Mgr.Get().AddEvent("AvatarPurchaseCharacter", AvatarPurchaseCharacter);
        LE_Event_Mgr.Get().AddEvent("GetPlayerDataDef", GetPlayerDataDef);
        LE_Event_Mgr.Get().AddEvent("UI_QUIT_AVATAR", OnQuitAvatar);
        LE_Event_Mgr.Get().AddEvent("CheckNetState", CheckNetState);
        UI.role3D.ClearHideList();
        changeActT = -1;

        // Same apply-and-clear of pending body pieces as in OnAllPartLoadOK; OnModelLoaded runs it
        // when a whole model finishes.
        onLoaded = ()=>
        {
            if (preBodyParts != null)
            {
                UI.role3D.ShowParts(preBodyParts);
            }
            preBodyParts = null;

            if (preDelParts != null)
            {
                UI.role3D.DelParts(preDelParts);
            }
            preDelParts = null;
        };
        //MoneyBar
        LE_Event_Mgr.Get().AddEvent("UI_ShopBuyCoinSuccess", UpdateWallet);
        LE_Event_Mgr.Get().AddEvent("UI_GETMONEY", UpdateWallet);
        LE_Event_Mgr.Get().AddEvent("UI_AVATAR_BUY_SUCCESS", OnAvatarBuySuccess);

        // Only Mine goes through SetAllUI here, and with false, which does not push mz_Name.
        if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.Mine)
        {
            SetAllUI(false);//我的角色下才会这样操作
        }
        LE_Event_Mgr.Get().AddEvent("ShopListItemClick", ShopListItemClick);

        LoadPlayerMode();
        UpdateWallet();
        mNetCheckTm = TimerManager.Instance.CreateTimer(TimerType.NEW, true, 1, OnNetCheck);
    }

    /// <summary>
    /// Unregisters the handlers added in OnShow and clears the scene, texture and makeup loaders.
    /// OnGetConfigInfo is dropped so a late price reply does not rebuild the list of a hidden
    /// dialog; timers, timelines and the effect loader are also released.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        FrameListener.inst.SetRegularFrame(false);

        LE_Event_Mgr.Get().DelEvent("GetWalletUrl", GetWalletUrl);
        LE_Event_Mgr.Get().DelEvent("GetPlayerData", GetPlayerDataCom);
        LE_Event_Mgr.Get().DelEvent("GetConfigInfo", GetConfigInfoCom);
        LE_Event_Mgr.Get().DelEvent("AvatarEnableCharacter", AvatarEnableCharacter);
        LE_Event_Mgr.Get().DelEvent("AvatarPurchaseCharacter", AvatarPurchaseCharacter);
        LE_Event_Mgr.Get().DelEvent("GetPlayerDataDef", GetPlayerDataDef);
        LE_Event_Mgr.Get().DelEvent("CheckNetState", CheckNetState);

        LE_Event_Mgr.Get().DelEvent("UI_ShopBuyCoinSuccess", UpdateWallet);
        LE_Event_Mgr.Get().DelEvent("UI_GETMONEY", UpdateWallet);
        LE_Event_Mgr.Get().DelEvent("UI_AVATAR_BUY_SUCCESS", OnAvatarBuySuccess);
        LE_Event_Mgr.Get().DelEvent("ShopListItemClick", ShopListItemClick);
        LE_Event_Mgr.Get().DelEvent("UI_QUIT_AVATAR", OnQuitAvatar);
        
        if (this.sLoader != null)
        {
            this.sLoader.Clear();
            this.sLoader = null;
        }
        if (this.tLoader != null)
        {
            this.tLoader.Clear();
            this.tLoader = null;
        }
        if (this.mLoader != null)
        {
            this.mLoader.Clear();
            this.mLoader = null;
        }
        OnGetConfigInfo = null;

        TimerManager.Instance.RemoveTimer(mTimer);
        TimerManager.Instance.RemoveTimer(mNetCheckTm);

        Avatar.TimelineMgr.instance.Destroy();
        if (actEffectLoader != null)
        {
            actEffectLoader.Clear();
        }
    }

    /// <summary>
    /// After the base teardown, asks listeners to free memory through OnMemClear.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Event_Mgr.Get().DispatchEvent("OnMemClear");
    }


    /// <summary>
    /// A null payload is ignored; any other value closes the dialog as if the user quit.
    /// </summary>
    private void OnQuitAvatar(object b)
    {
        if (b == null)
        {
            return;
        }
        QuitAvatar();
    }
    #endregion
}
