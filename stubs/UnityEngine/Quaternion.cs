// Stand-in for the Unity engine: a rotation, here only ever about the z axis (2D).
namespace UnityEngine
{
    public struct Quaternion
    {
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1 };

        public static Quaternion Euler(float x, float y, float z)
        {
            double half = z * Mathf.Deg2Rad / 2;
            return new Quaternion { z = (float)System.Math.Sin(half), w = (float)System.Math.Cos(half) };
        }

        public Vector3 eulerAngles
        {
            get
            {
                float degrees = 2 * Mathf.Atan2(z, w) * Mathf.Rad2Deg;
                return new Vector3(0, 0, (degrees % 360 + 360) % 360);
            }
        }
    }
}
