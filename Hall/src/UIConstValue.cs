/// <summary>
/// Holds one public string constant, a notice that a feature is still in development.
/// </summary>
public class UIConstValue
{
    public const string STR_FUNCTION_DEV = "功能开发中";

}
