// Stand-in for the Unity engine: a listener of a UnityEvent.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
