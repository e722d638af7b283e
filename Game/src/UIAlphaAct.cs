/*
 * After DelayTime seconds, lerps the Image's alpha from alphaBegin to alphaEnd over DurTime, then
 * holds alphaEnd. The RGB values come from the image's material colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAlphaAct : MonoBehaviour
{
    private Image mImg;
    public float DelayTime= 0;
    public float DurTime = 1;
    public float alphaBegin = 0;
    public float alphaEnd = 1;
    private float mDtm;
    private float mDtm2;
    void Update()
    {
        
        mDtm += Time.deltaTime;
        if (mDtm >= DelayTime)
        {
            if (mImg == null)
            {
                mImg = transform.GetComponent<Image>();
            }
            if (mImg != null)
            {
                // With DurTime 1, alpha is halfway between the two ends half a second after the
                // delay.
                float alpha = Mathf.Lerp(alphaBegin,alphaEnd, mDtm2/DurTime);
                mImg.color = new Color(mImg.material.color.r, mImg.material.color.g, mImg.material.color.b, alpha);
            }
            mDtm2 += Time.deltaTime;
            if (mDtm2 >= DurTime) {
                mDtm2 = DurTime;
            }
        }
    }
}
