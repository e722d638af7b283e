/*
 * Shows one avatar actor in the scene, built from JSON player dress data, and removes it again on
 * hide or destroy. ShowActor only asks AvatarNetMod for the data of a uid. CreateActor takes a
 * JSON string, parses it into PlayerDataSC and adds an actor at fixed position and rotation, with
 * a scale chosen by sex. It then asks AvatarManager to load the outfit onto that actor. When
 * loading finishes, OnModelLoaded sets the loaded flag, makes sure a CharacterBlendEffect exists
 * and dispatches PlayActorTimeLine. HideActor deletes the entity and releases the character, so a
 * later CreateActor starts again from scratch.
 */
using SelveVia;
using UnityEngine;
using Common;
using IxsaRa;

namespace WolfKill
{
    public class CommonAvatarModel : MonoBehaviour
    {
        [SerializeField]public Vector3 PLAYER_POS = new Vector3(0, 1.475f, 0);
        [SerializeField]public Vector3 PLAYER_ROT = new Vector3(0, 180, 0);
        [HideInInspector] public Vector3 WomanScale = Vector3.one*0.95f;
        [HideInInspector] public Vector3 ManScale = Vector3.one*0.93f;
        private ICharacter MainCharacter;//avatar装备数据
        private ISKActorEntity _actorEntity;
        private string _ResName;
        private bool _IsModelLoaded;
        [HideInInspector]
        public bool IsModelLoaded => _actorEntity != null && _IsModelLoaded;
        [HideInInspector]
        public ISKActorEntity ActorEntity => _actorEntity;
        void Awake()
        {
        }
        void OnDestroy()
        {
            HideActor();
        }
        public void ShowActor(int uid,bool isFresh)
        {
            Singleton<AvatarNetMod>.Inst.GetAvatarData(uid, isFresh);
        }
        
        public void CreateActor(string str)
        {
            // While an actor already exists, a call does nothing, so new JSON does not replace the
            // current model until HideActor has run.
            if (_actorEntity!=null)
            {
                return;
            }
            PlayerDataSC data = DressDataBase<PlayerDataSC>.FromJson(str);
            int sex = AvatarManager.GetSex(data);
            // A sex of zero or below falls back to 2. Only sex 1 picks ManScale, so this fallback
            // gets WomanScale.
            if (sex <= 0)
            {
                sex = 2;
            }

            if (_actorEntity == null)
            {
                _actorEntity = SkRoot.Scene.AddActor(_ResName);
                _actorEntity.Position = PLAYER_POS;
                _actorEntity.Rotation = Quaternion.Euler(PLAYER_ROT);
                _actorEntity.Scale = sex == 1 ? ManScale : WomanScale;
            }
            else
            {
                _actorEntity.Visible = true;
            }

            if (MainCharacter == null)
            {
                // OnModelLoaded is passed as the callback. It receives a dress id and reads
                // _actorEntity, so it expects the entity to still exist when loading completes.
                MainCharacter = AvatarManager.instance.LoadAvatar(_actorEntity, data, OnModelLoaded);
            }
        }
        
        public void HideActor()
        {
            if (_actorEntity != null)
            {
                // The entity is removed from the scene before the reference is cleared. This lets
                // a later CreateActor pass its null guard and build a new one.
                SkRoot.Scene.DelEntity(_actorEntity);
                _actorEntity = null;
            }
            if (MainCharacter!=null)
            {
                MainCharacter.Release();
                MainCharacter = null;
            }
        }
        
        
        #region 装扮相关
        private void OnModelLoaded(int dressId)
        {
            _IsModelLoaded = true;
            GameObject charactetEntity = this._actorEntity.GameObject;
            CharacterBlendEffect blendEffect = charactetEntity.GetComponent<CharacterBlendEffect>();
            if (null == blendEffect)
            {
                // The blend effect is added only once per GameObject. The test flag and full
                // translucency are set only on the newly added component.
                blendEffect = charactetEntity.AddComponent<CharacterBlendEffect>();
                blendEffect.m_bTest = true;
                blendEffect.m_fTranslucency = 1.0f;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PlayActorTimeLine", null);
        }
        #endregion
        
    }
}
