/*
 * When the Player tag enters the trigger, the linked ThickRoid, TurretRoid or EnemyAgent switches
 * from idle to chase. Any other state is left alone.
 */
using UnityEngine;

public class PlayerNearDetection : MonoBehaviour
{
    public bool isThickRoid;
    public bool isTurret;
    public ThickRoid thickRoid;
    public TurretRoid turretRoid;
    public EnemyAgent controller;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Branches on whether thickRoid is assigned, not on isThickRoid. An unassigned thickRoid
        // falls through to the isTurret check and then to controller.
        if (thickRoid)
        {
            if (collision.gameObject.tag == "Player" && thickRoid.state == ThickRoid.State.idle )
            {
                thickRoid.state = ThickRoid.State.chase;
            }
        }
        else if (isTurret) {
            if (collision.gameObject.tag == "Player" && turretRoid.state == TurretRoid.State.idle)
            {
                turretRoid.state = TurretRoid.State.chase;
            }
        }
        else
        {
            if (collision.gameObject.tag == "Player" && controller.state == EnemyAgent.State.idle)
            {
                controller.state = EnemyAgent.State.chase;
            }
        }
    }
}
