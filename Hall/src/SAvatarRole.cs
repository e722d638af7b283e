/*
 * Assembles a skinned avatar from separately loaded pieces: a skeleton holding the Animator, a
 * root body whose child objects can be shown or hidden, and swappable parts keyed by slot name.
 * Create loads the skeleton, and its OnBoneLoad callback parents and scales it, indexes every bone
 * by name, loads the root body and then any parts recorded by SetBody. Each loaded mesh is rebound
 * to the skeleton's bones by name before the Animator is rebound, so parts bind only once the
 * skeleton is in. ShowBody and HideBody collect visibility flags for root-body children, and
 * HideBodyPart applies them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SAvatarRole : SceneObj
{
    public Animator m_Anmtor;

    /// <summary>
    /// m_BodyNameDic holds the asset requested per part and m_BodyDic its loader; m_BodyChildrenDic
    /// and m_BodyActiveDic map root-body child names to objects and to their wanted visibility.
    /// </summary>
    private Dictionary<string, BodyPart> m_BodyDic = new Dictionary<string, BodyPart>();

    private Dictionary<string, string> m_BodyNameDic = new Dictionary<string, string>();

    private Dictionary<string, Transform> m_BodyBones = new Dictionary<string, Transform>();

    private Dictionary<string, ModelUnit> m_AttachDic = new Dictionary<string, ModelUnit>();

    private Dictionary<string, GameObject> m_BodyChildrenDic = new Dictionary<string, GameObject>();

    private Dictionary<string, bool> m_BodyActiveDic = new Dictionary<string, bool>();

    /// <summary>
    /// Set by SetBody when a part name changes and consumed by LoadBody.
    /// </summary>
    private bool isDirty = false;

    private ModelUnit m_Bone = new ModelUnit();

    private ModelUnit m_Mount = new ModelUnit();

    private List<TriggerInfo> m_TgLst = new List<TriggerInfo>();

    private string m_BodyName = "";

    /// <summary>
    /// t_BodyName keeps the root body requested by Create until the skeleton arrives; m_BodyName is
    /// the one currently loaded.
    /// </summary>
    private string t_BodyName = "";

    public Vector3 m_Angle;

    BodyPart m_RootBody = null;

    /// <summary>
    /// Set by LoadBodyByPart so the next OnBodyLoad reapplies child visibility; it is set even when
    /// the part is already loaded and the call returns early.
    /// </summary>
    bool changeBody = false;
    public SAvatarRole()
    {
        // Applied to the skeleton in OnBoneLoad.
        m_LocalScale = 1.2f;
    }

    public void Create(string strRoot, string bodyName)
    {
        m_Bone.Load("", strRoot, OnBoneLoad);
        t_BodyName = bodyName;
    }

    /// <summary>
    /// Skips reloading when the name matches; otherwise it unloads the previous root body before
    /// loading the new one.
    /// </summary>
    public void InitBody(string bodyName)
    {
        if (m_BodyName != bodyName)
        {
            m_BodyName = bodyName;
            if (m_RootBody != null)
                m_RootBody.UnLoad();
            m_RootBody = new BodyPart();
            m_RootBody.Load("RootBody", bodyName, OnBodyInit);
        }
    }

    /// <summary>
    /// Records the part without loading it. An empty src registers the slot as "" only the first
    /// time and leaves an existing name unchanged, and hide flags are stored but not applied.
    /// </summary>
    public void SetBody(string part, string src, List<string> hideList = null)
    {
        HideBody(hideList);
        if (!m_BodyNameDic.ContainsKey(part))
        {
            m_BodyNameDic[part] = "";
            isDirty = true;
        }
        if (!string.IsNullOrEmpty(src))
            if (m_BodyNameDic[part] != src)
            {
                m_BodyNameDic[part] = src;
                isDirty = true;
            }

    }

    /// <summary>
    /// Loads every recorded part, not only the changed ones, whenever any SetBody call marked the
    /// set dirty.
    /// </summary>
    public void LoadBody()
    {
        if (!isDirty)
        {
            return;
        }
        isDirty = false;
        foreach (var bodyPair in m_BodyNameDic)
        {
            if (!m_BodyDic.ContainsKey(bodyPair.Key))
            {
                m_BodyDic[bodyPair.Key] = new BodyPart();
            }
            m_BodyDic[bodyPair.Key].Load(bodyPair.Key, bodyPair.Value, OnBodyLoad);
        }
    }

    public void LoadBodyByPart(string part, string Name, List<string> hideList = null, List<string> showList = null)
    {
        
        changeBody = true;
        if (m_BodyNameDic.ContainsKey(part) && m_BodyNameDic[part] == Name)
        {
            return;
        }
        m_BodyNameDic[part] = Name;
        if (!m_BodyDic.ContainsKey(part))
        {
            m_BodyDic[part] = new BodyPart();
        }
        // Show flags are written before hide flags, so a name in both lists ends hidden; the flags
        // are applied when the load finishes.
        ShowBody(showList);
        HideBody(hideList);
        m_BodyDic[part].Load(part, Name, OnBodyLoad);
    }

    /// <summary>
    /// Unloads only when Name matches what the slot currently holds; visibility is applied at once
    /// because no load callback follows.
    /// </summary>
    public void UnLoadBodyByPart(string part, string Name, List<string> showList = null)
    {
        if (m_BodyNameDic.ContainsKey(part) &&
            m_BodyNameDic[part] == Name&&m_BodyDic.ContainsKey(part))
        {
            m_BodyDic[part].UnLoad();
            m_BodyNameDic[part] = "";
            m_BodyDic.Remove(part);
            ShowBody(showList);
            HideBodyPart();
        }
    }

    

    private void ShowBody(List<string> showList = null)
    {
        if (showList != null && showList.Count > 0)
        {
            for (int i = 0; i < showList.Count; i++)
            {
                string showPart = showList[i];


                if (m_BodyActiveDic.ContainsKey(showPart))
                {
                    m_BodyActiveDic[showPart] = true;
                }
                else
                {
                    m_BodyActiveDic.Add(showPart, true);
                }
            }
        }
    }

    private void HideBody(List<string> hideList = null)
    {
        if (hideList != null && hideList.Count > 0)
        {
            for (int i = 0; i < hideList.Count; i++)
            {
                string hidePart = hideList[i];

                
                if (m_BodyActiveDic.ContainsKey(hidePart))
                {
                    m_BodyActiveDic[hidePart] = false;
                }
                else
                {
                    m_BodyActiveDic.Add(hidePart, false);
                }
            }

        }

    }


    protected override void OnUpdate()
    {
    }

    private void InitBodyBones()
    {
        m_BodyBones.Clear();
        if (m_Bone.m_Go != null)
        {
            // Includes the skeleton root; when two transforms share a name, the later one in the
            // hierarchy replaces the earlier.
            Transform[] transforms = m_Bone.m_Go.GetComponentsInChildren<Transform>();
            foreach (Transform t in transforms)
            {
                m_BodyBones[t.name] = t;
            }
        }
    }
    public void OnBoneLoad(ModelUnit u)
    {
        if (u.m_Go != null)
        {
            m_Anmtor = u.m_Go.GetComponentInChildren<Animator>();
            u.m_Go.transform.parent = transform;
            u.m_Go.transform.localPosition = new Vector3(0, 0, 0);
            u.m_Go.transform.localEulerAngles = new Vector3(0, 0, 0);
            u.m_Go.transform.localScale = new Vector3(m_LocalScale, m_LocalScale, m_LocalScale);
            // Bones must be indexed before any body loads, since BindBones looks them up in
            // m_BodyBones.
            InitBodyBones();

            InitBody(t_BodyName);

            LoadBody();
        }
    }

    public void HideBodyPart()
    {
        foreach (var bodyPair in m_BodyChildrenDic)
        {
            // Every key here was given a flag in OnBodyInit, so the lookup finds an entry.
            Utils.SafeActive(bodyPair.Value, m_BodyActiveDic[bodyPair.Key]);
        }
    }
    public void OnBodyInit(BodyPart b)
    {
        if (b == null || b.m_Cur == null)
        {
            Debugger.LogError("srole error====" );
            return;
        }
        
        GameObject go = b.m_Cur.m_Go;

        if (go != null)
        {
            BindBones(go);
            // Children are recorded only while the dictionary is empty, so a later root body keeps
            // the first body's entries; flags set earlier by ShowBody or HideBody take effect
            // here, and the rest default to visible.
            if (m_BodyChildrenDic.Count == 0)
            {
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    string name = go.transform.GetChild(i).name;
                    m_BodyChildrenDic.Add(name, go.transform.GetChild(i).gameObject);
                    if (!m_BodyActiveDic.ContainsKey(name))
                    {
                        m_BodyActiveDic.Add(name, true);
                    }
                    Utils.SafeActive(m_BodyChildrenDic[name], m_BodyActiveDic[name]);
                }
            }
        }
        
    }

    private void BindBones(GameObject go)
    {
        SkinnedMeshRenderer[] smrs = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer smr in smrs)
        {
            BoneInfo boneInfo = smr.gameObject.GetComponentInChildren<BoneInfo>();
            if (boneInfo != null)
            {
                List<Transform> m_List = new List<Transform>();
                for (int i = 0; i < boneInfo.bones.Length; i++)
                {
                    // Bone names missing from the skeleton are logged and left out of the array,
                    // as are null transforms.
                    if (m_BodyBones.ContainsKey(boneInfo.bones[i]))
                    {
                        Transform Tbone = m_BodyBones[boneInfo.bones[i]];
                        if (Tbone != null)
                        {
                            m_List.Add(Tbone);
                        }
                    }
                    else
                    {
                        Debugger.LogError("未找到骨骼点:" + boneInfo.bones[i]);
                    }
                }
                smr.bones = m_List.ToArray();
            }
        }

        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        // The Animator found in OnBoneLoad is rebound after new bones are assigned so it drives
        // them.
        m_Anmtor.Rebind();
    }
    public void OnBodyLoad(BodyPart b)
    {
        if (b == null || b.m_Cur == null)
        {
            Debugger.LogError("srole error====");
            return;
        }

        GameObject go = b.m_Cur.m_Go;

        if (go != null)
        {
            //头套特殊处理
            if (b.m_Cur.mz_PartName == "2001")
            {
                // Instead of bone skinning, this part is parented under Hair_Root.
                BindHair(go);
            }
            else
            {
                BindBones(go);
            }
        }
        // Visibility is reapplied only when changeBody is set, which LoadBodyByPart does and
        // LoadBody does not.
        if (changeBody)
        {
            changeBody = false;
            HideBodyPart();
        }
    }

    /// <summary>
    /// 头套绑定处理
    /// </summary>
    /// <param name="go"></param>
    private void BindHair(GameObject go)
    {
        // Without a Hair_Root bone the object is left where it was loaded.
        if (m_BodyBones.ContainsKey("Hair_Root"))
        {
            Utils.ClearChild(m_BodyBones["Hair_Root"]);
            go.transform.parent = m_BodyBones["Hair_Root"];
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(new Vector3(270, 0, 90));
            go.transform.localScale = Vector3.one;
        }
    }


    public void OnMountLoad(ModelUnit u)
    {
        if (u.m_Go != null)
        {
            // Mount objects are placed at this role's origin, keeping their own rotation and
            // scale.
            u.m_Go.transform.parent = transform;
            u.m_Go.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Runs from SceneObj.OnDestroy and unloads parts, attachments, skeleton, mount and root body
    /// before clearing all state. m_Bone and m_Mount become null, so Create cannot be called again
    /// on this object.
    /// </summary>
    public override void BeDestroy()
    {
        Debugger.Log(gameObject.name + "isDestroy!!!");
        base.BeDestroy();
        foreach (var p in m_BodyDic)
        {
            p.Value.UnLoad();
        }

        m_BodyDic.Clear();
        m_BodyNameDic.Clear();
        m_BodyBones.Clear();
        m_BodyChildrenDic.Clear();

        foreach (var p in m_AttachDic)
        {
            p.Value.UnLoad();
        }

        m_AttachDic.Clear();

        if (m_Bone != null)
            m_Bone.UnLoad();
        m_Bone = null;

        if (m_Mount != null)
            m_Mount.UnLoad();
        m_Mount = null;

        m_TgLst.Clear();

        m_BodyChildrenDic.Clear();
        m_BodyActiveDic.Clear();
        m_BodyName = "";
        t_BodyName = "";
        if (m_RootBody != null)
            m_RootBody.UnLoad();
        m_RootBody = null;
        changeBody = false;
        isDirty = false;
    }
}
