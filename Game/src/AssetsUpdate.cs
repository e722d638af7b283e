/*
 * Shows the resource update's progress. UpdateBegin makes the panel visible and blanks its text
 * lines and bar; UpdateProgress and SetErrorText then fill them, skipping any field left
 * unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The resource update's panel: three hint lines, a progress bar and an error line.
/// </summary>
public class AssetsUpdate : MonoBehaviour
{
    public Text hintText;
    public Text hintText2;
    public Text hintText3;
    public Slider progress;
    public Text errorText;

    public void UpdateBegin()
    {
        gameObject.SetActive(true);
        // Clears values left by an earlier update run before new progress arrives.
        UpdateProgress("", "", "", 0);
        SetErrorText("");
    }

    public void UpdateProgress(string hint, string hint2, string hint3, float perc)
    {
        if (hintText != null) hintText.text = hint;
        if (hintText2 != null) hintText2.text = hint2;
        if (hintText3 != null) hintText3.text = hint3;
        // perc goes to the slider as is, so it must fall within the Slider's own min and max.
        if (progress != null) progress.value = perc;
    }

    public void SetErrorText(string text)
    {
        if (errorText != null) errorText.text = text;
    }
}

