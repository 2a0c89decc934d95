/*
 * Player controller split across Unity's update loop. Update reads input into the static velocity,
 * chooses the State through fire() and the dash and death checks, and runs the stun-bomb and dash
 * cooldown icons. FixedUpdate then carries out that State with rigidbody moves and animation
 * changes. A dash lasts 0.125 s with the player collider and lava collider disabled, followed by a
 * 5 s cooldown. The stun bomb needs the static stun flag and recharges over 25 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Update chooses the state and FixedUpdate executes it. fire() never overwrites dash or die,
    /// while the other four states are recomputed from input each frame.
    /// </summary>
    public enum State
    {
        idle,
        walk,
        dash,
        idleShooting,
        walkShooting,
        die
    }
    public float speed = 5f;
    public float maxSpeed = 10f;
    public float jumpHeight = 10f;
    public float shootingTimer = 2f;

    /// <summary>
    /// Cleared when a dash ends and set again after dashCharge reaches 5 seconds.
    /// </summary>
    private bool canDash = true;
    public bool dead;
    /// <summary>
    /// Starts ready, is cleared when a bomb is thrown, and becomes ready again after 25 s of
    /// stunCharge.
    /// </summary>
    bool hasStun = true;

    public static Vector2 velocity;
    public static Vector2 currentPosition;
    public Rigidbody2D rb;
    public AudioManager audioManager;
    private CrosshairCursor cursor;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// While true, input is not read and fire() is skipped, so the state stays wherever it was.
    /// </summary>
    private bool isLocked;

    public GameObject playerUI;
    public static Vector3 pos;
    private Animator anim;
    private string currentState;
    private Shooting shooting;
    private Collider2D col;
    private float dashTimer;
    private Vector2 lastMoveDir;
    private ParticleSystem dashParticles;
    private Image dashIcon;
    private Image stunIcon;
    public SpriteRenderer stunSprite;
    public static bool stun;
    private float dashCharge;
    public GameObject stunBomb;
    private float stunCharge;
    /// <summary>
    /// Makes the dash sound play once per dash; LateUpdate clears it whenever the state is not
    /// dash.
    /// </summary>
    private bool dashed;

    public Collider2D lava;

    public State state;

    private void Awake()
    {
    }

    private void Start()
    {
        cursor = GameObject.Find("Crosshair").GetComponent<CrosshairCursor>();
        anim = transform.GetChild(0).GetComponent<Animator>();
        dashParticles = transform.GetComponentInChildren<ParticleSystem>();
        shooting = GetComponent<Shooting>();
        spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();
        dashIcon = GameObject.FindGameObjectWithTag("DashIcon").GetComponent<Image>();
        stunIcon = GameObject.FindGameObjectWithTag("StunIcon").GetComponent<Image>();
        state = State.idle;
    }
    void Update()
    {
        currentPosition = gameObject.transform.position;

        // Swaps the custom crosshair for the system cursor while a popup or the pause menu is
        // open.
        if (Popup.inUI || PauseMenu.isPaused)
        {
            if(cursor != null)
            {
                cursor.gameObject.SetActive(false);
            }
            Cursor.visible = true;
        }
        else
        {
            if (cursor != null)
            {
                cursor.gameObject.SetActive(true);
            }
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("Jump") && canDash)
        {
            state = State.dash;
        }
        // Q throws a bomb only when the ability is unlocked (stun) and charged (hasStun).
        if(Input.GetKeyDown(KeyCode.Q) && hasStun && stun) {
            Instantiate(stunBomb, transform.position, Quaternion.identity);
            hasStun = false;
        }

        pos = transform.position;
        // The die state is set before fire() runs, and fire() returns early in that state, so
        // input cannot leave it.
        if (dead)
        {
            state = State.die;
        }
        if (!isLocked)
        {
            velocity.x = Input.GetAxisRaw("Horizontal");
            velocity.y = Input.GetAxisRaw("Vertical");
            // Normalizing keeps diagonal speed equal to straight speed; (1,1) becomes about
            // (0.707, 0.707).
            velocity = velocity.normalized;
            fire();
        }
        Animate();
        // Icon fill falls from 1 to 0 as charge builds: 10 s into the 25 s recharge gives 1 - 0.4
        // = 0.6. A ready ability shows fill 0.
        float fillAmount = stunCharge / 25;
        fillAmount = 1 - fillAmount;
        if (stun)
        {
            stunIcon.enabled = true;
            stunSprite.enabled = true;
            if (hasStun)
            {
                stunIcon.fillAmount = 0;
            }
            else
            {
                stunIcon.fillAmount = fillAmount;
                stunCharge += Time.deltaTime;

                if (stunCharge >= 25)
                {
                    audioManager.Play("StunCharge");
                    hasStun = true;
                    stunCharge = 0f;
                }
            }
        }
        else
        {
            stunIcon.enabled = false;
            stunSprite.enabled =false;
        }
        // The same countdown fill is used for the 5 s dash cooldown; 2 s in gives 0.6.
        fillAmount = dashCharge / 5;
        fillAmount = 1 - fillAmount;
        if (!canDash)
        {
            dashIcon.fillAmount = fillAmount;
            dashCharge += Time.deltaTime;
            if (dashCharge >= 5)
            {
                audioManager.Play("DashCharge");
                canDash = true;
                dashCharge = 0f;
            }
        }
        else
        {
            dashIcon.fillAmount = 0;
        }
    }

    /// <summary>
    /// Stops dash particles and clears dashed on any frame that ends outside the dash state.
    /// </summary>
    private void LateUpdate()
    {
        if (state != State.dash) {

            dashed = false;
            var em = dashParticles.emission;
            em.enabled = false;
        }
    }

    /// <summary>
    /// Runs once per physics step, so Time.deltaTime read in these handlers is the fixed timestep.
    /// </summary>
    void FixedUpdate()
    {
        switch (state)
        {
            case State.idle:
                idling();
                break;
            case State.walk:
                walking();
                break;
            case State.dash:
                dashing();
                break;
            case State.idleShooting:
                idleShooting();
                break;
            case State.walkShooting:
                walkShooting(); 
                break;
            case State.die:
                dying();
                break;
            default:
                break;
        }
    }

    private void idling()
    {
        ChangeAnimationState("idle");
        if (velocity != Vector2.zero)
        {
            state = State.walk;
        }
        flip();
    }
    private void walking()
    {
        ChangeAnimationState("walk");
        move(velocity);
        if (velocity == Vector2.zero)
        {
            state = State.idle;
        }
        flip();
    }

    /// <summary>
    /// Moves for 0.125 s of physics time, which is 7 steps at Unity's default 0.02 s step (0.12
    /// after six, 0.14 after seven). The player and lava colliders stay off throughout.
    /// </summary>
    private void dashing()
    {
        ChangeAnimationState("walk");
        if (!dashed) {
            audioManager.Play("Dash");
            dashed = true;
        }

        var em = dashParticles.emission;
        em.enabled = true;
        GetComponent<Collider2D>().enabled = false;
        lava.enabled = false;
        // lastMoveDir is normalized, so the dash covers 6 × speed units per second (30 with the
        // default speed). If the player has never moved, it is zero and the dash stays in place.
        move(lastMoveDir * 1.5f * 4f);
        dashTimer += Time.deltaTime;
        if (dashTimer >= .125f) {
            dashTimer = 0;
            GetComponent<Collider2D>().enabled = true;
            lava.enabled = true;
            // The cooldown starts only when the dash finishes; Update then counts dashCharge up to
            // 5.
            canDash = false;
            state = State.walk;
        }
        flip();
    }
    private void idleShooting()
    {
        ChangeAnimationState("idle");
        mousePosition();
        shooting.Shoot();
    }
    private void walkShooting()
    {
        ChangeAnimationState("walk");
        mousePosition();
        shooting.Shoot();
        move(velocity);
    }
    private void dying() {
        ChangeAnimationState("dead");
        playerUI.GetComponent<Animator>().enabled = true;
    }

    private void flip()
    {
        if (velocity.x < 0)
        {
            spriteRenderer.flipX = false;
        }
        else if (velocity.x > 0)
        {
            spriteRenderer.flipX = true;
        }
    }
    /// <summary>
    /// Moves by velocity × speed per physics step and stores the normalized direction as the
    /// animation facing and the next dash direction.
    /// </summary>
    private void move(Vector2 velocity)
    {
        rb.MovePosition(rb.position + velocity * speed * Time.fixedDeltaTime);
        anim.SetFloat("LastMoveX", velocity.normalized.x);
        anim.SetFloat("LastMoveY", velocity.normalized.y);
        lastMoveDir = velocity.normalized;
    }

    private void Animate()
    {
        anim.SetFloat("MoveX", velocity.x);
        anim.SetFloat("MoveY", velocity.y);
    }

    /// <summary>
    /// Skips anim.Play when the state is unchanged, so the clip is not restarted every physics
    /// step.
    /// </summary>
    private void ChangeAnimationState(string newState)
    {
        if (currentState == newState) return;
        anim.Play(newState);
        currentState = newState;
    }

    /// <summary>
    /// While shooting, faces the sprite toward the cursor instead of the movement direction, using
    /// the same flipX convention as flip().
    /// </summary>
    private void mousePosition()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);

        if (direction.x <= 0)
        {
            spriteRenderer.flipX = false;
        }
        else
        {
            spriteRenderer.flipX = true;
        }
    }

    void fire()
    {
        if (state == State.die)
        {
            return;
        }
        // Order matters. Moving while holding mouse button 0 gives walkShooting. Otherwise any
        // input on the separate LeftClick axis gives idleShooting, even while moving. A dash is
        // never replaced here.
        if (Input.GetMouseButton(0) && velocity != Vector2.zero && state != State.dash)
        {
            state = State.walkShooting;
        }
        else if (Input.GetAxisRaw("LeftClick") != 0 && state != State.dash)
        {
            state = State.idleShooting;
        }
        else if (velocity != Vector2.zero && state != State.dash)
        {
            state = State.walk;
        }
        else if (state != State.dash) {
            state = State.idle;
        }
    }

    /// <summary>
    /// Zeroes the static velocity now, because Update stops reading input while locked.
    /// </summary>
    public void lockMovement()
    {
        isLocked = true;
        velocity = Vector2.zero;
    }

    public void freeMovement()
    {
        isLocked = false;
    }

    public void SetStun(bool yes) {
        stun = yes;
    }
}
