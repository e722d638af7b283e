/*
 * An immediate-mode debug panel that drives the TextToTexture helper from three buttons. One
 * button measures the text with the chosen font and gaps, one fetches the font's texture, and one
 * renders the text into a new texture, which also goes on outputMat when that is set. OnGUI runs
 * for every GUI event, so results are kept in fields and redrawn each time until a button press
 * replaces them.
 */
using UnityEngine;

public class TextToTextureGUI : MonoBehaviour 
{
    public Font fontName;
    public int textSpaceGap = 5;
    public int textGap = 2;
    public Color textColor = Color.white;
    public Color backgroundColor = new Color(0, 0, 0, 0);
    public int textWidth = 0;
    public int textHeight = 0;

    private TextToTexture textToTexture = new TextToTexture();
    private int w = 0;
    private int h = 0;
    private int y = 0;
    private int l = 0;
    [Multiline]
    public string text;
    public Material outputMat;
    private Texture2D fontTexture;
    private Texture2D textTexture;
    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 300, 100), "Text:" + text);

        if (GUI.Button(new Rect(10, 150, 120, 35), "Get Text Size"))
        {
            // The four out values are kept in fields; y is filled but never shown.
            textToTexture.CalculateTextSize(fontName, text, textGap, textSpaceGap, null,out w, out h,out l,out y);
        }
        // Shows zeros until the size button has been pressed once.
        GUI.Label(new Rect(150, 155, 650, 35), "Size Width:" + w.ToString() + " Height:" + h.ToString() + " Line Height:" + l.ToString());

        if (GUI.Button(new Rect(10, 190, 120, 35), "Get Font Texture"))
        {
            fontTexture = textToTexture.GetFontTexture(fontName);
        }

        if (GUI.Button(new Rect(10, 240, 120, 35), "Start Convert"))
        {
            textTexture = textToTexture.GetTextTexture(fontName, text, textGap, textSpaceGap, textColor, backgroundColor);
            if(outputMat!=null)
                outputMat.mainTexture = textTexture;
        }
        
        if (textTexture!=null)
        {
            GUI.DrawTexture(new Rect(10, 300, textTexture.width, textTexture.height), textTexture);
        }

        if (fontTexture != null)
        {
            // Drawn at the texture's own size against the right edge of the screen, with a 10
            // pixel margin.
            GUI.DrawTexture(new Rect(Screen.width - fontTexture.width - 10, 10, fontTexture.width, fontTexture.height), fontTexture);
        }
    }
}
