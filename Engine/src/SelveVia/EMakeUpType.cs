namespace SelveVia
{
    /// <summary>
    /// Makeup kind handed to RenderEffect_MakeUp as its first parameter. Names that differ only in
    /// case stand for the same kind.
    /// </summary>
    public enum EMakeUpType
    {
        EYE,
        EYEL,
        EYER,
        HAIR,
        BODY,
        FACE,
        BLUSH,
        LIPGLOSS,
        EYESHADOW,
        EYEBROW,
        EYELASHES,
        FACETEXTURE,
        EyeShell,
        Neck,
        Cheek,
        Lip,
        brow,
        head,
        makeup,
        eyemakeup,
        partBangs,
        partHair,
        Beard,
        ColorContact,
        EYELASH,
        EYELINER,
        EYESCOLOR,
        KouHong,
        LIPSTIC,
        LIP_GLOSS,
        Lipstick,
        Skin,
        YanYing,
        YunZhang,
        Eye = EYE,
        eye = EYE,
        hair = HAIR,
        body = BODY,
        blush = BLUSH,
        Eyebrow = EYEBROW,
        EyeBrow = EYEBROW,
        cheek = Cheek,
        lip = Lip,
    }
}
