/*
 * Drives a 2D NavMesh enemy through a per-frame state machine. Update dispatches on state: patrol
 * walks a loop of waypoints and watches for the player, chase follows the player's static position
 * and shoots, stun freezes the agent for a while, and dead plays the death animation while the
 * agent slows. Health changes state and sets dead from outside, and the dead flag becomes the dead
 * state at the end of Update. Line-of-sight checks use tagged raycast hits, where a "Walls" hit
 * ends the check. Animation calls go through ChangeAnimationState so that the Animator only
 * receives changes.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAgent : MonoBehaviour
{

    [SerializeField] public bool left = true;

    public enum State
    {
        patrol,chase,attack,dead,stun,idle
    }

    [SerializeField] private Transform target;
    public bool idle;
    public bool dropsHeal;
    public GameObject heal;
    public float speed = 0.5f;
    private float time;
    private float waitTime;
    private float stunTimer;

    public AudioSource bulletsound;

    private float viewDistance = 7.5f;
    SpriteRenderer sr;

    public bool dead;
    private float currentTime;
    public float startWaitTime = 2f;
    public float stunDuration = 2f;
    public float initialSoundTimer = 4f;

    public GameObject effect;
    public GameObject bullet;
    public AudioSource source;

    NavMeshAgent agent;
    RaycastHit2D[] ray;
    private string currentState;
    public Animator anim;

    [SerializeField] public Transform[] moveSpots;
    private int currentSpot;

    public AudioClip[] sounds;
    public AudioClip[] deathsounds;

    private float targetAngle;

    public bool burst;
    private int bullets;
    private float burstTime = 1f;

    public GameObject stunEffect;

    public State state;

    public bool active;

    private void OnEnable()
    {
        if (state == State.chase)
        {
            // The first enable comes before Start, which sets agent.
            agent = GetComponent<NavMeshAgent>();
            agent.SetDestination(PlayerMovement.currentPosition);
        }
    }
    /// <summary>
    /// Snaps the object onto the nearest NavMesh point within 100 units. It turns off agent
    /// rotation and up-axis handling so the agent moves in the 2D plane. An enemy flagged active
    /// skips patrol and starts in chase.
    /// </summary>
    void Start()
    {
        NavMeshHit closestHit;
        if (NavMesh.SamplePosition(transform.position, out closestHit, 100f, NavMesh.AllAreas))
        {
            transform.position = closestHit.position;
        }

        sr = GetComponent<SpriteRenderer>();

        waitTime = startWaitTime;
        currentSpot = 0;

        target = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponent<NavMeshAgent>();

        agent.updateRotation = false;
        agent.updateUpAxis = false;
        currentTime = initialSoundTimer;

        if (active)
        {
            state = State.chase;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The attack and idle states have no case, so an enemy in either state does nothing here
        // except play chase sounds.
        switch (state)
        {
            case State.patrol:
                patroling();
                break;
            case State.chase:
                chasing();
                break;
            case State.dead:
                dying();
                break;
            case State.stun:
                stunned();
                break;
        }

        PlaySoundEffect();


        // This runs after the switch, so the dead state first takes effect on the next frame.
        if (dead)
        {
            state = State.dead;
        }
    }

    /// <summary>
    /// At each waypoint within 1 unit, the agent stops and waits startWaitTime seconds before
    /// moving on, and it wraps to spot 0 after the last one. With three spots and the default wait,
    /// the path is 0, 1, 2, 0, with about a 2 second pause at each. The sight check uses the
    /// direction to the player only while the agent is moving at 0.1 or more, and it reaches
    /// viewDistance (7.5).
    /// </summary>
    void patroling()
    {
        Animate();
        agent.stoppingDistance = 0f;
        if (active)
        {
            state = State.chase;
        }
        if (!idle)
        {
            agent.SetDestination(moveSpots[currentSpot].position);
            if (Vector2.Distance(moveSpots[currentSpot].position, transform.position) <= 1f)
            {
                agent.speed = 0f;
                // This is true only at the last index, which is where the loop wraps back to the
                // first spot.
                if (currentSpot + 1 > moveSpots.Length - 1)
                {
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        currentSpot = 0;
                        waitTime = startWaitTime;
                    }
                }
                else
                {
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0)
                    {
                        currentSpot++;
                        waitTime = startWaitTime;
                    }
                }
            }
            else
            {
                agent.speed = 1.5f;
            }
        }

        Vector2 forward = new Vector2();

        if (agent.velocity.magnitude >= .1f)
        {
            forward = target.position - transform.position;
        }
        
        ray = Physics2D.RaycastAll(transform.position, forward, viewDistance);
        for (int i = 0; i < ray.Length; i++)
        {
            if (ray[i].collider.tag == "Walls")
            {
                return;
            }
            if (ray[i].collider.tag == "Player")
            {
                // This stores the player's direction as an angle in degrees, measured from the +x
                // axis toward +y.
                targetAngle = 90f - Mathf.Atan2(forward.normalized.x, forward.normalized.y) * Mathf.Rad2Deg;
                // The player is only noticed inside a cone within 70 degrees of the movement
                // direction, which is 140 degrees wide in total.
                if (!idle && Vector2.Angle(agent.velocity, forward) <= 70f)
                {
                    state = State.chase;
                }
            }
        }
    }
    /// <summary>
    /// The agent stops 2.5 units short of the player's last published position at speed 3.5, then
    /// shoots with either single or burst fire.
    /// </summary>
    void chasing()
    {
        Animate();
        agent.stoppingDistance = 2.5f;
        agent.speed = 3.5f;
        agent.SetDestination(PlayerMovement.currentPosition);

        if (!burst)
        {
            Fire(speed);
        }
        else
        {
            BurstFire();
        }
    }

    void dying()
    {
        ChangeAnimationState("enemyDeath");

        // Dividing by 1.05 every frame makes the speed decay geometrically. For example, 3.5
        // becomes about 3.33 after one frame, and it approaches zero without reaching it.
        agent.speed = agent.speed/1.05f;
    }

    /// <summary>
    /// The agent is held at speed 0 until stunTimer reaches stunDuration, then returns to chase,
    /// which restores speed 3.5 on its next frame. stunTimer is reset so the next stun lasts the
    /// full duration.
    /// </summary>
    void stunned()
    {
        stunEffect.SetActive(true);
        agent.speed = 0;
        stunTimer += Time.deltaTime;
        if(stunTimer >= stunDuration)
        {
            state = State.chase;
            stunEffect.SetActive(false);
            stunTimer = 0;
        }
    }
    /// <summary>
    /// Time builds up on every chase frame, even without line of sight. A bullet is spawned when an
    /// unobstructed ray hits the player and at least 0.75 s have passed since the last shot.
    /// </summary>
    void Fire(float _attackSpeed)
    {
        time += Time.deltaTime;
        Vector2 dir = target.position - transform.position;
        ray = Physics2D.RaycastAll(transform.position, dir, Mathf.Infinity);
        for (int i = 0; i < ray.Length; i++)
        {
            if (ray[i].collider.tag == "Walls")
            {
                return;
            }
            if (ray[i].collider.tag == "Player" && time >= .75f)
            {
                Instantiate(bullet, transform.position, Quaternion.identity);
                bulletsound.Play();
                time = 0;
            }
        }
    }


    /// <summary>
    /// Fires three shots 0.25 s apart and then pauses. The time counter isn't reset during the
    /// pause, so burstTime counts down its 1 s on each frame the player stays visible, and then the
    /// shot count resets.
    /// </summary>
    void BurstFire()
    {
        time += Time.deltaTime;
        Vector2 dir = target.position - transform.position;
        ray = Physics2D.RaycastAll(transform.position, dir, Mathf.Infinity);
        for (int i = 0; i < ray.Length; i++)
        {
            if (ray[i].collider.tag == "Walls")
            {
                return;
            }
            if (ray[i].collider.tag == "Player" && time >= .25f)
            {
                if (bullets < 3)
                {
                    Instantiate(bullet, transform.position, Quaternion.identity);
                    bulletsound.Play();
                    bullets++;
                    time = 0;
                }
                else
                {
                    burstTime -= Time.deltaTime;
                    if(burstTime <= 0)
                    {
                        bullets = 0;
                        burstTime = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The timer keeps running down in every state, but a clip plays only in chase. A timer that
    /// expired earlier therefore fires as soon as chase begins. The integer Random.Range excludes
    /// its upper bound, so with four clips it picks index 1, 2 or 3, and the next delay falls
    /// between 2 s and initialSoundTimer.
    /// </summary>
    void PlaySoundEffect()
    {
        currentTime -= Time.deltaTime;
        if(currentTime <= 0)
        {
            if (state == State.chase)
            {
                int clipToPlay = Random.Range(1, sounds.Length);
                source.clip = sounds[clipToPlay];
                source.Play();
                currentTime =  Random.Range(2f, initialSoundTimer);
            }
        }

    }

    void deathEffect()
    {
        source.clip = deathsounds[Random.Range(0,deathsounds.Length)];
        source.Play();
    }

    /// <summary>
    /// Spawns the optional heal pickup and the blood effect under the same parent, at this
    /// position, before removing the enemy. The Destroy call with an argument resolves to
    /// UnityEngine.Object.Destroy, not to this parameterless method.
    /// </summary>
    void Destroy()
    {
        if (dropsHeal)
        {
            GameObject h = Instantiate(heal, transform.parent);
            h.transform.position = transform.position;
        }
        GameObject bloodEffect = Instantiate(effect, transform.parent);
        bloodEffect.transform.position = transform.position;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// anim.Play is called only when the requested state differs from the last one played here. The
    /// Hurt trigger that Health sets goes to the Animator directly and is not tracked by
    /// currentState.
    /// </summary>
    void ChangeAnimationState(string newState)
    {
        if (currentState == newState)
        {
            return;
        }
        else
        {
            anim.Play(newState);
            currentState = newState;
        }
    }

    private void Animate()
    {
        if (agent.velocity != Vector3.zero)
        {
            ChangeAnimationState("enemy_walking");

        }
        else
        {
            ChangeAnimationState("enemy_idle");
        }

        // The sprite is mirrored while the agent moves in +x and faces the default way otherwise.
        if (agent.velocity.x > 0)
        {
            sr.flipX = true;
        }
        else
        {
            sr.flipX = false;
        }
    }
}
