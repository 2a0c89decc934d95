// Stand-in for the Unity engine: a UI image; here it keeps its fill and colour.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }
}
