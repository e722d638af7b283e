/// <summary>
/// One tracking (DaDian) value: its name and value, sent as {"name":..,"value":..}, the shape the
/// other error reports send.
/// </summary>
public class DaDianInfo<TName, TValue>
{
    public TName name;
    public TValue value;

    public DaDianInfo(TName name, TValue value)
    {
        this.name = name;
        this.value = value;
    }
}
