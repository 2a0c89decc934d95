// Stand-in for the Unity engine: a UI slider; here it only keeps its value.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}
