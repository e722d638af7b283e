/*
 * Adds X and Y to the material's main texture offset every frame, so the scroll rate is per frame
 * and follows the frame rate.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
    {
         public Material mat;
         public float X=0;
         public float Y = 0;

        void Update()
        {
            if (mat != null)
            {
                Vector2 offset = new Vector2(mat.mainTextureOffset.x, mat.mainTextureOffset.y);
                offset.x += X;
                offset.y += Y;

                mat.mainTextureOffset = offset;
            }
        }
    }
