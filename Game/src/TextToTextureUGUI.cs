/*
 * Renders the input field's current text into a texture of the set width and height, drawn at the
 * given offset, and puts it on outputMat when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextToTextureUGUI : MonoBehaviour 
{
    public Font fontName;
    private TextToTexture textToTexture = new TextToTexture();

    public int textSpaceGap = 5;
    public int textGap = 2;
    public Color textColor = Color.white;
    public Color backgroundColor = new Color(0, 0, 0, 0);
    public int textWidth = 0;
    public int textHeight = 0;


    public InputField inputField;
    public string text;
    public int drawOffsetX;
    public int drawOffsetY;


    public Material outputMat;
    public void UpdateNewText()
    {
        text = inputField.text;

        // Empty input returns early, so the material keeps its last texture.
        if (text == "")
            return;

        Texture2D txtTex = textToTexture.GetTextTexture(fontName, text, textWidth, textHeight,drawOffsetX,drawOffsetY, textGap, textSpaceGap, textColor, backgroundColor);
        if(outputMat!=null)
        {
            outputMat.mainTexture = txtTex;
        }
    }
}
