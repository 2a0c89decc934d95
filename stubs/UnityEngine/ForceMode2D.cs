// Stand-in for the Unity engine: how Rigidbody2D.AddForce applies a force.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }
}
