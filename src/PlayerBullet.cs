/*
 * A player projectile that expires after lifeTime seconds and reacts to trigger hits by tag.
 * Interactible objects are passed through. Walls and Enemy hits spawn particleEffect with the
 * matching clip on its bulletAudioSource and destroy the bullet, and enemies also take damage
 * through Health. Other tags are ignored and the bullet keeps flying.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public AudioClip enemyHit;
    public AudioClip wallHit;
    public GameObject source;
    public float lifeTime;
    public float damage;
    public GameObject particleEffect;
    private Vector3 dir;
    void Awake()
    {
        
    }

    void Update()
    {
        // lifeTime is decremented in place, so its inspector value is the lifespan in seconds.
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0) {
            Destroy(gameObject);
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
            if (col.transform.tag == "Interactible") {
                return;
            }
            if (col.transform.tag == "Walls") {
                GameObject particle = Instantiate(particleEffect, transform.position, transform.rotation);
                particle.GetComponent<bulletAudioSource>().clip = wallHit;
                Destroy(gameObject);
            }

            if (col.transform.tag == "Enemy")
            {
                GameObject particle = Instantiate(particleEffect, transform.position, transform.rotation);
                particle.GetComponent<bulletAudioSource>().clip = enemyHit;
                col.transform.GetComponent<Health>().TakeDamage(damage);
                Destroy(gameObject);
            }
    }



}
