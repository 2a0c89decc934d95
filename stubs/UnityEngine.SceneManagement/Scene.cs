// Stand-in for the Unity engine: a loaded scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }
}
