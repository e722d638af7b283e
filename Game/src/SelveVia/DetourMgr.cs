using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// The scene's navigation: loads a scene's nav data and answers path, ray and walkability
    /// queries through a DetourBase. Until nav data has loaded, the no-navmesh DetourBase answers
    /// (every query fails).
    /// </summary>
    public class DetourMgr
    {
        private DetourBase mDetour = new DetourBase();

        public void Init()
        {
            mDetour.RegisterErrorCallback();
        }

        public bool LoadNavMesh(byte[] data)
        {
            return mDetour.Load(data);
        }

        public void SetPolyPickExtern(float x, float y, float z)
        {
            mDetour.SetPickExtern(x, y, z);
        }

        public void UnLoad()
        {
            mDetour.UnLoad();
        }

        public bool HorizontalRaycast(IDetourSender sender, ref Vector3 start, ref Vector3 end, out Vector3 hit, out Vector3 tangentDir)
        {
            return mDetour.HorizontalRaycast(sender, ref start, ref end, out hit, out tangentDir);
        }

        public bool IsPositionWalkable(IDetourSender sender, ref Vector3 point, bool isAbsolute = false)
        {
            return mDetour.IsPositionWalkable(sender, point, isAbsolute);
        }

        public bool IsPointInBlock(ref Vector3 point)
        {
            return mDetour.IsPointInBlock(point);
        }

        public bool FindPath(IDetourSender sender, ref Vector3 start, ref Vector3 end, out List<Vector3> path)
        {
            return mDetour.FindPath(sender, ref start, ref end, out path);
        }
    }
}
