/// <summary>
/// Base for a frame-driven action: the first Update runs only OnInit and later calls run OnUpdate.
/// Subclasses call SetFinish to end it, and Dispose forwards to OnDispose.
/// </summary>
public abstract class BaseAction : IAction
{
    private bool _IsInit = false;
    protected bool _IsFinish = false;
    protected abstract void OnInit();
    public abstract void OnUpdate();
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
            OnInit();

            return;
        }

        OnUpdate();
    }

    public void Dispose()
    {
        OnDispose();
    }

    protected virtual void OnDispose()
    {
        
    }
}
