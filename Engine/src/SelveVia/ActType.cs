namespace SelveVia
{
    /// <summary>
    /// Kind of a timed act component, read back from ActTypeNameAttribute.
    /// </summary>
    public enum ActType
    {
        None,
        AnimatorAction,
        ActorEffect,
        LinkEffect,
        SceneEffect,
        SoundEffect,
        ProjectileEffect,
        VirtualCameraEffect,
    }
}
