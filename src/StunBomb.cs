using UnityEngine;

public class StunBomb : MonoBehaviour
{
    private bool stepped;

    private void FixedUpdate()
    {
        // Removed on the physics step after the one that reported what its trigger reaches.
        if (stepped)
        {
            Destroy(gameObject);
        }
        stepped = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        EnemyAgent enemy = collision.GetComponent<EnemyAgent>();
        if (enemy && !enemy.dead)
        {
            enemy.state = EnemyAgent.State.stun;
        }
    }
}
