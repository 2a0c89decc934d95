// Stand-in for the Unity engine: a circle collider around the object's position.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// The radius ignores the transform's scale; Unity multiplies it by the larger of the x and
        /// y scale.
        /// </summary>
        public float radius = 0.5f;

        internal override bool Contains(Vector2 point)
        {
            return (point - center).sqrMagnitude < radius * radius;
        }

        internal override Vector2 Closest(Vector2 point)
        {
            Vector2 offset = point - center;
            return offset.magnitude <= radius ? point : center + offset.normalized * radius;
        }

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            if (Contains(origin))
            {
                return 0;
            }
            Vector2 toCenter = center - origin;
            float along = Vector2.Dot(toCenter, direction);
            float miss = toCenter.sqrMagnitude - along * along;
            if (along < 0 || miss > radius * radius)
            {
                return -1;
            }
            return along - (float)System.Math.Sqrt(radius * radius - miss);
        }
    }
}
