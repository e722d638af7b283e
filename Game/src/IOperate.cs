/// <summary>
/// A piece of work that an OperateQueue starts in its turn.
/// </summary>
public interface IOperate
{
    void StartOperate();
}
