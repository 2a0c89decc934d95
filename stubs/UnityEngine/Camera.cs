// Stand-in for the Unity engine: a camera; screen points map to world points one to one.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject found = Host.Find(go => go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera camera && camera.enabled);
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
