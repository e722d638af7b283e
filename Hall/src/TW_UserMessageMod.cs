/*
 * Fetches announcement and system-message pages over HTTP and assembles a character from prefab
 * parts; it also declares the JSON shapes for room, team and chorus data. Each fetch reads a
 * shared envelope, where error 0 with a non-null data means success, then parses data a second
 * time into the typed response and stores it in a field, raises a UI event or both. ModelUnit
 * loads one prefab, BodyPart keeps the shown unit while a replacement loads, and PlayerBody holds
 * the wanted prefab name for each part. Callers record names with SetBody and then call LoadBody,
 * and each finished part is attached to the owner's skeleton.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

using LitJson;
using SelveVia;
using IxsaRa;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine.UI;
using HttpRequestUtil = Selrevio.HttpRequestUtil;
using Hall;

/// <summary>
/// Network results land in four public fields only when a request succeeds, so each field stays
/// null until then and keeps its last good value after a failed request.
/// </summary>
public class TW_UserMessageMod : IxsaRa.ModuleBase<TW_UserMessageMod>
{
    
    /// <summary>
    /// These values go into the type query parameter of the article list URL;
    /// GetLatestAnnouncementAsync always sends AnnoucementTypeAll.
    /// </summary>
    public const int AnnoucementTypeAll = 0;//全部
    
    public const int AnnoucementTypeAnnouce = 4;//公告
    
    public const int AnnoucementTypePlay = 5;//玩法
    
    
    
    /// <summary>
    /// Set only by GetLatestAnnouncementAsync and GetSysMessageResponseByPageAsync, both of which
    /// also log the result.
    /// </summary>
    public AnnoucementResponse LatestAnnouncement;
    public SysMessageResponse LatestSysMessage;
    
    /// <summary>
    /// Set only by GetSysMessageResponseByPageAsyncTwo and, when no callback is given, by
    /// GetAnnouncementByPage.
    /// </summary>
    public SysMessageResponse CurSysMessageResponse;
    public AnnoucementResponse CurAnnouncementResponse;

  
    
    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_UserMessageMod Init");
    }
    
    /// <summary>
    /// Only logs and calls the base; the cached response fields are not reset, so they outlive a
    /// Clear.
    /// </summary>
    public override void  Clear()
    {
        base.Clear();
        Debugger.Log("TW_UserMessageMod Clear");
    }
    
    
   /// <summary>
   /// Asks for page 1 with one item (limit 1, order 1, all types), so LatestAnnouncement holds at
   /// most the newest single article; nothing is returned to the caller and no event is raised.
   /// </summary>
   public void GetLatestAnnouncementAsync()
    {
        string url = String.Format($"{LE_API_Hall.yapiDomain}/article/list?format=json&type={AnnoucementTypeAll}&page={1}&order={1}&limit={1}");
        HttpRequestUtil.AsyncGet(url,  (json) =>
        {
            Debugger.Log("GetLatestAnnouncement:" + json);
            // data is typed loosely in the envelope, so it is turned back into JSON text with
            // ToString and parsed again as the concrete response type.
            RootMessageResponse rootMsg = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMsg.error == 0 && rootMsg.data != null)
            {
                AnnoucementResponse response = JsonConvert.DeserializeObject<AnnoucementResponse>(rootMsg.data.ToString());
                LatestAnnouncement = response;
                Debugger.Log("LatestAnnouncement:" + LatestAnnouncement?.ToString());
            }
        });

    }
    
    
    
    
    
    /// <summary>
    /// Page size is fixed at 20. With a callback, the result goes only to that callback: it is
    /// neither cached nor broadcast. Without one, it is stored in CurAnnouncementResponse and then
    /// announced through the event manager.
    /// </summary>
    public void GetAnnouncementByPage(int type,int page,int order,Action<AnnoucementResponse> callback = null)
    {

        string url = String.Format($"{LE_API_Hall.yapiDomain}/article/list?format=json&type={type}&page={page}&order={order}&limit={20}");
        HttpRequestUtil.AsyncGet(url,  (json) =>
        {
            RootMessageResponse rootMsg = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMsg.error == 0 && rootMsg.data != null)
            {
                AnnoucementResponse response = JsonConvert.DeserializeObject<AnnoucementResponse>(rootMsg.data.ToString());
              
                if (callback != null)
                {
                    callback(response);
                    return;
                }
                
                CurAnnouncementResponse = response;
                
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshAnnouncement ",response);
            }
        });

    }

    

   /// <summary>
   /// Logs the raw JSON, raises UI_RefreshSysMessage and then stores the page in LatestSysMessage;
   /// on a non-zero error or null data nothing happens.
   /// </summary>
   public void GetSysMessageResponseByPageAsync(int type,int page,int pageSize)
    {

        string url = String.Format($"{LE_API_Hall.yapiDomain}/systemMessage/getList?format=json&type={type}&page={page}&pageSize={pageSize}");
        HttpRequestUtil.AsyncGet(url,  (json) =>
        {
            Debugger.Log("GetSysMessageResponseByPageAsync:" + json);
            RootMessageResponse rootMsg = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMsg.error == 0 && rootMsg.data != null)
            {
                SysMessageResponse response = JsonConvert.DeserializeObject<SysMessageResponse>(rootMsg.data.ToString());
              
                // The event is raised before the field is assigned, so a listener that reads
                // LatestSysMessage instead of the event argument still sees the previous page.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshSysMessage",response);
                
                LatestSysMessage = response;
                Debugger.Log("LatestSysMessage:" + LatestSysMessage?.ToString());

                
            }
        });

    }
   
   
   
   /// <summary>
   /// Same request and event as GetSysMessageResponseByPageAsync, but without logging, and the
   /// result goes into CurSysMessageResponse instead of LatestSysMessage.
   /// </summary>
   public void GetSysMessageResponseByPageAsyncTwo(int type,int page,int pageSize)
   {

       string url = String.Format($"{LE_API_Hall.yapiDomain}/systemMessage/getList?format=json&type={type}&page={page}&pageSize={pageSize}");
       HttpRequestUtil.AsyncGet(url,  (json) =>
       {
           RootMessageResponse rootMsg = JsonConvert.DeserializeObject<RootMessageResponse>(json);
           if (rootMsg.error == 0 && rootMsg.data != null)
           {
               SysMessageResponse response =
                   JsonConvert.DeserializeObject<SysMessageResponse>(rootMsg.data.ToString());

               LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshSysMessage", response);

                CurSysMessageResponse = response;
               
           }
       });

   }
   
   
   
   
   

}




/// <summary>
/// Wraps one prefab load; an empty mz_Name means no load is active, and m_Go stays null until the
/// loader calls OnLoad.
/// </summary>
public class ModelUnit 
{
    public  string mz_Name = ""; 

    public  string mz_PartName;
    public GameObject  m_Go;
    
    ResLoader m_Loader;

    System.Action<ModelUnit> m_F;
    /// <summary>
    /// A call with the name already loaded or loading returns at once and keeps the earlier
    /// callback, so the new f is never called. For example, Load("hat","A",f1) followed by
    /// Load("hat","A",f2) runs f1 alone.
    /// </summary>
    public void Load(string part,string Name,System.Action<ModelUnit> f)
    {
        if (mz_Name == Name)
        {
            return;
        }
        // The previous loader is cleared before it is replaced, so a unit never holds two loaders.
        if (m_Loader != null)
        {
            m_Loader.Clear();
        }
        
        mz_PartName = part;
        mz_Name = Name;
        m_F = f;

        // The asset name is passed twice to CreateLoader, and OnLoad is registered as the handler
        // that receives the loaded object.
        m_Loader = ResourceManager.instance.CreateLoader(AssetType.Prefab,mz_Name, mz_Name, OnLoad);
    }
    /// <summary>
    /// m_Go is null if the loaded object is not a GameObject. The callback is cleared after its
    /// first use, so a second completion does not notify again.
    /// </summary>
    public void OnLoad(UnityEngine.Object o)
    {
        m_Go = o as GameObject;

        if (m_F != null)
        {
            m_F(this);
            m_F = null;
        }
    }
  
    /// <summary>
    /// Resetting mz_Name to empty lets a later Load with the same name start a fresh load instead
    /// of returning early.
    /// </summary>
    public  void UnLoad()
    {
        mz_Name = "";
        if (m_Loader != null)
        {
            m_Loader.Clear();
        }
        m_Loader = null;
        m_F = null;
        m_Go = null;
    }
    
}



/// <summary>
/// Double-buffers a part: m_Cur is the unit on show, and m_Change is the unit still loading. The
/// old unit is unloaded only when the new one arrives, so the part never goes empty during a swap.
/// </summary>
public class BodyPart
{
    public ModelUnit m_Cur;

    ModelUnit m_Change;
    System.Action<BodyPart> m_F;
    public void Load(string part,string name,System.Action<BodyPart> f)
    {
        // Both part and name are required; an empty name (for example, one that PlayerBody
        // recorded as "") logs an error, and the part is left as it was.
        if (string.IsNullOrEmpty(part) || string.IsNullOrEmpty(name))
        {
            Debugger.LogError("!!!!!!load part name is zero!");
            return;
        }
        
        // Only a pending load is checked. If the name matches the current m_Cur and nothing is
        // pending, a new unit is created and the same prefab loads again.
        if (m_Change != null && m_Change.mz_Name == name)
        {
            return;
        }

        // An older pending load is unloaded so that only the newest request can be promoted.
        if (m_Change != null)
        {
            m_Change.UnLoad();
        }

        
        m_Change = new ModelUnit();
        m_Change.Load(part,name,OnLoad);
        m_F = f;
    }
    /// <summary>
    /// Called by the ModelUnit when its prefab is ready. It replaces m_Cur with the pending unit,
    /// runs the stored callback and marks the first load as done.
    /// </summary>
    public void OnLoad(ModelUnit u)
    {
        if (m_Cur != null)
        {
            m_Cur.UnLoad();
        }

        
        m_Cur = m_Change;
        m_Change = null;

        if (m_F != null)
        {
            m_F (this);
        }

        _isFirstLoad = false;
    }

    /// <summary>
    /// True from construction, or from UnLoad, until the first swap completes.
    /// </summary>
    private bool _isFirstLoad = true;

    public bool isFirstLoad
    {
        get
        {
            return _isFirstLoad;
        }
    }
    /// <summary>
    /// Releases both the shown and the pending unit and returns the part to its first-load state.
    /// </summary>
    public void UnLoad()
    {
        if (m_Cur != null)
        {
            m_Cur.UnLoad();
        }
        if (m_Change != null)
        {
            m_Change.UnLoad();
        }

        m_Cur = null;
        m_Change = null;
        _isFirstLoad = true;
    }
}

/// <summary>
/// m_BodyNameDic holds the wanted prefab name per part, m_BodyDic holds the loaded parts, and
/// m_BasePartsLst names the parts that must all be present before the one-shot ready callback runs.
/// </summary>
public class PlayerBody
{
    public Dictionary<string, BodyPart> m_BodyDic = new Dictionary<string, BodyPart>();
    public Dictionary<string, string> m_BodyNameDic = new Dictionary<string, string>();


    public List<string> m_BasePartsLst = new List<string>();

    /// <summary>
    /// Set by SetBody when a part is added or renamed; LoadBody does nothing while it is false.
    /// </summary>
    public  bool isDirty;


    /// <summary>
    /// Runs once, when all base parts first have a current unit, and is then cleared.
    /// </summary>
    System.Action m_BaseFirstOkFunc;

    ISKActorEntity m_Ower;
    public   PlayerBody(ISKActorEntity o,System.Action f)
    {
        isDirty = false;

        m_Ower = o;
        m_BaseFirstOkFunc = f;
    }


    /// <summary>
    /// Returns true for an empty base list. A base part counts only once its BodyPart has a
    /// non-null m_Cur, so a load still in flight returns false.
    /// </summary>
    public bool IsBaseLoadAllOk()
    {
        for (int i = 0; i < m_BasePartsLst.Count; ++i)
        {
            string part = m_BasePartsLst[i];

            if (!m_BodyDic.ContainsKey(part) || m_BodyDic[part].m_Cur == null)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// A new part is first registered with an empty name. A null or empty src never overwrites a
    /// stored name, and an unchanged name leaves isDirty alone. With isBase true, remove-then-add
    /// keeps the list free of duplicates and moves the part to the end: [body, head] followed by
    /// SetBody("body", x) gives [head, body].
    /// </summary>
    public void SetBody(string part, string src, bool isBase = true)
    {
        if (!m_BodyNameDic.ContainsKey(part))
        {
            m_BodyNameDic[part] = "";
            isDirty = true;
        }
        if (!string.IsNullOrEmpty(src) && m_BodyNameDic[part] != src)
        {
            m_BodyNameDic[part] = src;
            isDirty = true;


        }

        if (isBase)
        {
            m_BasePartsLst.Remove(part);
            m_BasePartsLst.Add(part);
        }
    }

    /// <summary>
    /// Every recorded part is passed to BodyPart.Load, not only the changed ones. A part whose
    /// earlier load already finished has no pending unit, so it loads its prefab again. A part
    /// recorded with an empty name logs an error and never gets a unit; if it is a base part, the
    /// ready callback never runs.
    /// </summary>
    public void LoadBody()
    {
        if (!isDirty)
        {
            return;
        }

        isDirty = false;
        foreach (var v in m_BodyNameDic)
        {
            if (!m_BodyDic.ContainsKey(v.Key))
            {
                m_BodyDic[v.Key] = new BodyPart();

            }

            m_BodyDic[v.Key].Load(v.Key, v.Value, OnBodyLoad);
        }
    }


    /// <summary>
    /// Unloads every part, forgets the wanted names, and drops the owner and the ready callback.
    /// The BodyPart objects in m_BodyDic and the entries in m_BasePartsLst are kept.
    /// </summary>
    public void Clear()
    {
       

        foreach (KeyValuePair<string, BodyPart> v in m_BodyDic)
        {
            v.Value.UnLoad();
        }

       
        m_BodyNameDic.Clear();
        isDirty = false;
    


        m_Ower = null;
        m_BaseFirstOkFunc = null;
    }



    /// <summary>
    /// Called for each part as it finishes. Each skinned mesh that has a BoneInfo is rebound to the
    /// owner's skeleton by looking up bind points, and then the prefab is attached under the owner.
    /// </summary>
    public void OnBodyLoad(BodyPart  b)
    {
      
        

        GameObject g = b.m_Cur.m_Go;
        if (g != null)
        {
            SkinnedMeshRenderer[] meshs = g.GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int i = 0; i < meshs.Length; ++i)
            {
                SkinnedMeshRenderer mesh = meshs[i];
                var boneInfo = mesh.gameObject.GetComponentInChildren<BoneInfo>();
                
                if (boneInfo!=null)
                {
                    // Bones are resolved through the owner's GetBindPoint. The weights are written
                    // to sharedMesh, so the change applies to the mesh asset shared by every
                    // renderer that uses it.
                    mesh.rootBone = m_Ower.GetBindPoint(boneInfo.rootBone);
                    mesh.sharedMesh.boneWeights = boneInfo.bonesWeights;
                    
                    List<Transform> list = new List<Transform>();
                    // A bone name with no bind point is logged and skipped, so mesh.bones can end
                    // up shorter than boneInfo.bones.
                    for (int j = 0; j < boneInfo.bones.Length; j++)
                    {
                        var transform = m_Ower.GetBindPoint(boneInfo.bones[j]);
                        if (transform!=null)
                        {
                            list.Add(transform);
                        }
                        else
                        {
                            Debugger.LogError("未找到骨骼点:"+boneInfo.bones[j]);
                        }
                    }
                    mesh.bones = list.ToArray();

                }
             }


            // The part is parented to the owner with an identity local transform, so it takes the
            // owner's position, rotation and scale.
            g.transform.parent = m_Ower.GameObject.transform;
            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.localScale = Vector3.one;

            for (int i = 0; i < meshs.Length; ++i)
            {
                // Renderers follow the owner's current RenderVisible flag, so a part that loads
                // while the owner is hidden stays hidden.
                meshs[i].enabled = m_Ower.RenderVisible;
            }



            // Checked after every part load, but only when the part produced a GameObject; the
            // callback is cleared so it runs only once.
            if (IsBaseLoadAllOk() && m_BaseFirstOkFunc!=null)
            {
                m_BaseFirstOkFunc();
                m_BaseFirstOkFunc = null;

            }
        }
    }

}






/// <summary>
/// 展开按钮
/// </summary>
public class WKCanJoinButtonData
{
    /// <summary>
    /// type, typeid and navid are whole numbers, and button is the label text.
    /// </summary>
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("button")]
    public string button { get; set; }
    [JsonProperty("typeid")]
    public int typeid { get; set; }
    [JsonProperty("navid")]
    public int navid { get; set; }
    
}

/// <summary>
/// 创建口袋房间
/// </summary>
public class CreateWKData
{
    /// <summary>
    /// cid，没有则为-1,在创建房间领奖时展示用
    /// </summary>
    [JsonProperty("cid")]
    public int cid { get; set; }

    /// <summary>
    /// roomTypes is kept as a raw string, while roomType is a number.
    /// </summary>
    [JsonProperty("roomId")]
    public int roomId { get; set; }
    
    [JsonProperty("roomName")]
    public string roomName { get; set; }
    
    [JsonProperty("roomType")]
    public int roomType { get; set; }
    
    [JsonProperty("gameType")]
    public int gameType { get; set; }
    
    [JsonProperty("gameVersion")]
    public int gameVersion { get; set; }
    
    [JsonProperty("roomTypes")]
    public string roomTypes { get; set; }
    
    [JsonProperty("roomBgImg")]
    public int roomBgImg { get; set; }
    
    /// <summary>
    /// 派导师
    /// </summary>
    [JsonProperty("pushTeacher")]
    public bool pushTeacher { get; set; }
    
    /// <summary>
    /// 奖励信息
    /// </summary>
    [JsonProperty("rewardInfo")]
    public string rewardInfo { get; set; }
    
    [JsonProperty("rechargeDiamonds")]
    public int rechargeDiamonds { get; set; }
    
    [JsonProperty("verTypeid")]
    public int verTypeid { get; set; }
}

/// <summary>
/// 队伍可加入返回data
/// </summary>
public class WKCanJoinData
{
    /// <summary>
    /// 1可加入， 0不可加入
    /// </summary>
    [JsonProperty("canJoin")]
    public int canJoin { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("content")]
    public string content { get; set; }
    /// <summary>
    /// button and cid are typed object, so any JSON value (number, string, object or array)
    /// deserializes without error, and callers must check its type.
    /// </summary>
    [JsonProperty("button")]
    public object button { get; set; }
    [JsonProperty("fid")]
    public int fid { get; set; }
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("gameid")]
    public int gameid { get; set; }
    [JsonProperty("verTypeid")]
    public int verTypeid { get; set; }
    [JsonProperty("type_icon")]
    public string type_icon { get; set; }
    [JsonProperty("game_position")]
    public int game_position { get; set; }
    [JsonProperty("cid")]
    public object cid { get; set; }
    [JsonProperty("typeid")]
    public int typeid { get; set; }
    [JsonProperty("channel_name")]
    public string channel_name { get; set; }
    [JsonProperty("h5_url")]
    public string h5_url { get; set; }
    [JsonProperty("gameVersion")]
    public string gameVersion { get; set; }
    /// <summary>
    /// Nested object; only its routeTo number is read.
    /// </summary>
    [JsonProperty("transPara")]
    public TransPara transPara { get; set; }
    [JsonProperty("gameType")]
    public int gameType { get; set; }
    [JsonProperty("gameArea")]
    public string gameArea { get; set; }
    [JsonProperty("joinType")]
    public int joinType { get; set; }
    [JsonProperty("playersType")]
    public int playersType { get; set; }
    [JsonProperty("gameNativeVersion")]
    public string gameNativeVersion { get; set; }
    [JsonProperty("pcid")]
    public int pcid { get; set; }
}

public class TransPara
{
    [JsonProperty("routeTo")]
    public int routeTo { get; set; }
}

//
//  用户频道房间列表
//

public class ChatRoomTeamUpdateData
{
    /// <summary>
    /// users reuses the User type that ChatRoomTeamData also uses.
    /// </summary>
    [JsonProperty("operate")]
    public int operate { get; set; }
    [JsonProperty("num")]
    public int num { get; set; }
    [JsonProperty("users")]
    public List<User> users { get; set; }
    [JsonProperty("roomStatus")]
    public int roomStatus { get; set; }
    [JsonProperty("type")]
    public int type { get; set; }
}

public class ChatRoomTeamData
{
    /// <summary>
    /// fid, total and roomLevelInfo are typed object, so their JSON form may vary. typeid is a
    /// string here but a number in ChatRoomTeamListResponse and WKCanJoinData.
    /// </summary>
    [JsonProperty("fid")]
    public object fid { get; set; }
    [JsonProperty("uid")]
    public string uid { get; set; }
    [JsonProperty("nickname")]
    public string nickname { get; set; }
    [JsonProperty("sex")]
    public int sex { get; set; }
    [JsonProperty("is_u3d")]
    public int is_u3d { get; set; }
    [JsonProperty("is_u3d_new")]
    public int is_u3d_new { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
    [JsonProperty("vipicon")]
    public string vipicon { get; set; }
    [JsonProperty("area")]
    public string area { get; set; }
    [JsonProperty("area_color")]
    public string area_color { get; set; }
    [JsonProperty("area_img")]
    public string area_img { get; set; }
    [JsonProperty("level")]
    public string level { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
    [JsonProperty("total")]
    public object total { get; set; }
    [JsonProperty("num")]
    public int num { get; set; }
    [JsonProperty("areaid")]
    public int areaid { get; set; }
    [JsonProperty("giftid")]
    public int giftid { get; set; }
    [JsonProperty("giftnum")]
    public int giftnum { get; set; }
    [JsonProperty("gifticon")]
    public string gifticon { get; set; }
    [JsonProperty("rec")]
    public int rec { get; set; }
    [JsonProperty("state")]
    public int state { get; set; }
    [JsonProperty("sports")]
    public int sports { get; set; }
    [JsonProperty("playtime")]
    public int playtime { get; set; }
    [JsonProperty("uids")]
    public List<int> uids { get; set; }
    [JsonProperty("tcid")]
    public int tcid { get; set; }
    [JsonProperty("vip")]
    public int vip { get; set; }
    [JsonProperty("mode")]
    public int mode { get; set; }
    [JsonProperty("live")]
    public string live { get; set; }
    [JsonProperty("game_type")]
    public int game_type { get; set; }
    [JsonProperty("user_list")]
    public List<object> user_list { get; set; }
    [JsonProperty("roomLevelInfo")]
    public object roomLevelInfo { get; set; }
    [JsonProperty("tag")]
    public string tag { get; set; }
    [JsonProperty("tag_color")]
    public string tag_color { get; set; }
    [JsonProperty("room_desc")]
    public string room_desc { get; set; }
    [JsonProperty("cid")]
    public int cid { get; set; }
    [JsonProperty("channel_name")]
    public string channel_name { get; set; }
    [JsonProperty("typeid")]
    public string typeid { get; set; }
    [JsonProperty("roomListBgUrl")]
    public string roomListBgUrl { get; set; }
    /// <summary>
    /// The C# name PListType differs from the JSON key; the attribute maps it to "pListType".
    /// </summary>
    [JsonProperty("pListType")]
    public int PListType { get; set; }
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("gameid")]
    public int gameid { get; set; }
    [JsonProperty("canPlay")]
    public int canPlay { get; set; }
    [JsonProperty("canPlay1")]
    public string canPlay1 { get; set; }
    [JsonProperty("canPlay2")]
    public int canPlay2 { get; set; }
    [JsonProperty("canPlay3")]
    public int canPlay3 { get; set; }
    [JsonProperty("lockToast")]
    public string lockToast { get; set; }
    [JsonProperty("coinsRoom")]
    public int coinsRoom { get; set; }
    [JsonProperty("needCoins")]
    public int needCoins { get; set; }
    [JsonProperty("needCoinsStr")]
    public string needCoinsStr { get; set; }
    [JsonProperty("killWolf")]
    public int killWolf { get; set; }
    [JsonProperty("roomType")]
    public int roomType { get; set; }
    [JsonProperty("roomTypeDesc")]
    public string roomTypeDesc { get; set; }
    [JsonProperty("roomDesc")]
    public string roomDesc { get; set; }
    [JsonProperty("buildTypeId")]
    public int buildTypeId { get; set; }
    [JsonProperty("roomRewardCosts")]
    public int roomRewardCosts { get; set; }
    [JsonProperty("roomRewardCostsStr")]
    public string roomRewardCostsStr { get; set; }
    [JsonProperty("roomRewardCostType")]
    public int roomRewardCostType { get; set; }
    [JsonProperty("subTitle")]
    public string subTitle { get; set; }
    [JsonProperty("roomStatus")]
    public int roomStatus { get; set; }
    [JsonProperty("pic")]
    public string pic { get; set; }
    [JsonProperty("users")]
    public List<User> users { get; set; }
    [JsonProperty("createUserId")]
    public int createUserId { get; set; }
    [JsonProperty("verTypeid")]
    public int verTypeid { get; set; }
    [JsonProperty("yingXinRoom")]
    public bool yingXinRoom { get; set; }
    [JsonProperty("deskType")]
    public string deskType { get; set; }
    [JsonProperty("areaNum")]
    public string areaNum { get; set; }
    [JsonProperty("etime")]
    public int etime { get; set; }
    /// <summary>
    /// startTime and endTime are long, while etime is int.
    /// </summary>
    [JsonProperty("startTime")]
    public long startTime { get; set; }
    [JsonProperty("endTime")]
    public long endTime { get; set; }
    [JsonProperty("data_type")]
    public string data_type { get; set; }
}

/// <summary>
/// roomLevel and tempStarLevel are typed object.
/// </summary>
public class RoomLevelInfo
{
    [JsonProperty("roomLevel")]
    public object roomLevel { get; set; }
    [JsonProperty("roomLevelName")]
    public string roomLevelName { get; set; }
    [JsonProperty("roomScore")]
    public int roomScore { get; set; }
    [JsonProperty("imageurl")]
    public string imageurl { get; set; }
    [JsonProperty("is_team")]
    public int is_team { get; set; }
    [JsonProperty("h5imageurl")]
    public string h5imageurl { get; set; }
    [JsonProperty("tempStarLevel")]
    public object tempStarLevel { get; set; }
}

public class ChatRoomTeamListResponse
{
    [JsonProperty("typeid")]
    public int typeid { get; set; }
    [JsonProperty("cid")]
    public int cid { get; set; }
    /// <summary>
    /// The rooms in data and the filter tabs arrive in the same response.
    /// </summary>
    [JsonProperty("data")]
    public List<ChatRoomTeamData> data { get; set; }
    [JsonProperty("tabs")]
    public List<Tab> tabs { get; set; }
}

public class Tab
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("value")]
    public string value { get; set; }
}

public class ChorusBaseDataResponse
{
    /// <summary>
    /// Uses the same error/error_msg/data envelope as the message fetches, but data is typed
    /// directly, so one deserialize call yields the chorus data. These are public fields, not
    /// properties; Newtonsoft.Json maps both.
    /// </summary>
    [JsonProperty("error")]
    public int error;

    [JsonProperty("error_msg")]
    public string error_msg;

    [JsonProperty("data")]    
    public ChorusBaseData data;
}

public class ChorusBaseData
{
    [JsonProperty("stage")]
    public int stage;
    /// <summary>
    /// User and channel ids here are long, while other types in this file use int.
    /// </summary>
    [JsonProperty("robot_uid")]
    public long robot_uid;
    [JsonProperty("countdown")]
    public int countdown;
    [JsonProperty("sub_channel")]
    public string sub_channel;
    [JsonProperty("sub_channel_key")]
    public string sub_channel_key;
    [JsonProperty("host_bgm_uid")]
    public long host_bgm_uid;
    [JsonProperty("host_bgm_channel_key")]
    public string host_bgm_channel_key;
    [JsonProperty("subscribe_num")]
    public int subscribe_num;
    [JsonProperty("user_list")]
    public List<ChorusUserInfo> user_list;
    [JsonProperty("song_info")]
    public ChorusSongInfo song_info;
    [JsonProperty("is_single_chorus")]
    public int is_single_chorus;
    [JsonProperty("uid")]
    public long uid;
    [JsonProperty("report_interval")]
    public long report_interval;
    [JsonProperty("host_progress_uid")]
    public long host_progress_uid;
}

public class ChorusUserInfo
{
    [JsonProperty("uid")]
    public long uid;
    [JsonProperty("nickname")]
    public string nickname;
    [JsonProperty("avatar")]
    public string avatar;
    [JsonProperty("position")]
    public int position;
    /// <summary>
    /// is_report is a whole number, not a bool.
    /// </summary>
    [JsonProperty("is_report")]
    public int is_report;
}

public class ChorusSongInfo
{
    [JsonProperty("song_code")]
    public string song_code;
    [JsonProperty("name")]
    public string name;
    [JsonProperty("singer")]
    public string singer;
    [JsonProperty("poster")]
    public string poster;
    /// <summary>
    /// duration is long.
    /// </summary>
    [JsonProperty("duration")]
    public long duration;
    [JsonProperty("score")]
    public int score;
    [JsonProperty("lyric_url")]
    public string lyric_url;
    [JsonProperty("song_url")]
    public string song_url;
}
