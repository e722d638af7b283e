using UnityEngine.UI;

/// <summary>
/// The text field the hall's and WolfKill's dialogs name: the engine's InputField, as UIInputField_TMP
/// is the TextMesh Pro one.
/// </summary>
public class UIInputField : InputField
{
}
