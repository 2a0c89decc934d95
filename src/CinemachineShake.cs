/*
 * Shakes the virtual camera: ShakeCamera sets the noise amplitude and a countdown, and Update
 * lowers the countdown by scaled time, zeroing the amplitude once it runs out. Awake stores the
 * last awakened instance in Instance.
 */
using Cinemachine;
using UnityEngine;

public class CinemachineShake : MonoBehaviour
{
    public static CinemachineShake Instance { get; private set; }

    private CinemachineBasicMultiChannelPerlin perlin;
    private float shakeTimer;

    private void Awake()
    {
        Instance = this;
        perlin = GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    /// <summary>
    /// Shakes at intensity for time seconds of scaled time, then stops.
    /// </summary>
    public void ShakeCamera(float intensity, float time)
    {
        perlin.m_AmplitudeGain = intensity;
        shakeTimer = time;
    }

    void Update()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            // A later ShakeCamera call restarts the timer, so its intensity and time win.
            if (shakeTimer <= 0)
            {
                perlin.m_AmplitudeGain = 0f;
            }
        }
    }
}
