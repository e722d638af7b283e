namespace SelveVia
{
    /// <summary>
    /// Slot of an avatar part. The parts name some slots in more than one spelling; those stand for
    /// the same slot.
    /// </summary>
    public enum EAvatarPartType
    {
        NONE,
        HEAD,
        HAIR,
        BODY,
        FACE,
        Eye,
        EYEBROW,
        EYELASH,
        BEARD,
        Shoe,
        Weapon,
        Self,
        ALLBODY,
        AVATAR_FECE,
        AvatarPart_Body,
        CHARACTER,
        ROLE,
        None = NONE,
        Head = HEAD,
        Body = BODY,
        Face = FACE,
    }
}
