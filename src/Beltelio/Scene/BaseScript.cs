using UnityEngine;

namespace Beltelio.Scene
{
	/// <summary>
	/// Format clears what Init set up; both are called by whoever owns the object.
	/// </summary>
	public class BaseScript : MonoBehaviour
	{
		/// <summary>
		/// OnDestroy を通ったかどうか
		/// </summary>
		public bool isDestroiedObject { get; private set; }

		public virtual void Awake()
		{
		}

		public virtual void Init()
		{
		}

		public virtual void Format()
		{
		}

		public virtual void OnDestroy()
		{
			isDestroiedObject = true;
		}
	}
}
