using System;
using System.Collections.Generic;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Keeps one state object of each type for the running session.
	/// </summary>
	public class StateManager
	{
		private static StateManager _instance;

		public static StateManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new StateManager();
				}
				return _instance;
			}
		}

		private readonly Dictionary<Type, object> _states = new Dictionary<Type, object>();

		/// <summary>
		/// The state of that type, or null when none is set.
		/// </summary>
		public T GetState<T>() where T : class
		{
			object state;
			return _states.TryGetValue(typeof(T), out state) ? (T)state : null;
		}

		public void SetState(object state)
		{
			_states[state.GetType()] = state;
		}

		public void Clear()
		{
			_states.Clear();
		}
	}
}
