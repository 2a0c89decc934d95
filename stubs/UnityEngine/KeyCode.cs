// Stand-in for the Unity engine: the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        E = 101,
        Q = 113
    }
}
