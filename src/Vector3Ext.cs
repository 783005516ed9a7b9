/*
 * Vector3 helpers: a 2D rotation about the Z axis that faces a target, and per-component
 * truncation to a number of decimals.
 */
using UnityEngine;
using System;

/// <summary>
/// Vector3の拡張メソッド
/// </summary>
public static class Vector3Ext
{
    /// <summary>
    /// Rotates so the forward axis points at target in the XY plane. For example, with forward up,
    /// self at the origin and target (1,1), atan2 gives 45°, and subtracting 90° yields -45° about
    /// Z.
    /// </summary>
    public static Quaternion LookAt2D(this Vector3 self, Vector3 target,
        Vector2 forward)
    {
        float baseDir = GetForwardDiffPoint(forward);
        Vector3 diff = target - self;
        float calcDir = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        return Quaternion.AngleAxis(calcDir - baseDir, Vector3.forward);
    }
    
    private static float GetForwardDiffPoint(Vector2 forward)
    {
        // Uses exact equality, so any forward other than exactly up is treated as right (0°).
        if (forward.Equals(Vector2.up))
        {
            return 90f;
        }
        else if (forward.Equals(Vector2.right))
        {
            return 0f;
        }
        else
        {
            return 0f;
        }
    }

	/// <summary>
	/// 小数点以下を切り捨て
	/// </summary>
	/// <param name='self'>
	/// Self.
	/// </param>
	/// <param name='point'>
	/// 何位まで表示するか.
	/// </param>
	public static Vector3 FloorDecimalPoint(this Vector3 self, int point)
	{
		// With point 2, digit is 100: 1.239 becomes 1.23, and -1.231 becomes -1.24 because Floor
		// rounds down. A point of 0 or less floors to whole numbers.
		int  digit = point > 0 ? (int)Mathf.Pow(10, point) : 1;
        return new Vector3(Mathf.Floor(self.x * digit) / digit,
						 Mathf.Floor(self.y * digit) / digit,
						 Mathf.Floor(self.z * digit) / digit);
	}
}
