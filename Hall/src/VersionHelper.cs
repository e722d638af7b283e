/*
 * Reads version information at runtime. It uses reflection to read public static fields of the
 * AppConst type in the loaded assembly named Game, and it compares the application version against
 * fixed version strings through HotUtils. Each getter logs its result and, on failure, returns
 * false with a fallback value.
 */
using System.Reflection;

public static class VersionHelper
{
    #region 反射

    /// <summary>
    /// Scans the assemblies loaded in the current AppDomain and returns the first whose simple name
    /// matches, or null if none does.
    /// </summary>
    private static Assembly GetAssemblyByName(string name)
    {
        var assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
        foreach (var assembly in assemblies)
        {
            if (assembly.GetName().Name == name)
                return assembly;
        }

        return null;
    }

    // 获得 Game 程序集中的 AppConst 类型里的字段
    private static FieldInfo GetGame_AppConst_Field(string fieldName)
    {
        var assm_GameDll = GetAssemblyByName("Game");
        if (assm_GameDll == null)
        {
            UnityEngine.Debug.LogError("Game程序集未找到！");
            return null;
        }

        var type_AppConst = assm_GameDll.GetType("AppConst");
        if (type_AppConst == null)
        {
            UnityEngine.Debug.LogError("AppConst类未找到！");
            return null;
        }

        // Returns null if the field is absent or is not public and static, so callers only need a
        // single null check.
        return type_AppConst.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
    }

    #endregion

    public static bool IsPublishKTV()
    {
        // Passes the running app version and "2.0.0" to HotUtils.IsVersionGreater and returns its
        // answer.
        return HotUtils.IsVersionGreater(UnityEngine.Application.version, "2.0.0");
    }

    public static bool IsPublishChorus()
    {
        return HotUtils.IsVersionGreater(UnityEngine.Application.version, "2.0.5");
    }

    public static bool GetServerVersionFull(out string outStr)
    {
        bool isSucceed = false;

        var field = GetGame_AppConst_Field("ServerVersionFull");
        if (field != null)
        {
            // Reads the static field with a null target. The string cast throws if the field holds
            // a value of another type.
            outStr = (string)field.GetValue(null);
            UnityEngine.Debug.Log("----VersionHelper::ServerVersion: " + outStr);
            isSucceed = true;
        }
        else
        {
            outStr = string.Empty;
            UnityEngine.Debug.LogError("----VersionHelper::GetServerVersionFull faild");
            isSucceed = false;
        }

        return isSucceed;
    }

    public static bool GetRemoteVersion(out int version)
    {
        bool isSucceed = false;

        var field = GetGame_AppConst_Field("RemoteVersion");
        if (field != null)
        {
            // Unboxing requires the field to hold an int. On failure, the version is set to -1.
            version = (int)field.GetValue(null);
            UnityEngine.Debug.Log($"----VersionHelper::RemoteVersion: {version}");
            isSucceed = true;
        }
        else
        {
            version = -1;
            UnityEngine.Debug.LogError("----VersionHelper::GetRemoteVersion faild");
            isSucceed = false;
        }

        return isSucceed;
    }
}
