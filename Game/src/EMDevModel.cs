/// <summary>
/// Values of AppConst.devModel: 1 is the development tool mode (app.txt's DevModel).
/// </summary>
public static class EMDevModel
{
    public const int Debug = 1;
}
