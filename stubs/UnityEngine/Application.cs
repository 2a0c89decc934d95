// Stand-in for the Unity engine: the running player; Quit raises quitting for the host.
namespace UnityEngine
{
    public static class Application
    {
        public static event System.Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
