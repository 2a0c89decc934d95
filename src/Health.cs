/*
 * Shared hit-point component for the player, the boss and several enemy types. Flags chosen on the
 * object decide which controller it talks to. Start caches the matching controller and animator by
 * flag priority (boss, enemy, thickEnemy, swarmRoid, turretRoid, then the player setup).
 * TakeDamage and Heal clamp health to the range from 0 to maxHealth. Reaching 0 sets the matching
 * controller's dead flag, and the controller handles the death from there.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public GameObject PlayerUI;
    public bool player;
    public GameObject bossBar;
    public bool locked;

    public int maxHealth;
    public float currentHealth;
    
    public bool enemy;
    public bool boss;
    public bool thickEnemy;
    public bool swarmRoid;
    public bool turretRoid;

    Animator dmgAnim;
    ParticleSystem heal;

    AudioManager am;
    Animator hurtAnim;

    public PlayerMovement controller;
    public EnemyAgent enemyController;
    public Boss bossController;
    public ThickRoid thickEnemyController;
    public SwarmRoid swarmRoidController;
    public TurretRoid turretRoidController;


    /// <summary>
    /// The checks are an else-if chain, so an object with several flags gets only the first match.
    /// Any object with none of the enemy flags runs the player setup, which looks up AudioManager
    /// and HealEffect by name.
    /// </summary>
    private void Start()
    {
        currentHealth = maxHealth;
        if (boss) { 
            bossController = GetComponent<Boss>(); }
        else if (enemy) {
            enemyController = GetComponent<EnemyAgent>();
            dmgAnim = GetComponent<Animator>();
        }
        else if (thickEnemy)
        {
            thickEnemyController = GetComponent<ThickRoid>();
            dmgAnim = GetComponent<Animator>();
        }
        else if (swarmRoid)
        {
            swarmRoidController = GetComponent<SwarmRoid>();
            dmgAnim = GetComponent<Animator>();
        }
        else if (turretRoid)
        {
            turretRoidController = GetComponent<TurretRoid>();
            dmgAnim = GetComponent<Animator>();
        }
        else
        {
            am = GameObject.Find("AudioManager").GetComponent<AudioManager>();
            heal = GameObject.Find("HealEffect").GetComponent<ParticleSystem>();
            hurtAnim = GameObject.Find("HealEffect").GetComponent<Animator>();
            controller = GetComponent<PlayerMovement>();
        }
    }

    public void TakeDamage(float amount)
    {
        // While locked, both damage and healing are ignored.
        if (!locked)
        {
            if (player)
            {
                PlayerUI.GetComponent<PlayerDamage>().UIDamage();
                am.Play("Hurt");
            }
            else if (enemy){
                // Hitting a patrolling enemy forces it into chase, so it reacts even when the
                // player was outside its view cone.
                if (enemyController.state == EnemyAgent.State.patrol)
                {
                    enemyController.state = EnemyAgent.State.chase;
                }
                dmgAnim.SetTrigger("Hurt");
            }
            else if (thickEnemy)
            {
                if (thickEnemyController.state == ThickRoid.State.patrol)
                {
                    thickEnemyController.state = ThickRoid.State.chase;
                }
            }
            else if (turretRoid)
            {
                if (turretRoidController.state == TurretRoid.State.patrol)
                {
                    turretRoidController.state = TurretRoid.State.chase;
                }
            }


            currentHealth -= amount;
            // Health is clamped after subtraction. For example, 30 health taking 45 damage becomes
            // -15, then 0, which triggers death.
            currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
            if (currentHealth <= 0)
            {
            if (enemy)
            {
                enemyController.dead = true;
            }
            else if (boss)
            {
                bossBar.SetActive(false);
                bossController.dead = true;
            }
            else if (thickEnemy)
            {
                thickEnemyController.dead = true;
            }
            else if (swarmRoid)
            {
                swarmRoidController.dead = true;
            }
            else if (turretRoid)
            {
                turretRoidController.dead = true;
            }
            else
            {
                    // This is the fallback for any object without an enemy or boss flag, and it
                    // uses the PlayerMovement controller cached in Start.
                    controller.dead = true;
            }
            }
        }
    }

    public void Heal(float amount)
    {
        if (!locked)
        {
            // Overhealing is capped. For example, 90 + 25 with a maxHealth of 100 ends at 100.
            currentHealth += amount;
            currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
            if (player)
            {
                heal.Play();
                hurtAnim.SetTrigger("healed");
            }
        }
    }
}
