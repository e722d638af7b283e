/// <summary>
/// Which sides OutLineEx draws its outline on: one side, four copies or eight.
/// </summary>
public enum OutLineType
{
    OutLine4,
    OutLine8,
    OutLineLeft,
    OutLineRight,
    OutLineTop,
    OutLineDown,
}

/// <summary>
/// The return key the native keyboard shows for UIInputField_TMP; its name is sent as the key's
/// word, and defaults sends none.
/// </summary>
public enum KeyboradReturnType
{
    defaults,
    changeLine,
}

/// <summary>
/// The pass of Glow's compose material that blends the glow onto the image.
/// </summary>
public enum BlendMode2
{
    Additive = 0,
}
