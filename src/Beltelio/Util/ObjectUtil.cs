using UnityEngine;

namespace Beltelio.Util
{
	public static class ObjectUtil
	{
		/// <summary>
		/// Clones the prefab under the parent (local position, rotation and scale kept)
		/// </summary>
		public static GameObject CloneGameObject(GameObject prefab, Transform parent)
		{
			GameObject clone = Object.Instantiate(prefab, parent);
			clone.name = prefab.name;
			return clone;
		}

		public static T CloneGameObject<T>(T prefab, Transform parent) where T : Component
		{
			return CloneGameObject(prefab.gameObject, parent).GetComponent<T>();
		}
	}
}
