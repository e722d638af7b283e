/// <summary>
/// Base for room swipe handlers. SwipeLeft, SwipeRight and Update forward to the subclass hooks,
/// and EnterRoom resets the shared _IsClear flag that subclasses animate from.
/// </summary>
public abstract class BaseRoomUISwipe : ISwipeRoomUI
{
    protected bool _IsClear;

    protected float _Speed = 10f;

    protected abstract void OnSwipeLeft();

    protected abstract void OnSwipeRight();

    public abstract void OnUpdate();

    public void EnterRoom()
    {
        _IsClear = false;
    }

    public void LeaveRoom()
    {
    }

    public void SwipeLeft()
    {
        OnSwipeLeft();
    }

    public void SwipeRight()
    {
        OnSwipeRight();
    }

    public void Update()
    {
        OnUpdate();
    }
}
