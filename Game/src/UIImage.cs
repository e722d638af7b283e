/// <summary>
/// The UI image every dialog names: the CustomUIImage (its log lines already say "UIImage"), whose
/// SetSprite loads a sprite by name.
/// </summary>
public class UIImage : CustomUIImage
{
}
