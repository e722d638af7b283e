/*
 * Runs a callback once on the first Update, passing itself, and finishes at once; a null callback
 * just finishes.
 */
using System;

public class ExecuteAction : BaseAction
{
    private readonly Action<IAction> _Action = null;

    public ExecuteAction(Action<IAction> action)
    {
        _Action = action;
    }

    protected override void OnInit()
    {
        _Action?.Invoke(this);
        SetFinish();
    }

    public override void OnUpdate()
    {
    }
}
