using UnityEngine;

public class HealingItem : MonoBehaviour
{
    public float healingValue;

    AudioManager am;

    // Start is called before the first frame update
    void Start()
    {
        am = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Matches the player by object name, not by tag.
        if(collision.name == "Player")
        {
            // The item is only used up below 100 health; otherwise it stays for later.
            if(collision.GetComponent<Health>().currentHealth < 100f)
            {
                am.Play("Heal");
                collision.GetComponent<Health>().Heal(healingValue);
                Destroy(this.gameObject);                
            }
        }
    }
}
