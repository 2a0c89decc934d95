/*
 * Weapon firing with a shared energy charge. Update picks the Gun from the static
 * WeaponSwitching.weaponName, counts down the fire delay, refills charge and handles the laser
 * sound. Shoot, called from PlayerMovement's shooting states, fires the current gun. Pistol and
 * rifle spend a fixed fraction of charge per bullet and spawn a physics bullet at the Origin
 * object, while the laser drains charge continuously. Any shot delays recharge by 2 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Shooting : MonoBehaviour
{
    public enum Gun {
        pistol,
        rifle,
        laser
    }
    public GameObject bullet;
    public GameObject origin;
    public GameObject muzzleFlash;

    /// <summary>
    /// Energy from 0 to 1, shown on chargeUI; every change is clamped to that range.
    /// </summary>
    public float chargeFill = 1;
    public float chargeRefillSpeed = 2;
    public float bulletSpeed = 5;
    public float startingDelay = .5f;
    private float currentChargeTimer;
    private float delay;
    private float gunDamage;
    /// <summary>
    /// Each bullet costs 1/15 of a full bar, so a full charge gives about 15 shots.
    /// </summary>
    private float bulletCost = 1 / 15f;
    private string soundEffect;

    public GameObject selectedWeaponObject;
    private WeaponSwitching weaponSwitching;
    public Animator anim;
    private Camera cam;
    private LineRenderer lineRenderer;
    private float laserTimer;
    private float t;

    public AudioManager am;

    public Gun gun;

    private int weapon;
    public Image chargeUI;
    bool played;


    void Start()
    {
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        am = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        weaponSwitching = selectedWeaponObject.GetComponent<WeaponSwitching>();
        delay = 0f;
    }

    void Update()
    {
        // Looked up by tag every frame, so it follows whichever object currently carries the
        // Origin tag.
        origin = GameObject.FindWithTag("Origin");
        weapon = WeaponSwitching.selectedWeapon;
        delay -= Time.deltaTime;
        RechargeCharge();
        chargeUI.fillAmount = chargeFill;
        // Only these exact names are matched; any other weaponName keeps the previous gun.
        if (WeaponSwitching.weaponName == "Pistol")
        {
            gun = Gun.pistol;
            StopLaser();
        }
        else if (WeaponSwitching.weaponName == "Rifle(Clone)")
        {
            gun = Gun.rifle;
            StopLaser();
        }
        else if (WeaponSwitching.weaponName == "Laser(Clone)")
        {
            gun = Gun.laser;
            // The laser sound and timer run here in Update, while the charge drain happens in
            // FireLaser during the FixedUpdate shooting states.
            if (Input.GetButton("LeftClick") && chargeFill > 0)
            {
                // Checks sounds[17]'s source before playing LaserFire, so the sound is not
                // restarted every frame.
                if (!am.sounds[17].source.isPlaying)
                {
                    am.Play("LaserFire");
                }
                
                // Arms StopLaser to play a power-down sound once when firing ends.
                played = false;
                laserTimer += Time.deltaTime;

            }
            else
            {
                StopLaser();
            }
        }
    }

    /// <summary>
    /// Pistol and rifle reset their stats on every call, so startingDelay and gunDamage always
    /// match the gun being fired; the laser does not use them.
    /// </summary>
    public void Shoot()
    {
        switch (gun)
        {
            case Gun.pistol:
                startingDelay = .5f;
                gunDamage = 4;
                soundEffect = "PistolShot";
                bulletCost = 1 / 15f;
                FirePistol();
                break;
            case Gun.rifle:
                gunDamage = 2.5f;
                startingDelay = .2f;
                soundEffect = "RifleShot";
                bulletCost = 1 / 15f;
                FireRifle();
                break;
            case Gun.laser:
                FireLaser();
                break;
            default:
                break;
        }
    }

    void FirePistol()
    {
        // Fires only after the cooldown and with enough charge; with 0.05 left, below 1/15 ≈
        // 0.067, nothing happens.
        if (delay <= 0 && chargeFill >= bulletCost)
        {
            am.Play(soundEffect);
            anim.SetTrigger("fire");
            // Instantiating with a parent keeps the muzzle flash attached to origin.
            Instantiate(muzzleFlash, origin.transform);
            CinemachineShake.Instance.ShakeCamera(.6f, .175f);
            GameObject bul = Instantiate(bullet, origin.transform.position, origin.transform.rotation);
            bul.GetComponent<PlayerBullet>().damage = gunDamage;
            Rigidbody2D rb = bul.GetComponent<Rigidbody2D>();
            // An impulse sets the bullet's speed at once to bulletSpeed divided by its rigidbody
            // mass.
            rb.AddForce(origin.transform.right * bulletSpeed, ForceMode2D.Impulse);
            // Weapon index 1 adds a random sideways impulse between -2 and 2 as spread.
            if (weapon == 1)
            {
                rb.AddForce(origin.transform.up * UnityEngine.Random.Range(-2f, 2f), ForceMode2D.Impulse);
            }
            chargeFill -= bulletCost;
            chargeFill = Mathf.Clamp(chargeFill, 0, 1);
            // delay counts down in Update, which gives one pistol shot per 0.5 s or one rifle shot
            // per 0.2 s.
            delay = startingDelay;
            // Restarts the 2 s wait before RechargeCharge starts refilling.
            currentChargeTimer = 2f;
        }
    }

    void FireRifle()
    {
        if (delay <= 0 && chargeFill >= bulletCost)
        {
            am.Play(soundEffect);
            anim.SetTrigger("fire");
            Instantiate(muzzleFlash, origin.transform);
            CinemachineShake.Instance.ShakeCamera(.5f, .15f);
            GameObject bul = Instantiate(bullet, origin.transform.position, origin.transform.rotation);
            bul.GetComponent<PlayerBullet>().damage = gunDamage;
            Rigidbody2D rb = bul.GetComponent<Rigidbody2D>();
            rb.AddForce(origin.transform.right * bulletSpeed, ForceMode2D.Impulse);
            if (weapon == 1)
            {
                rb.AddForce(origin.transform.up * UnityEngine.Random.Range(-2f, 2f), ForceMode2D.Impulse);
            }
            chargeFill -= bulletCost;
            chargeFill = Mathf.Clamp(chargeFill, 0, 1);
            delay = startingDelay;
            currentChargeTimer = 2f;
        }
    }

    void FireLaser() {

        // Drains 1/5 of the bar per second of firing, so a full charge lasts about 5 s.
        chargeFill -= 1/5f * Time.deltaTime;
        chargeFill = Mathf.Clamp(chargeFill, 0, 1);
        currentChargeTimer = 2f;
        CinemachineShake.Instance.ShakeCamera(.5f, .15f);
    }

    public void RechargeCharge()
    {
        currentChargeTimer -= Time.deltaTime;
        if (currentChargeTimer <= 0)
        {
            // After the wait, refills half the bar per second, so an empty bar is full 2 s later,
            // 4 s after the last shot.
            chargeFill += .5f * Time.deltaTime;
            chargeFill = Mathf.Clamp(chargeFill, 0, 1);
        }
    }

    void rotateMouse()
    {
        Vector2 direction = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x);

    }

    /// <summary>
    /// Runs every frame the laser is not firing. played limits the power-down sound to once per
    /// burst: the weak one under 2 s of firing, the full one otherwise.
    /// </summary>
    private void StopLaser() {
        am.Stop("LaserFire");
        if (laserTimer > .01f && !played)
        {
            if (laserTimer < 2)
            {
                am.Play("LaserPowerDownWeak");
            }
            else if (laserTimer > 0)
            {
                am.Play("LaserPowerDown");
            }

        }
        played = true;
        laserTimer = 0;
    }


}
