/// <summary>
/// One-shot action: the first Update marks it finished before running OnInit, so IsFinish is
/// already true during OnInit and later Updates do nothing.
/// </summary>
public abstract class ExecuteOnceAction : IAction
{
    private bool _IsInit = false;
    protected bool _IsFinish = false;
    protected abstract void OnInit();
    public bool IsFinish
    {
        get { return _IsFinish; }
    }
    public void SetFinish()
    {
        _IsFinish = true;
    }

    public void Update()
    {
        if (!_IsInit)
        {
            _IsInit = true;
            SetFinish();
            OnInit();
        }
    }

    public virtual void Dispose()
    {

    }
}
