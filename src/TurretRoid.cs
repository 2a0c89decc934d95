using UnityEngine;

public class TurretRoid : MonoBehaviour
{
    public enum State
    {
        idle,patrol,chase
    }

    public State state;
    public bool dead;

    LineRenderer lookLaser;

    void Start()
    {
        lookLaser = GetComponentInChildren<LineRenderer>();
    }

    void Update()
    {
        // The look laser shows from the turret to the player only while it chases and lives.
        lookLaser.enabled = state == State.chase && !dead;
        if (lookLaser.enabled)
        {
            lookLaser.SetPosition(0, transform.position);
            lookLaser.SetPosition(1, PlayerMovement.currentPosition);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
