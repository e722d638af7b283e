/// <summary>
/// Contract for a per-frame step that reports and can force completion.
/// </summary>
public interface IAction
{
    bool IsFinish { get; }
    void SetFinish();
    void Update();
    void Dispose();
}
