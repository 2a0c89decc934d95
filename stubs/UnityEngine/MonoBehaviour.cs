// Stand-in for the Unity engine: the base of the game's scripts; the host finds their lifecycle methods by name.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }
}
