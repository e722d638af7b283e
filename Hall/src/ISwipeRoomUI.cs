/*
 * Room UI contract: enter, leave, left and right swipe handlers, and update.
 */
using UnityEngine;

public interface ISwipeRoomUI
{
    void EnterRoom();
    void LeaveRoom();
    void SwipeLeft();
    void SwipeRight();
    void Update();
}
