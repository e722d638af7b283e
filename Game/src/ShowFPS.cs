/*
 * Measures frames per second over real-time windows of updateInterval seconds and writes the
 * result, together with the target frame rate, to uitxt each frame.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames = 0;
    private float currFPS;
    public UIText uitxt;
    public static bool ms_isShowFps;

    // Use this for initialization
    void Start () {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        
        if(uitxt != null)
            uitxt.text = "";
    }
	
    // Update is called once per frame
    void Update ()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) 
        {
            // For example, 30 frames in 0.5 s give 60. Real time is used, so the time scale does
            // not affect the result.
            currFPS = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
        
        if(uitxt != null)
            uitxt.text =  "FPS:" + currFPS.ToString("f2") + "/" + Application.targetFrameRate.ToString();
    }
}
