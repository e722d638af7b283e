/// <summary>
/// Contract with two calls, Open and Close, taking and returning nothing.
/// </summary>
public interface IH5Loading
{
    void Open();
    void Close();
}
