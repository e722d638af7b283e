/*
 * Lowers the frame rate to 30 after 30 seconds without a left mouse press and raises it back to 60
 * on the next press, unless a fixed rate was set through SetRegularFrame; in Debug mode it does
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FrameListener : MonoBehaviour, IPointerClickHandler
{
    public static FrameListener inst { get; private set; }
    float currenTime = 0f;
    bool isRegular;
    private void Awake()
    {
        // The last instance to wake becomes the shared inst.
        inst = this;
    }

    public void SetRegularFrame(bool open, int frame = 30)
    {
        if (AppConst.devModel == EMDevModel.Debug) return;
        isRegular = open;
        Application.targetFrameRate = frame;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    void Update()
    {
        if (AppConst.devModel == EMDevModel.Debug) return;
        if (isRegular)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Each press restarts the idle timer.
            currenTime = 0;
            if (Application.targetFrameRate < 60)
            {
                Application.targetFrameRate = isRegular ? 30 : 60;
            }
        }
        float tempDeltaTime = Time.deltaTime;
        currenTime += tempDeltaTime;
        if (currenTime >= 30)
        {
            if (Application.targetFrameRate == 60)
            {
                Application.targetFrameRate = 30;
            }
        }
    }

}
