/*
 * Toggles the debug view when the device is shaken, in dev builds only. Each frame Update compares
 * the squared change in accelerometer reading against the squared threshold, and a shake counts
 * only once the cooldown since the last one has passed. In the editor a key press calls the same
 * handler, guarded by its own flag that Invoke resets after the cooldown. A detected shake
 * vibrates if the device supports it, shows a toast and opens or closes DlgWkDebugView.
 */
using UnityEngine;
using WolfKill;

public class WkDebugInfo : MonoBehaviour
{
    [SerializeField] private float shakeThreshold = 3f;
    [SerializeField] private float cooldownTime = 0.5f;
    [SerializeField] private bool simulateInEditor = true;
    [SerializeField] private KeyCode simulateKey = KeyCode.Space;

    [SerializeField] private float iOSThresholdMultiplier = 0.5f;
    
    private Vector3 lastAcceleration;
    private float sqrThreshold;
    private float lastShakeTime;
    private bool isCooldown;

    void Start()
    {
        lastAcceleration = Input.acceleration;

        // Squared so it can be compared with sqrMagnitude directly; the default 3 becomes 9.
        sqrThreshold = shakeThreshold * shakeThreshold;
    }

    void Update()
    {
        if (!AppConst.IS_DEV)
            return;

        Vector3 currentAccel = Input.acceleration;
        float shakeScale = (currentAccel - lastAcceleration).sqrMagnitude;
        if (shakeScale > sqrThreshold && Time.time > lastShakeTime + cooldownTime)
        {
            lastShakeTime = Time.time;
            OnShakeDetected();
        }

        // Updated every frame, so only frame-to-frame jumps count as a shake, not a steady tilt.
        lastAcceleration = currentAccel;

        if (simulateInEditor && Application.isEditor)
        {
            if (Input.GetKeyDown(simulateKey) && !isCooldown)
            {
                SimulateShake();
                isCooldown = true;
                Invoke(nameof(ResetCooldown), cooldownTime);
            }
        }
    }
    private void OpenDebugView()
    {
         // Closes the view when it is already open, otherwise opens it.
         if (DlgWkDebugView._ins.m_OnOpen)
         {
             DlgWkDebugView._ins.Close();
         }
         else
         {
             DlgWkDebugView._ins.Open();
         }
    }

    private void OnShakeDetected()
    {
        if (SystemInfo.supportsVibration)
        {
            Handheld.Vibrate();
        }
        CommonUIUtils.ShowToast("咦汪~要`摇`起来啦~");
        OpenDebugView();
    }

    private void SimulateShake()
    {
        OnShakeDetected();
    }

    private void ResetCooldown()
    {
        isCooldown = false;
    }
}
