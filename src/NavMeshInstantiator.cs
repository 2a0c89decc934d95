/*
 * Turns a disabled NavMeshAgent back on once it has stayed disabled for 0.1 seconds of frame time.
 * The timer never resets.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshInstantiator : MonoBehaviour
{

    public NavMeshAgent agent;
    float time;

    // Update is called once per frame
    void Update()
    {
        if (!agent.enabled)
        {
            time += Time.deltaTime;
            if (time >= .1f)
            {
                agent.enabled = true;
            }
        }
    }
}
