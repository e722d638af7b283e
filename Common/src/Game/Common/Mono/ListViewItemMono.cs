/*
 * A list item behaviour that rebuilds its layout in a coroutine when it starts and again on
 * request. IsOK turns true only at the end of the frame after the first rebuild.
 */
using System.Collections;

using UnityEngine;

namespace Game.Common.Mono
{
	public class ListViewItemMono:MonoBehaviour
	{
		public int Index;
		public UnityEngine.UI.LayoutGroup mGroup;

		bool mIsOk;

		Coroutine mCoro;
		void Awake()
		{
			mGroup = transform.GetComponent<UnityEngine.UI.LayoutGroup>();
			if (mGroup == null)
			{
				mGroup = gameObject.AddComponent<UnityEngine.UI.LayoutGroup>();
			}
			
		}

		void Start()
		{

			mCoro = StartCoroutine(Rebuild());


		}

		public void UpdateRebuild()
		{
			mCoro = StartCoroutine(Rebuild());
		}

		void Update()
		{

		}

		/// <summary>
		/// Hook for subclasses; it runs before the forced layout rebuild.
		/// </summary>
		public virtual void DoRebuild()
		{

		}

		IEnumerator Rebuild()
		{
			DoRebuild();
			if (mGroup != null)
			{
				// Rebuilds the layout of this item's RectTransform at once, so its size is current
				// before the frame ends.
				UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(this.transform as RectTransform);
			}

			yield return new WaitForEndOfFrame();
			mIsOk = true;

		}

		public bool IsOK()
		{
			return mIsOk;
		}
	}

	/// <summary>
	/// Data for one list entry: its indices, its size and its transform.
	/// </summary>
	public class ListViewIrregularItem
	{
		public int Index;

		public int ModelIndex;

		public Vector2 Size;

		public Transform Trs;
	}
}
