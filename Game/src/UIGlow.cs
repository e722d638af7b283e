/*
 * Glow variant whose own Awake takes the glow camera from the first child instead of creating one.
 * Open and Close turn the effect on and off.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UIGlow : Glow
{
	void Awake()
	{
		_mainCam = GetComponent<Camera>();
		_glowCam = transform.GetChild(0).GetComponent<Camera>();
	}

	public void Open()
	{	
		enabled = true;
	}

	public void Close()
	{
		enabled = false;
	}
}
