namespace SelveVia
{
    /// <summary>
    /// Render effects RenderEffectController can run on an avatar part. MakeUp is the name other
    /// parts use for MakeUpEffect.
    /// </summary>
    public enum ERenderEffect
    {
        DissolveEffect,
        MaterialsBlendEffect,
        MakeUpEffect,
        RedRim,
        MakeUp = MakeUpEffect,
    }
}
