using UnityEngine;

/// <summary>
/// Sits on a UI module's root: loads the fonts, materials, sprites and textures that the module's
/// widgets name, from ResourceManager under the module's name (which counts the module's bundles).
/// </summary>
public class ResModuleUtility : MonoBehaviour
{
    public string moduleName = "";

    public Font LoadFont(string name, bool isTry = false)
    {
        return ResourceManager.instance.LoadFont(name, moduleName, isTry);
    }

    public Material LoadMaterial(string name, bool isTry = false)
    {
        return ResourceManager.instance.LoadMaterial(name, moduleName, isTry);
    }

    public Sprite LoadSprite(string name, bool isTry = false)
    {
        return ResourceManager.instance.LoadAsset<Sprite>(name, (int)AssetType.Sprite, moduleName, isTry);
    }

    public Texture2D LoadTexture(string name, bool isTry = false)
    {
        return ResourceManager.instance.LoadAsset<Texture2D>(name, (int)AssetType.Texture, moduleName, isTry);
    }

    public Object LoadObject(string name, bool isTry = false)
    {
        return ResourceManager.instance.LoadAsset<Object>(name, (int)AssetType.Other, moduleName, isTry);
    }

    /// <summary>
    /// The prefab, or a new instance of it when instantiate is set.
    /// </summary>
    public GameObject LoadPrefab(string name, bool instantiate = false, bool isTry = false)
    {
        GameObject prefab = ResourceManager.instance.LoadAsset<GameObject>(name, (int)AssetType.Prefab, moduleName, isTry);
        return instantiate && prefab != null ? Instantiate(prefab) : prefab;
    }
}
