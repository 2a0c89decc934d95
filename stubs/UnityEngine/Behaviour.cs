// Stand-in for the Unity engine: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool enabling = value && !isEnabled;
                isEnabled = value;
                if (enabling && this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    Host.Call(behaviour, "OnEnable");
                }
            }
        }
    }
}
