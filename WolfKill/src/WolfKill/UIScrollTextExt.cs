/// <summary>A scrolling text whose text the room's top bar replaces (ResetText), scrolling it anew.</summary>
public class UIScrollTextExt : UIScrollText
{
    public void ResetText(string text)
    {
        SetTextStr(text);
    }
}
