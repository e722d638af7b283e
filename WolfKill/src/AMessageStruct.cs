/// <summary>
/// Two values sent as one JSON message through AMessageEvent (the avatar show's lights message),
/// under the names its reader takes (DirectLightManagerData: the lights' tags, then on or off).
/// </summary>
public class AMessageStruct<T1, T2>
{
    public T1 lightList;
    public T2 isEnable;

    public AMessageStruct(T1 value1, T2 value2)
    {
        lightList = value1;
        isEnable = value2;
    }
}
