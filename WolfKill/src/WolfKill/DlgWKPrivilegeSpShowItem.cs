/*
 * Dialog that plays a privilege award's SVGA animation, optionally with the user's head and name.
 * Open stores the DlgWKPrivilegeSpShowItemParam and loads the prefab. OnInit binds a close click
 * and caches the referenced objects in m_Cmp. OnShow starts a 0.15-second timer, and each tick
 * spawns the animation only while the ShowSvga container has no child. OnHide destroys the spawned
 * object and removes the timer. ShowSvga works on copies of the award's attribute list, so
 * placeholder substitution leaves the award data unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WolfKill;
using Selrevio;
using DG.Tweening;
using DG.Tweening.Core;
using Spine.Unity;
using Common;
namespace WolfKill
{
    public class DlgWKPrivilegeSpShowItemParam
    {
        public LuxuryRoomSaijiAwardData awardData;
        public int uid;
        public string headUrl;
        public string userName;
    }


    public class DlgWKPrivilegeSpShowItem : DlgBase
    {
        private const string UIName = "DlgWKPrivilegeSpShowItem";
        /// <summary>
        /// Single shared instance; _param, m_Timer and _svgaGo are kept on it between opens.
        /// </summary>
        public static DlgWKPrivilegeSpShowItem _ins = new DlgWKPrivilegeSpShowItem();
        private GmTimer m_Timer = null;
        private Transform t_svga;
        private GameObject _svgaGo;
        private GameObject _useSvgaTemplate;
        private DlgWKPrivilegeSpShowItemParam _param;
        public override void Open(Action closeF, Transform trs, object param)
        {
            // A param of another type becomes null, and then InitInfo and ShowSvga do nothing.
            _param = param as DlgWKPrivilegeSpShowItemParam;
            base.LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// 初始化 UI obj 结果
        /// </summary>
        private void InitUIObjs()
        {
            var refGos = m_Dlg.relatedGameObject;
            m_Cmp["PrefabSvga"] = refGos[0];
            m_Cmp["ShowSvga"] = refGos[1];
            
            m_Cmp["ShowSvgaBig"] = refGos[4];
            m_Cmp["HeadNode"] = refGos[5];
            m_Cmp["HeadImg"] = refGos[6].GetComponent<UIImage>();

            t_svga = refGos[1].transform;
            
            // The head node starts hidden; only typeNum 7 turns it on in ShowSvga.
            Tp<GameObject>.Get(m_Cmp["HeadNode"]).SetActive(false);
        }

        private void InitUIEvent()
        {
            // Control id -1 binds the click handler that closes the dialog.
            SetEvent((int)ViewEvent.OnClick, -1, OnClickBtnClose);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            InitInfo();
        }

        private void InitEventListener()
        {

        }

        public override void OnHide(int Code)
        {
            if (_svgaGo != null)
            {
                // Destroys the spawned animation right away, so the container has no child when
                // the dialog is shown again.
                GameObject.DestroyImmediate(_svgaGo);
            }
            // The timer would spawn the animation again while hidden; OnShow starts a new one.
            if (m_Timer != null)
            {
                TimerManager.Instance.RemoveTimer(m_Timer);
                m_Timer = null;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void UpdateTime()
        {
            // Spawns only while the container is empty, so at most one timer-made instance sits
            // under it at a time.
            if (_param != null && _param.awardData != null && t_svga != null && t_svga.childCount < 1)
            {
                ShowSvga();
            }
        }

        public void InitInfo()
        {
            // One timer at a time, guarded by m_Timer being null; OnHide removes it.
            if (_param != null && _param.awardData != null && m_Timer == null)
            {
                // Runs UpdateTime every 0.15 seconds, so the first spawn comes on a timer tick and
                // not inside OnShow.
                m_Timer = TimerManager.Instance.CreateTimer(TimerType.time, true, 0.15f, UpdateTime);
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        /// <summary>
        /// Copies the attribute and its data into new objects, so the placeholder replacement in
        /// ShowSvga changes the copy and not _param.awardData. attrResponse.data must not be null.
        /// </summary>
        private AttrResponse DeepCopyAttrResponse(AttrResponse attrResponse)
        {
            var newAttrRes = new AttrResponse();
            newAttrRes.typeid = attrResponse.typeid;
            newAttrRes.skey = attrResponse.skey;
            newAttrRes.data = new AttrDataResponse();
            newAttrRes.data.pic = attrResponse.data.pic;
            newAttrRes.data.width = attrResponse.data.width;
            newAttrRes.data.height = attrResponse.data.height;
            newAttrRes.data.title = attrResponse.data.title;
            newAttrRes.data.color = attrResponse.data.color;
            newAttrRes.data.size = attrResponse.data.size;
            return newAttrRes;
        }

        /// <summary>
        /// 显示 svga
        /// </summary>
        private void ShowSvga()
        {
            if(_param==null)
                return;
            if(_param.awardData==null)
                return;
            var _url = _param.awardData.spUrl;
            if (String.IsNullOrEmpty(_url))
                return;
            
            // PrefabSvga is the default template; only typeNum 4 switches it.
            _useSvgaTemplate = m_Cmp["PrefabSvga"] as GameObject;
            var sam = new List<AttrResponse>();
            if (_param.awardData.attrList != null)
            {
                for (int i = 0; i < _param.awardData.attrList.Count; i++)
                {
                    sam.Add(DeepCopyAttrResponse(_param.awardData.attrList[i]));
                }
            }
            //设置svga数据
            var typeNum = _param.awardData.typeNum;
            // typeNum picks the presentation. Type 4 fills placeholders and uses the big template.
            // Type 7 also shows the user's head. Types 1 to 3 and any other value use the default
            // template unchanged.
            switch (typeNum)
            {
                case 4: //形象本身的svga
                    for (int i = 0; i < sam.Count; i++)
                    {
                        var att = sam[i];
                        if (att.typeid == 1)
                        {
                            // Type-1 attributes have the {HeadIcon} token in pic replaced with the
                            // user's head URL. Type-2 attributes have {UserName} in title replaced
                            // with the name.
                            att.data.pic = att.data.pic.Replace("{HeadIcon}", _param.headUrl);
                        }
                        else if (att.typeid == 2)
                        {
                            att.data.title = att.data.title.Replace("{UserName}", _param.userName);
                        }
                    }
                    _useSvgaTemplate = m_Cmp["ShowSvgaBig"] as GameObject;
                    break;
                case 7: //带头像一起显示的svga
                    Tp<GameObject>.Get(m_Cmp["HeadNode"]).SetActive(true);
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(_param.headUrl, Tp<UIImage>.Get(m_Cmp["HeadImg"]));
                    break;
                case 1:
                case 2:
                case 3:
                    break;
                default:
                    break;
            }

            var go = GameObject.Instantiate(_useSvgaTemplate);
            // Setting parent keeps the world transform, so the scale and local position are reset
            // afterwards to sit the clone at the container's origin.
            go.transform.parent = (m_Cmp["ShowSvga"] as GameObject).transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            _svgaGo = go;
            // Plays the award URL with the copied and substituted attribute list.
            go.GetComponent<SvgaComponent>().PlaySvga(_url, sam);
        }
    }
}
