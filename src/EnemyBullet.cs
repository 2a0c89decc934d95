/*
 * A projectile fired at the player's position at spawn, which moves in a straight line and reacts
 * to tagged triggers. Regular bullets destroy themselves when they hit, and boss bullets
 * deactivate so they can be reused.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float speed = 5f;
    public float bulletLife = 4f;
    public float innacuracy = 1f;
    public float damage = 20f;

    public GameObject particleEffect;
    public bool boss;

    GameObject pool;

    public Vector3 direction;

    Vector3 aim;

    TrailRenderer trail;

    /// <summary>
    /// The aim is read from the player's static position once, in Awake, so a regular bullet
    /// doesn't home. Each axis gets an independent random offset in ±innacuracy. For example, if
    /// the player is 3 right and 4 up and the offsets are zero, direction is (0.6, 0.8) and the
    /// bullet travels 5 units per second.
    /// </summary>
    private void Awake()
    {
        float px = PlayerMovement.pos.x - transform.position.x;
        float py = PlayerMovement.pos.y - transform.position.y;
        if (!boss)
        {
            aim = new Vector3(px + Random.Range(-innacuracy, innacuracy), py + Random.Range(-innacuracy, innacuracy));
        }
        else
        {
            pool = GameObject.Find("BulletPool");
        }
        direction = aim.normalized;

        trail = GetComponentInChildren<TrailRenderer>();
    }

    void Update()
    {
        // Moves the bullet speed units per second along the fixed unit direction.
        transform.position += direction * Time.deltaTime * speed;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!boss)
        {
            if (col.transform.tag == "Player")
            {
                col.transform.GetComponent<Health>().TakeDamage(damage);
                Instantiate(particleEffect, transform.position, transform.rotation);
                Destroy(gameObject);
            }
            else if (col.transform.tag == "Interactible")
            {
                // Interactible colliders let the bullet pass without being consumed.
                return;
            }
            else if (col.transform.tag == "Walls")
            {
                Instantiate(particleEffect, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        else
        {
            if (col.transform.tag == "Player")
            {
                // Clearing the trail before deactivation stops a reused bullet from drawing a
                // streak from its old position.
                trail.Clear();
                col.transform.GetComponent<Health>().TakeDamage(damage);
                Instantiate(particleEffect, transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
            else if (col.transform.tag == "Interactible")
            {
                return;
            }
            else if (col.transform.tag == "Walls")
            {
                trail.Clear();
                Instantiate(particleEffect, transform.position, transform.rotation);
                SetLength(0);
                gameObject.SetActive(false);
            }

        }
    }

    public void SetLength(float length)
    {
        trail.time = length;
    }

}
