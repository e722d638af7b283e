/*
 * Loads the room's 3D scene prefab, drives its day/night blend and positions the Cinemachine
 * camera. On scene entry a prefab name is chosen from the room type and passed to LoadScenePrefab.
 * Its load callback places the prefab at the origin and finds a DayNightSwitch, which table-board
 * stage and snapshot events then blend. The stored prefab name blocks repeat loads until Clear
 * resets it, and the switch is dropped on scene leave. LE_Event_Mgr string events can also load a
 * prefab, toggle its visibility or change the camera layout.
 */
using Cinemachine;
using System;
using System.Collections.Generic;
using SelveVia;
using IxsaRa;
using UnityEngine;
using UnityEngine.Networking;
using WolfKill.Config;

namespace WolfKill
{
    public class SceneMod : IxsaRa.ModuleBase<SceneMod>
    {
        ///<summary>
        /// 除了切换场景，切换昼夜效果以外的所有与场景相关的功能统一放在这里
        /// 目前包括：动态加载3D场景、切换昼夜效果、动态加载身份游戏场景
        ///</summary>

        const string SCENE_NAME = "Map_WolfKill_01";

        /// <summary>
        /// Static name of the last requested prefab. It is set before the asynchronous load
        /// finishes, so a repeat request for that name is skipped even while its load is pending.
        /// Clear resets it so the next request loads again.
        /// </summary>
        public static string ms_ScenePrefabName = "";
        /// <summary>
        /// Found by the prefab load callback and nulled on scene leave; the day/night methods
        /// return early while it is null.
        /// </summary>
        DayNightSwitch _dayNightSwitch;
        Light _directionLight;//默认祢月可开启的灯光
        /// <summary>
        /// Loader for the current prefab. It is cleared before a new one is created and in Clear,
        /// and ChangeScenePrefabStatus ignores requests while it is null.
        /// </summary>
        ResLoader m_ScenePrefabLoader;
        bool showScenePrefab = false;
        GameObject scenePrefabObj;

        CinemachineVirtualCamera virtualCamera;

        //竞标赛不同胜负对应的摄像机下标
        Dictionary<int,Vector3> kJbs_Camera_Pos_Win = new Dictionary<int,Vector3>(){
            {1,new Vector3(0,2f,-6f)},
            {2,new Vector3(0,2.22f,-6.29f)},
            {3,new Vector3(0,2.04f,-5.65f)},
        };
        /// <summary>
        /// Jbs layouts use this field of view and a -9.37 degree pitch, against 38 and 4.94 degrees
        /// in SetCameraInfo_Normal.
        /// </summary>
        float kJbs_Camera_FOV = 75f;
        Vector3 kCameraRotation = new Vector3(-9.37f,0,0);
        /// <summary>
        /// Used when kJinjiInfo.Win is zero or less; an index outside 1 to 3 leaves the camera
        /// where it was.
        /// </summary>
        Dictionary<int,Vector3> kJbs_Camera_Pos_Lose = new Dictionary<int,Vector3>(){
            {1,new Vector3(0,2.22f,-6.29f)},
            {2,new Vector3(0,2.22f,-6.29f)},
            {3,new Vector3(0,2.04f,-5.45f)},
        };

        //昼夜切换时间，从服务器真实白日时间开始切换
        float D2NDURATION { get { ConfParam info = ConfParam.Get(80); return info != null && int.TryParse(info.value, out int value) ? value / 1000f : 3; } }
        /// <summary>
        /// Both durations read a config entry on every access and divide its integer value by 1000,
        /// so 2500 becomes 2.5. A missing entry or a value that is not an integer gives 3.
        /// </summary>
        float N2DDURATION { get { ConfParam info = ConfParam.Get(81); return info != null && int.TryParse(info.value, out int value) ? value / 1000f : 3; } }

        public override void Init()
        {
            base.Init();
            SkRoot.Scene.OnEnterScene += OnEnterScene;
            SkRoot.Scene.OnLeaveScene += OnLeaveScene;
            Events.TableBoard.OnTimeStageChanged += OnTimeStageChanged;
            Events.TableBoard.OnSnapDataChanged += OnSnapDataChanged;
            SkRoot.Camera.OnMainCameraSet += OnCameraSet;
            LE_Event_Mgr.Get().AddEvent("ChangeScene", OnChangeScene);
            LE_Event_Mgr.Get().AddEvent("ChangeScenePrefabStatus", ChangeScenePrefabStatus);
            LE_Event_Mgr.Get().AddEvent("ChangeCameraInfo", ChangeCameraInfo);
        }

        /// <summary>
        /// The payload must be a string: null is ignored, and other types make the cast throw.
        /// </summary>
        void OnChangeScene(object O)
        {
            if (O == null) return;
            var scene = (string)O;
            LoadScenePrefab(scene);
        }

        /// <summary>
        /// Dropping the switch makes OnTimeStageChanged and ChangeDayNight do nothing until a later
        /// prefab load finds one; the main camera stays off until OnCameraSet re-enables it.
        /// </summary>
        void OnLeaveScene()
        {
            _dayNightSwitch = null;
            Events.Scene.OnLeaveScene.SafeInvoke();
            SkRoot.Camera.SetMainCameraEnable(false);
        }

        void OnCameraSet()
        {
            SkRoot.Camera.SetMainCameraEnable(true);
        }

        /// <summary>
        /// Forwards the enter event first, then chooses the prefab. Matching rooms use the name
        /// SaishiMod holds; other rooms read sceneResource from config row 51 when
        /// AppConst.IsImport is set, else row 100. Exceptions are reported through
        /// "OnILCodeMainException" rather than thrown.
        /// </summary>
        void OnEnterScene()
        {
            try
            {
                Events.Scene.OnEnterScene.SafeInvoke();

                //根据不同的房间类型加载不同的场景效果
                if (Singleton<RoomMod>.Inst.IsMatching())
                {
                    LoadScenePrefab(Singleton<SaishiMod>.Inst.kNormal_SceneName);
                }
                else
                {
                    ConfTableScene info = ConfTableScene.Get(AppConst.IsImport ? 51 : 100);
                    LoadScenePrefab(info.sceneResource);
                }

                Screen.sleepTimeout = SleepTimeout.SystemSetting;
                // The value left in effect is NeverSleep, so the screen stays on while the scene
                // is open.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            catch (Exception ex)
            {
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", ex.ToString());
            }
        }

        public override void Dispose()
        {
            SkRoot.Scene.OnEnterScene -= OnEnterScene;
            SkRoot.Camera.OnMainCameraSet -= OnCameraSet;

            Events.TableBoard.OnTimeStageChanged -= OnTimeStageChanged;
            Events.TableBoard.OnSnapDataChanged -= OnSnapDataChanged;
            LE_Event_Mgr.Get().DelEvent("ChangeScene", OnChangeScene);
            LE_Event_Mgr.Get().DelEvent("ChangeScenePrefabStatus", ChangeScenePrefabStatus);
            LE_Event_Mgr.Get().DelEvent("ChangeCameraInfo", ChangeCameraInfo);
            base.Dispose();
        }

        void OnSnapDataChanged()
        {
            OnTimeStageChanged();
        }

        /// <summary>
        /// Night blends over D2NDURATION and Day over N2DDURATION; any other stage leaves the
        /// lighting as it is.
        /// </summary>
        void OnTimeStageChanged()
        {
            if (_dayNightSwitch == null)
                return;

            PBTimeStageEnum stage = Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage;
            if (stage == PBTimeStageEnum.Night)
                _dayNightSwitch.Alternate(DayNightSwitch.DayNight.Night, D2NDURATION);
            else if (stage == PBTimeStageEnum.Day)
                _dayNightSwitch.Alternate(DayNightSwitch.DayNight.Day, N2DDURATION);
        }

        /// <summary>
        /// Day uses the night-to-day duration; night passes no duration, leaving the timing to
        /// DayNightSwitch.
        /// </summary>
        public void ChangeDayNight(bool isDay)
        {
            if (_dayNightSwitch == null)
                return;
            if (isDay)
            {
                _dayNightSwitch.Alternate(DayNightSwitch.DayNight.Day, N2DDURATION);
            }
            else
                _dayNightSwitch.Alternate(DayNightSwitch.DayNight.Night);
        }

        public void OpenDirectLight()
        {
            if (this._directionLight == null)
                return;

            this._directionLight.gameObject.SetActive(true);
        }

        public void CloseDirectLight()
        {
            if (this._directionLight == null)
                return;

            this._directionLight.gameObject.SetActive(false);
        }

        public void LoadGameScene()
        {
            SkRoot.Scene.LoadScene(SCENE_NAME);
        }

        /// <summary>
        /// Expects an object array of a bool and an int. For example, {true, 2} selects the Jbs
        /// layout with index 2, while {false, 0} selects the normal layout and ignores the index. A
        /// different shape makes the casts throw.
        /// </summary>
        void ChangeCameraInfo(object obj)
        {
            object[] array = (object[])obj;
            bool isJbs = (bool)array[0];
            int idx = (int)array[1];
            if(isJbs)
            {
                SetCameraInfo_Jbs(idx);
            }else
            {
                SetCameraInfo_Normal();
            }
        }

        /// <summary>
        /// Requires an active object named "Camera" carrying a CinemachineVirtualCamera. It then
        /// gets a fixed position, a 4.94 degree pitch, unit scale and a field of view of 38.
        /// </summary>
        public void SetCameraInfo_Normal()
        {
            GameObject camera = GameObject.Find("Camera");
            virtualCamera = camera.GetComponent<CinemachineVirtualCamera>();
            Transform cameraTransform = camera.transform;
            cameraTransform.position = new Vector3(0f, 2.56f, -4.1f);
            Quaternion rotation = Quaternion.Euler(new Vector3(4.94f,0f,0f));
            cameraTransform.rotation = rotation;
            cameraTransform.localScale = Vector3.one;
            virtualCamera.m_Lens.FieldOfView = 38;
        }

        public void SetCameraInfo_Jbs(int idx)
        {
            GameObject camera = GameObject.Find("Camera");
            virtualCamera = camera.GetComponent<CinemachineVirtualCamera>();
            virtualCamera.m_Lens.FieldOfView = kJbs_Camera_FOV;
            Transform cameraTransform = camera.transform;
            SetCameraInfo_Jbs_Pos(idx,cameraTransform);
            Quaternion rotation = Quaternion.Euler(kCameraRotation);
            cameraTransform.rotation = rotation;
            cameraTransform.localScale = Vector3.one;
        }

        /// <summary>
        /// Without kJinjiInfo the first win position is used whatever idx is. Otherwise Win above
        /// zero selects the win table and anything else the lose table; for example, Win 0 with idx
        /// 3 gives (0, 2.04, -5.45).
        /// </summary>
        void SetCameraInfo_Jbs_Pos(int idx,Transform cameraTransform)
        {
            if(Singleton<JinBiaoSaiMod>.Inst.kJinjiInfo == null)
            {
                cameraTransform.position = kJbs_Camera_Pos_Win[1];
                return;
            }
            if(Singleton<JinBiaoSaiMod>.Inst.kJinjiInfo.Win > 0)
            {
                if(kJbs_Camera_Pos_Win.TryGetValue(idx,out var value))
                {
                    cameraTransform.position = value;
                }
            }else
            {
                if(kJbs_Camera_Pos_Lose.TryGetValue(idx,out var value))
                {
                    cameraTransform.position = value;
                }
            }
        }
        /// <summary>
        /// Ignores null, empty or already requested names. Otherwise it records the new name,
        /// clears the previous loader, forgets the old object and starts an asynchronous prefab
        /// load. Failures are reported through "OnILCodeMainException".
        /// </summary>
        public void LoadScenePrefab(string name)
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                // 这个场景加载过
                if (string.IsNullOrEmpty(name) || ms_ScenePrefabName == name)
                    return;
                ms_ScenePrefabName = name;
                if (m_ScenePrefabLoader != null)
                {
                    m_ScenePrefabLoader.Clear();
                }

                if (scenePrefabObj != null)
                    scenePrefabObj = null;

                m_ScenePrefabLoader = ResourceManager.instance.CreateLoader(AssetType.PREFAB, ms_ScenePrefabName, ms_ScenePrefabName, delegate (UnityEngine.Object p_o)
                {
                    if (p_o != null)
                    {
                        UnityEngine.GameObject    temp        = p_o as UnityEngine.GameObject ;
                        scenePrefabObj = temp;
                        temp.transform.position = new Vector3(0, 0, 0);

                        // Searches the whole loaded scene, not only the new prefab, and keeps the
                        // first DayNightSwitch found; each new prefab then starts in day.
                        _dayNightSwitch = UnityEngine.Object.FindObjectOfType<DayNightSwitch>();

                        ChangeDayNight(true);

                        Debugger.Log("OnEnterScene SleepTimeout.NeverSleep");
                    }
                });

            }
            catch (Exception ex)
            {
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", ex.ToString());
            }
        }

        /// <summary>
        /// Resetting the name lets the next LoadScenePrefab call load even the same prefab again.
        /// </summary>
        public override void Clear()
        {
            ms_ScenePrefabName = "";
            if (m_ScenePrefabLoader != null)
            {
                m_ScenePrefabLoader.Clear();
            }
            SkRoot.Scene.UnLoadScene(SCENE_NAME);
            base.Clear();
        }

        /// <summary>
        /// The payload must be a bool; requests before any prefab load has started are ignored.
        /// </summary>
        void ChangeScenePrefabStatus(object obj)
        {
            if (obj == null) return;

            if (m_ScenePrefabLoader == null) return;

            showScenePrefab = (bool)obj;
            if (scenePrefabObj != null)
            {
                scenePrefabObj.SetActive(showScenePrefab);
            }
        }
    }
}
