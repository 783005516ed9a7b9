/*
 * Chains a callback after a coroutine: the nested routine runs to its end, then action receives
 * state.
 */
using System;
using System.Collections;

namespace Beltelio.Util
{
	public static class CoroutineUtil
	{
		/// <summary>
		/// routine を最後まで回してから action(state) を呼ぶコルーチン
		/// </summary>
		public static IEnumerator ContinueWith<T>(this IEnumerator routine, Action<T> action, T state)
		{
			yield return routine;
			action(state);
		}
	}
}
