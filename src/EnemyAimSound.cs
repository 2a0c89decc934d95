/*
 * Keeps an aggro sound in step with the aiming laser's visibility. The sound starts once when the
 * line renderer becomes enabled and stops when it is disabled.
 */
using UnityEngine;

public class EnemyAimSound : MonoBehaviour
{
    public LineRenderer lookLaser;
    public AudioSource laserAggro;
    // Update is called once per frame
    void Update()
    {
        if (lookLaser.enabled)
        {
            if (!laserAggro.isPlaying)
            {
                laserAggro.Play();
            }
        }
        else
        {
            laserAggro.Stop();
        }
    }
}
