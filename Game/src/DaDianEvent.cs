/// <summary>
/// A DaDian event that only names what happened, such as "launch".
/// </summary>
public class DaDianEvent<T>
{
    public T eventName;

    public DaDianEvent(T eventName)
    {
        this.eventName = eventName;
    }
}
