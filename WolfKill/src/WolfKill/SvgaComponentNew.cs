/// <summary>The SVGA player component WolfKill's icons name; it plays as SvgaComponent does.</summary>
public class SvgaComponentNew : SvgaComponent
{
}
