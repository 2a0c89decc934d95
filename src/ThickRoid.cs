/*
 * This works like SwarmRoid, but only the chase state moves it; in idle or patrol, Update leaves
 * the agent heading for its last destination.
 */
using UnityEngine;
using UnityEngine.AI;

public class ThickRoid : MonoBehaviour
{
    public enum State
    {
        idle,patrol,chase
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
