// Stand-in for the Unity engine: game time, advanced by the host a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale = 1;

        internal static float unscaledTime;
    }
}
