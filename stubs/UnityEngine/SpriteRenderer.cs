// Stand-in for the Unity engine: draws a sprite; here it only keeps how it would be drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
        public bool flipY;
        public int sortingOrder;
    }
}
