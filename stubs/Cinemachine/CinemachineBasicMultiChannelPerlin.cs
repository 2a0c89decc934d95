// Stand-in for Cinemachine (outside the Unity engine): the camera's noise; a non-zero amplitude shakes it.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBasicMultiChannelPerlin : Behaviour
    {
        public float m_AmplitudeGain;
    }
}
