using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
	public class LuxuryRoomStars : MonoBehaviour
	{

		public List<GameObject> stars = new List<GameObject>();
		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		/// <summary>
		/// The first starCount stars are shown. For example 3 with five objects shows three. Zero
		/// or less hides all, and more than the list shows all.
		/// </summary>
		public void SetStarCount(int starCount)
		{
			for (int i = 0; i < stars.Count; i++)
			{
				stars[i].SetActive(i + 1 <= starCount);
			}
		}
	}
}
