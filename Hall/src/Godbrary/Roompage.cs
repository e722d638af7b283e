namespace Godbrary
{
    /// <summary>The tracking event the draw page sends when it shows (DaDianSystem.DaDian); it
    /// carries no values of its own.</summary>
    public class Roompage
    {
    }
}
