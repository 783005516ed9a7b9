using Beltelio.Scene;
using UnityEngine;

namespace Beltelio
{
	/// <summary>
	/// Found in the scene, or made on a new object on first use. The first instance to wake is the
	/// one, and it is initialised then.
	/// </summary>
	public class Singleton<T> : BaseScript where T : Singleton<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Object.FindObjectOfType<T>();
					if (_instance == null)
					{
						new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		public override void Awake()
		{
			base.Awake();
			if (_instance == null || _instance == this)
			{
				_instance = (T)this;
				Init();
			}
		}
	}
}
