/// <summary>
/// Only model is numbered. blender, texture and makeup follow as 2, 3 and 4, so inserting a member
/// shifts their values.
/// </summary>
public enum AvatarChangeType
{
    model = 1,
    blender,
    texture,
    makeup,
    Model = model,
    Blender = blender,
    Texture = texture,
    Makeup = makeup,
    MakeUp = makeup,
    Blend = blender,
}
public enum AvatarTabs
{
    /// <summary>
    /// 全身套装
    /// </summary>
    suit = 1000,
    /// <summary>
    /// 上衣
    /// </summary>
    jacket = 1001,
    /// <summary>
    /// 裤子
    /// </summary>
    pants = 1002,
    /// <summary>
    /// 鞋子
    /// </summary>
    shoe = 1003,

    /// <summary>
    /// 特效
    /// </summary>
    makeup = 2006,
    /// <summary>
    /// 脸部颜色
    /// </summary>
    face = 2007,
    /// <summary>
    /// 嘴唇颜色
    /// </summary>
    lip = 2013,

    /// <summary>
    /// 场景
    /// </summary>
    scne = 3001,
    saveCustom = 3002,


    character = 4001



}
