// Stand-in for the Unity engine: what a 2D ray hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform => collider.transform;
    }
}
