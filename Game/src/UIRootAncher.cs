/*
 * Adds equal left and right insets to this RectTransform on wide screens. They are applied in
 * Awake, and also in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class UIRootAncher : MonoBehaviour {

    public float HWrate = 1.852f;
    public float TopOffsetSize = 0.05f;
    void Awake()
    {
        Reset();
    }
    void Reset () {
        // For example, 2340×1080 gives a ratio of about 2.17, above 1.852, so the inset is
        // (int)(2340 × 0.05) = 117 on each side. 1920×1080 gives about 1.78 and zero insets.
        if ((float)Screen.width / Screen.height > HWrate)
        {

            int size = Screen.width;
            // Caps the width used, so wider screens still get an inset of 117 with the default
            // rate.
            if (size > 2340)
                size = 2340;
            int offsetsize =(int)( size * TopOffsetSize);
            (this.transform.GetComponent<RectTransform>()).offsetMax = new Vector2(-offsetsize, 0);
            (this.transform.GetComponent<RectTransform>()).offsetMin = new Vector2(offsetsize, 0);
        }
        else
        {
            (this.transform.GetComponent<RectTransform>()).offsetMax =new Vector2(0,0);
            (this.transform.GetComponent<RectTransform>()).offsetMin = new Vector2(0, 0);
        }

    }
	

}
