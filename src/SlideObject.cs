using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Slides in from one screen width to the side into its place.
/// </summary>
public class SlideObject : MonoBehaviour
{
	/// <summary>
	/// Direction of the move (Left: it comes in from the right)
	/// </summary>
	public enum SlideDirection
	{
		Left,
		Right,
	}

	private const float DISTANCE = 640f;
	private const float TIME = 0.25f;

	public Tweener SlideIn(SlideDirection direction)
	{
		Vector3 position = transform.localPosition;
		transform.localPosition = position + new Vector3(direction == SlideDirection.Left ? DISTANCE : -DISTANCE, 0f, 0f);
		return HOTween.To(transform, TIME, "localPosition", position);
	}
}
