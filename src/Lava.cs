/*
 * Deals continuous damage to the player while the player's "PlayerLava" collider stays inside this
 * trigger. Health is looked up on that collider's parent object.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    public float dps = 5f;

    bool inside;
    GameObject player;

    // Update is called once per frame
    void Update()
    {
        if (inside)
        {
            // dps is multiplied by frame time, so the default 5 removes about 5 health per second.
            player.GetComponent<Health>().TakeDamage(dps * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerLava")
        {
            inside = true;
            player = collision.gameObject.transform.parent.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "PlayerLava")
        {
            inside = false;
        }
    }
}
