/*
 * Moves its transform in local space between the stored in position and that position plus the out
 * offset, either at once or by a HOTween tween of _time seconds, then calls back. Each slide kills
 * the previous tween first, so two slides never move the object together.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

namespace Beltelio.Game
{
	/// <summary>
	/// Slides between its place (set by Setup; zero until then) and that place moved by the out
	/// offset, then calls back.
	/// </summary>
	public class SlideInOutObject : MonoBehaviour
	{
		/// <summary>
		/// With this default, the out place lies 1000 units below the in place.
		/// </summary>
		[SerializeField] private Vector3 _outOffset = new Vector3(0f, -1000f, 0f);
		[SerializeField] private float _time = 0.3f;

		private Vector3 _inPosition;
		private Tweener _tweener;

		public void Setup(Vector3 inPosition)
		{
			_inPosition = inPosition;
		}

		public void SlideIn(bool isImmediate, Action onComplete = null)
		{
			Slide(_inPosition, isImmediate, onComplete);
		}

		public void SlideOut(bool isImmediate, Action onComplete = null)
		{
			Slide(_inPosition + _outOffset, isImmediate, onComplete);
		}

		private void Slide(Vector3 position, bool isImmediate, Action onComplete)
		{
			if (_tweener != null)
			{
				_tweener.Kill();
			}
			if (isImmediate)
			{
				transform.localPosition = position;
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}
			_tweener = HOTween.To(transform, _time, new TweenParms().Prop("localPosition", position).OnComplete(() =>
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}));
		}
	}
}
