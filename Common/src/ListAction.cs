/*
 * Runs its actions in sequence: each Update advances only the first unfinished one, and the list
 * finishes once an Update finds all of them done.
 */
using System.Collections.Generic;

public class ListAction : IAction
{
    private List<IAction> _Actions = new List<IAction>();

    bool _IsFinsh = false;
    public bool IsFinish
    {
        get { return _IsFinsh; }
    }

    public ListAction AddAction(IAction action)
    {
        // Adding reopens a finished list; returning this lets calls be chained.
        _IsFinsh = false;
        _Actions.Add(action);

        return this;
    }

    public void SetFinish()
    {
        _IsFinsh = true;
    }

    public void Update()
    {
        // An empty or disposed list returns without finishing, so IsFinish stays false.
        if (_Actions == null || _Actions.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _Actions.Count; i++)
        {
            var item = _Actions[i];
            if (!item.IsFinish)
            {
                item.Update();
                return;
            }
        }

        // Reached only on an Update after the last item has finished, so finishing the list takes
        // one extra frame.
        SetFinish();
    }

    public void Clear()
    {
        if (_Actions == null || _Actions.Count == 0)
        {
            return;
        }

        _Actions.Clear();

        _IsFinsh = false;
    }

    public void Dispose()
    {
        if (_Actions == null || _Actions.Count == 0)
        {
            return;
        }

        foreach (var item in _Actions)
        {
            item.Dispose();
        }
        _Actions.Clear();
        // After Dispose, Update, Clear and Dispose treat the null list as empty and return early.
        _Actions = null;
    }
}
