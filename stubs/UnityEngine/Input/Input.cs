// Stand-in of the engine's input: no keyboard, mouse or touch screen is attached, so no key or
// button is ever pressed and there are no touches.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;

        public static int touchCount => 0;

        /// <summary>No accelerometer: the device lies still.</summary>
        public static Vector3 acceleration => Vector3.zero;

        public static float GetAxis(string axisName) => 0f;

        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");

        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;

        public static bool GetMouseButton(int button) => false;
    }
}
