/*
 * For each touch that begins while isShow is true, converts its screen position through
 * TransPosition.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour
{
	public bool isShow = true;
	void Start()
	{
		
	}

	void Update()
	{
		if (!isShow) return;
		for(var i = 0; i < Input.touchCount; i++)
		{
			var touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began)
			{
				var position = TransPosition(touch.position);   
			}
		}
	}
	
	Vector3 TransPosition(Vector3  pos)
	{
		return Vector3.zero;
	}
}
