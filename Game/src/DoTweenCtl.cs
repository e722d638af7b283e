/*
 * Plays the object's DOTweenAnimation each time the object is enabled and rebuilds its tween on
 * disable, ready for the next enable.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenCtl : MonoBehaviour {

	void OnEnable()
	{
		if(transform.GetComponent<DOTweenAnimation>() != null)
		{
			transform.GetComponent<DOTweenAnimation>().DOPlay();
		}
	}

	void OnDisable()
	{
		if(transform.GetComponent<DOTweenAnimation>() != null)
		{
			transform.GetComponent<DOTweenAnimation>().RecreateTween();
		}
	}
}
