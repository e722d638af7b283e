/// <summary>
/// The kind of asset a ResLoader asks ResourceManager for. The value picks the name table that
/// GetMapInfo looks in: 1 sprites, 2 prefabs, 3 other objects, 4 scenes; 5 shares the sprite
/// table.
/// </summary>
public enum AssetType
{
    Sprite = 1,
    Prefab = 2,
    GameObject = Prefab,
    Other = 3,
    Scene = 4,
    Texture = 5,
    Texture2D = Texture,
    SCENE = Scene,
    ModelPrefab = Prefab,
    BYTES = Other,
    BYTE_COLD = Other,
    // The main update's prefab, and the hall's resources (named by the update as "res_hall").
    MAIN = Prefab,
    RES_Hall = 6,
    // The dressing's part prefabs and its action effects.
    DlgAvatar = Prefab,
    Effect = Prefab,
    PREFAB = Prefab,
    prefab = Prefab,
    ePRefab = Prefab,
    RESOURCE_PREFAB = Prefab,
    Assets_Common_Prefab_Entity = Prefab,
    TIMELINE = Other,
    // The names WolfKill's pages load prefabs by, and the native photo picker's plain picture (0).
    GameObj = Prefab,
    GAMEOBJECT = Prefab,
    AssetBundle = Prefab,
    ePhoto = 0,
}
