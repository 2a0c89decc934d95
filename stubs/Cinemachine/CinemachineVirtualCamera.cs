// Stand-in for Cinemachine (outside the Unity engine): a virtual camera whose pipeline parts sit on its object.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public T GetCinemachineComponent<T>() where T : Component
        {
            return GetComponent<T>();
        }
    }
}
