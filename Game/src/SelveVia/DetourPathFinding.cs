/*
 * Declares the bridge to a native navigation library called PathFinding, which handles path
 * queries, raycasts, walkability and height tests, and dynamic obstacles. DetourFlags carries a
 * fixed flag value through the IDetourSender interface. RecastExportDll holds the native entry
 * points plus a managed log callback. DetourBase defines the overridable query surface, whose
 * defaults do no work and report failure or neutral values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using AOT;


namespace SelveVia
{
    /// <summary>
    /// Wraps a fixed flag value so it can be passed wherever an IDetourSender is expected;
    /// GetMotionAbilityFlags returns exactly the value given to the constructor.
    /// </summary>
    public class DetourFlags : IDetourSender
    {
        readonly int Flags;
        public DetourFlags(int flags)
        {
            Flags = flags;
        }
        public int GetMotionAbilityFlags()
        {
            return Flags;
        }
    }

    /// <summary>
    /// Every extern binds to the native PathFinding library by entry-point name, with positions
    /// passed as float arrays.
    /// </summary>
    internal class RecastExportDll
    {
        /// <summary>
        /// Signature the native side calls with an error message; OnErrorCall matches it.
        /// </summary>
        public delegate void LogErrorCallBack(string errorStr);

        [DllImport("PathFinding", EntryPoint = "RegisterDebugCallback")]
        public static extern bool RegisterDebugCallback(LogErrorCallBack callBack);

        [DllImport("PathFinding", EntryPoint = "LoadNavData")]
        public static extern bool LoadNavData(byte[] data);

        [DllImport("PathFinding", EntryPoint = "UnLoadNavData")]
        public static extern void UnLoadNavData();

        /// <summary>
        /// outarr and len are ref parameters, so the native call can write its results into them,
        /// while the bool return reports the outcome.
        /// </summary>
        [DllImport("PathFinding", EntryPoint = "FindNavPath")]
        public static extern bool FindNavPath(float[] start, float[] end, int                         jflag, ref IntPtr outarr,
                                              ref int len, bool isOpenRoad);

        [DllImport("PathFinding", EntryPoint = "Raycast")]
        public static extern bool Raycast(float[] start, float[] end, int jflag, ref IntPtr outarr, ref IntPtr normalDir);

        [DllImport("PathFinding", EntryPoint = "IsPosInBlock")]
        public static extern bool IsPosInBlock(float[] jpos);

        [DllImport("PathFinding", EntryPoint = "ClearIntPtr")]
        public static extern void ClearIntPtr(IntPtr pBuffer);

        [DllImport("PathFinding", EntryPoint = "IsWalkable")]
        public static extern bool IsWalkable(float[] start, int flag, bool isAbsolute);

        [DllImport("PathFinding", EntryPoint = "FindNearestPoly")]
        public static extern void FindNearestPoly(float[] start, float[] end, int flag, ref int nearRef, ref IntPtr pt);

        [DllImport("PathFinding", EntryPoint = "GetPolyHeight")]
        public static extern float GetPolyHeight(float[] point, int flag);


        [DllImport("PathFinding", EntryPoint = "SetPolyPickExtern")]
        public static extern float SetPolyPickExtern(float x, float y, float z);

        [DllImport("PathFinding", EntryPoint = "AddCylinderObstacle")]
        public static extern int AddCylinderObstacle(float[] pos, float radius, float height);

        [DllImport("PathFinding", EntryPoint = "AddBoxObstacle")]
        public static extern int AddBoxObstacle(float[] center, float[] halfExtents, float yRot);

        [DllImport("PathFinding", EntryPoint = "RemoveObstacle")]
        public static extern bool RemoveObstacle(int obstacleRef);

        [DllImport("PathFinding", EntryPoint = "UpdateObstacle")]
        public static extern void UpdateObstacle();

        /// <summary>
        /// MonoPInvokeCallback marks this static method so that ahead-of-time builds such as IL2CPP
        /// can call it from native code; the method forwards the text to Debugger.LogError.
        /// </summary>
        [MonoPInvokeCallback(typeof(LogErrorCallBack))]
        public static void OnErrorCall(string str)
        {
            Debugger.LogError(str);
        }
    }

    /// <summary>
    /// Every method is virtual. Unless overridden, each one loads nothing, returns false, 0 or -1,
    /// and sets out values to zero or null.
    /// </summary>
    public class DetourBase
    {
        internal virtual void RegisterErrorCallback()
        {
        }

        internal virtual bool Load(System.Object data)
        {
            return false;
        }

        internal virtual void UnLoad()
        {
        }

        /// <summary>
        /// The default sets corners to null, so callers must check the return value before using
        /// corners.
        /// </summary>
        internal virtual bool FindPath(IDetourSender sender, ref Vector3 start, ref Vector3 end, out List<Vector3> corners, bool isOpenRoad = false)
        {
            corners = null;
            return false;
        }

        internal virtual void SetPickExtern(float x, float y, float z)
        {
        }

        internal virtual bool HorizontalRaycast(IDetourSender sender, ref Vector3 start, ref Vector3 end, out Vector3 hit, out Vector3 tangentDir)
        {
            hit = Vector3.zero;
            tangentDir = Vector3.zero;
            return false;
        }

        internal virtual bool HorizontalRaycast(int montionAbility, ref Vector3 start, ref Vector3 end, out Vector3 hit, out Vector3 tangentDir)
        {
            hit = Vector3.zero;
            tangentDir = Vector3.zero;
            return false;
        }

        internal virtual float GetHeight(IDetourSender sender, Vector3 point)
        {
            return 0;
        }

        internal virtual bool IsPositionWalkable(IDetourSender sender, Vector3 point, bool isAbsolute = false)
        {
            return false;
        }

        internal virtual bool IsPositionWalkable(int montionAbility, Vector3 point, bool isAbsolute = false)
        {
            return false;
        }

        internal virtual bool IsPointInBlock(Vector3 point)
        {
            return false;
        }

        /// <summary>
        /// -1 is returned by default, meaning no obstacle handle was created.
        /// </summary>
        internal virtual int AddCylinderObstacle(Vector3 pos, float radius, float height)
        {
            return -1;
        }

        internal virtual int AddBoxObstacle(Vector3 center, Vector3 halfExtents, float yRot)
        {
            return -1;
        }

        internal virtual bool RemoveObstacle(int obstacleRef)
        {
            return false;
        }

        internal virtual void UpdateObstacle()
        {
        }

        /// <summary>
        /// Returns the start point unchanged unless overridden.
        /// </summary>
        internal virtual Vector3 FixStartPoint(Vector3 startPoint) => startPoint;
    }
}
