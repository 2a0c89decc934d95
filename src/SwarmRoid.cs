/*
 * Each frame it sends its NavMesh agent toward the player's current position while chasing, and
 * destroys its own object once flagged dead. Start stops the agent from rotating the object or
 * changing its up axis.
 */
using UnityEngine;
using UnityEngine.AI;

public class SwarmRoid : MonoBehaviour
{
    public enum State
    {
        chase
    }

    public State state;
    public bool dead;

    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.updateRotation = false;
        agent.updateUpAxis = false;
    }

    void Update()
    {
        // Removed once dead, so WaveSpawner stops counting it.
        if (dead)
        {
            Destroy(gameObject);
        }
        else if (state == State.chase)
        {
            agent.SetDestination(PlayerMovement.currentPosition);
        }
    }
}
