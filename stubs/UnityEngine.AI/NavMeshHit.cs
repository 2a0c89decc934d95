// Stand-in for the Unity engine: a point found on the NavMesh.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }
}
