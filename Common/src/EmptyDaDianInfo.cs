/// <summary>
/// What a tracking point (DaDian) reports when its page gives no information of its own.
/// </summary>
public class EmptyDaDianInfo
{
}
