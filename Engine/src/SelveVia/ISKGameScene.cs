using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SelveVia
{
    /// <summary>
    /// The game scene as SkRoot.Scene hands it out (IxsaRaScene implements it): loading, entities
    /// and effects, and the height and ray queries.
    /// </summary>
    public interface ISKGameScene
    {
        SKCamera Camera { get; }
        Action OnEnterScene { get; set; }
        Action OnLeaveScene { get; set; }
        void LoadScene(string name, LoadSceneMode loadSceneMode = LoadSceneMode.Single);
        void UnLoadScene(string sceneName);

        ISKActorEntity AddActor(string resName);
        IEntity AddEntity(string name);
        void DelEntity(IEntity obj);
        IEntity AddEffect(string name, Vector3 pos, Quaternion rot, Vector3 scale, float time = -1);
        void DelEffect(IEntity entity);

        float GetHeight(ref Vector3 pos);
        bool HorizontalRaycast(IDetourSender actor, Vector3 start, Vector3 end, out Vector3 hit, out Vector3 tangentDir);
    }
}
