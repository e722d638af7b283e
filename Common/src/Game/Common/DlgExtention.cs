/*
 * Extension methods that return an existing component of type T or add one, and that remove a
 * component at once if present.
 */
using UnityEngine;
using Component = UnityEngine.Component;

namespace Game.Common
{
	public static class DlgExtention
	{
		public static T GetOrAddComponent<T>(this Transform origin) where T : Component
		{
			var com = origin.GetComponent<T>();
			if (com == null)
			{
				com = origin.gameObject.AddComponent<T>();
			}

			return com;
		}

		public static T GetOrAddComponent<T>(this GameObject origin) where T : Component
		{
			var com = origin.GetComponent<T>();
			if (com == null)
			{
				com = origin.AddComponent<T>();
			}

			return com;
		}

		public static bool TryDestoryComponent<T>(this GameObject origin) where T : Component
		{
			var com = origin.GetComponent<T>();
			if (com != null)
			{
				// DestroyImmediate removes the component now instead of at the end of the frame;
				// the return value tells whether one was found.
				Object.DestroyImmediate(com);
				return true;
			}

			return false;
		}
	}
}
