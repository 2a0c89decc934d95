// Stand-in for the Unity engine: a trail behind a moving object; nothing is drawn, so Clear has nothing to clear.
namespace UnityEngine
{
    public class TrailRenderer : Behaviour
    {
        public float time = 5;

        public void Clear()
        {
        }
    }
}
