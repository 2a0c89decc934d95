// Stand-in for the Unity engine: an axis-aligned box collider centred on the object's position.
namespace UnityEngine
{
    /// <summary>
    /// The box ignores the transform's rotation and scale and has no offset; Unity's BoxCollider2D
    /// rotates, scales and offsets with them.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Contains(Vector2 point)
        {
            return System.Math.Abs(point.x - center.x) < size.x / 2 && System.Math.Abs(point.y - center.y) < size.y / 2;
        }

        internal override Vector2 Closest(Vector2 point)
        {
            return new Vector2(Mathf.Clamp(point.x, center.x - size.x / 2, center.x + size.x / 2),
                Mathf.Clamp(point.y, center.y - size.y / 2, center.y + size.y / 2));
        }

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            if (Contains(origin))
            {
                return 0;
            }
            float near = 0, far = float.PositiveInfinity;
            float[] from = { origin.x, origin.y }, along = { direction.x, direction.y };
            float[] low = { center.x - size.x / 2, center.y - size.y / 2 }, high = { center.x + size.x / 2, center.y + size.y / 2 };
            for (int axis = 0; axis < 2; axis++)
            {
                if (along[axis] == 0)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / along[axis], t2 = (high[axis] - from[axis]) / along[axis];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }
}
