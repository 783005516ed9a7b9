// Stand-in for Unity's Quaternion (engine not available here): rotation built from an angle and an axis.
using System;

namespace UnityEngine
{
    public partial struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (length == 0f)
            {
                return identity;
            }
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Rotation about z in degrees, 0 to 360 as Unity reports it.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Only the angle about z is computed, and x and y always come back as 0, even for
                // a rotation about another axis; Unity reports all three angles.
                float zDeg = (float)(Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (y * y + z * z)) * Mathf.Rad2Deg);
                if (zDeg < 0f)
                {
                    zDeg += 360f;
                }
                return new Vector3(0f, 0f, zDeg);
            }
        }
    }
}
