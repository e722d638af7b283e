/*
 * Scales a texture size down, keeping its aspect ratio, to fit inside a maximum width and height,
 * and never scales it up.
 */
using System;
using UnityEngine;

public class UIHelper
{
	public static void ScaleToFitLimitWH(int texturedW, int texturedH, int maxW, int maxH, out float w, out float h)
	{
		var wScale = Mathf.Min(1, maxW * 1f / texturedW);
		var hScale = Mathf.Min(1, maxH * 1f / texturedH);
		double MinDeltaBetweenScale=0.0001;
		if (wScale == 1 && Math.Abs(hScale - 1) < MinDeltaBetweenScale)
		{
			w = texturedW;
			h = texturedH;
		}
		else
		{
			// Example: a 200x100 texture with a 100x100 limit gives wScale 0.5 and hScale 1, so
			// the result is 100x50.
			w = texturedW * Mathf.Min(wScale, hScale);
			h = texturedH * Mathf.Min(wScale, hScale);
		}
	}
}
