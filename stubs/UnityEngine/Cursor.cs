// Stand-in for the Unity engine: the system mouse cursor.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible = true;
    }
}
