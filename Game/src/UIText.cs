/// <summary>
/// The UI text every dialog names: the UIEmojiText2 (its log lines already say "UIText"), whose
/// SetText shows a localized text with emoji.
/// </summary>
public class UIText : UIEmojiText2
{
}
