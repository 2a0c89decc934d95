// Stand-in for the Unity engine: a UI text; here it only keeps its string.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
