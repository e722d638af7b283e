// Stand-in of UnityEngine.AssetBundle. A bundle is the engine's own packed format of built assets,
// which only the engine reads: a bundle file that exists opens, and holds no asset this stand-in
// can hand out, save the text asset named as the bundle (the file lists that the build writes
// are that text itself).
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0, 0);

        /// <summary>null when there is no such file, as the engine gives.</summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (!File.Exists(path)) return null;
            return new AssetBundle { name = Path.GetFileName(path), m_Path = path };
        }

        string m_Path;

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name) as T;

        public Object LoadAsset(string name) =>
            string.Equals(name, Path.GetFileName(m_Path), System.StringComparison.OrdinalIgnoreCase) ? new TextAsset(File.ReadAllBytes(m_Path)) : null;

        public void Unload(bool unloadAllLoadedObjects)
        {
            Destroy(this);
        }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }
}
