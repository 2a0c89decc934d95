// Stand-in for the Unity engine: a 2D collider; the shapes are CircleCollider2D and BoxCollider2D.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Vector2 center => transform.position;

        internal abstract bool Contains(Vector2 point);

        /// <summary>
        /// The distance along the unit direction at which the ray enters the shape, 0 when it starts inside, or -1.
        /// </summary>
        internal abstract float Cast(Vector2 origin, Vector2 direction);

        internal abstract Vector2 Closest(Vector2 point);

        internal bool Overlaps(Collider2D other)
        {
            return other.Contains(Closest(other.center)) || Contains(other.Closest(center));
        }
    }
}
