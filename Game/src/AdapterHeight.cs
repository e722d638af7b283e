/*
 * When AppConst.offsetY is negative at Start, anchors this RectTransform to its parent's bottom
 * edge with zero inset and keeps its current height.
 */
using UnityEngine;

public class AdapterHeight : MonoBehaviour
{
    void Start()
    {
        if (AppConst.offsetY < 0)
        {
            float height = gameObject.GetComponent<RectTransform>().sizeDelta.y;
            gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, height);
        }
    }
    void Update()
    {
    }
}
