/*
 * Adds the frame time each frame and destroys its own GameObject immediately once three seconds
 * have passed.
 */
using UnityEngine;


    public class ScreenEffectLive : MonoBehaviour
    {
        private float aDt = 0;
        
        void Update ()
        {
            aDt += Time.deltaTime;

            if (aDt >= 3.0f)
                DestroyImmediate(gameObject);
        }
    }
