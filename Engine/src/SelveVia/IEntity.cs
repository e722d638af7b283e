using System;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// A scene entity as the scene hands it out (Entity implements it): its wrapper GameObject,
    /// pose, visibility and resource load.
    /// </summary>
    public interface IEntity
    {
        GameObject GameObject { get; }
        string Name { get; set; }
        string ShowName { get; set; }
        ResStatus ResStatus { get; }
        Action OnLoadResource { get; set; }
        void Load(bool fromPool = false);

        Vector3 Position { get; set; }
        Quaternion Rotation { get; set; }
        Vector3 Orientation { get; set; }
        Vector3 Scale { get; set; }
        Vector3 LocalPosition { get; set; }
        Quaternion LocalRotation { get; set; }
        Transform Parent { get; set; }
        bool Visible { get; set; }
        bool RenderVisible { get; set; }

        Transform GetBindPoint(string name);
        void DelEffect(IEntity entity);
    }
}
