using UnityEngine.UI;

/// <summary>
/// The UI raw image the dialogs name, for textures such as video frames and 3D views.
/// </summary>
public class UIRawImage : RawImage
{
}
