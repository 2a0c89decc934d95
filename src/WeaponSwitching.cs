/*
 * Keeps the player's weapons as child objects and shows only the one at index selectedWeapon.
 * Ownership flags, the index and the weapon name are static, so they outlive this component; Start
 * re-creates owned weapons as children and applies the selection. Pickups add a new inactive
 * child, the scroll wheel cycles the index through the children with wraparound, and SelectWeapon
 * activates the match and reports its name to the UI. The Reset methods clear ownership and the
 * index but leave existing children in place.
 */
using UnityEngine;

public class WeaponSwitching : MonoBehaviour
{
    public GameObject rifle;
    public GameObject laser;

    GameObject laserObject;

    SetWeaponUI weaponUI;

    public AudioManager am;

    /// <summary>
    /// A child index, so its meaning depends on the order in which weapons were added.
    /// </summary>
    public static int selectedWeapon = 0;

    public static string weaponName;

    [SerializeField]
    public static bool hasRifle = false;
    public static bool hasLaser = false;
    // Start is called before the first frame update
    void Start()
    {
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        weaponUI = GameObject.Find("PlayerUI").GetComponent<SetWeaponUI>();
        if (hasRifle)
            Instantiate (rifle, transform);
        if(hasLaser)
            Instantiate(laser,transform);
        SelectWeapon();


    }

    public void PickupRifle()
    {
        if (!hasRifle)
        {
            Debug.Log("rifle equiped");
            hasRifle = true;
            // Created inactive, as the laser is, so only the selected weapon shows.
            Instantiate(rifle, transform).SetActive(false);
        }
    }

    public void PickupLaser()
    {
        if (!hasLaser)
        {
            Debug.Log("laser equiped");
            hasLaser = true;
            Instantiate(laser, transform).SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        int previousSelectedWeapon = selectedWeapon;

        if (Input.GetAxis("Mouse ScrollWheel") > 0f) {
            if (hasRifle || hasLaser) {
                // The switch sound plays only when at least one weapon is owned.
                am.Play ("GunSwitch");
            }
            // At the last child the index wraps to 0: with two children, index 1 becomes 0. With
            // no children, childCount - 1 is -1 and the index becomes 0.
            if (selectedWeapon >= transform.childCount - 1) {
                selectedWeapon = 0;
            }
            else {
                selectedWeapon++;
            }
        }

        // Scrolling down from 0 wraps to the last child.
        if (Input.GetAxis("Mouse ScrollWheel") < 0f) {
            if (hasRifle || hasLaser) {
                am.Play ("GunSwitch");
            }
            if (selectedWeapon <= 0) {
                selectedWeapon = transform.childCount - 1;
            } else {
                selectedWeapon--;
            }
        }

        if (previousSelectedWeapon != selectedWeapon)
            SelectWeapon();
    }

    void SelectWeapon() {
        int i = 0;

        // foreach over a Transform walks its direct children in order, so i counts child indices.
        foreach (Transform weapon in transform) {
            if (i == selectedWeapon) {
                weapon.gameObject.SetActive (true);
                // Instantiated weapons carry the (Clone) suffix, so that is the name passed here.
                weaponUI.setGun(weapon.gameObject.name);
                weaponName = weapon.gameObject.name;
            } else {
                weapon.gameObject.SetActive(false);
            }
            i++;
        }
    }

    /// <summary>
    /// Index 0 is restored, but SelectWeapon is not called, so the shown weapon changes only on the
    /// next switch.
    /// </summary>
    public void ResetRifle() {
        selectedWeapon = 0;
        hasRifle = false;
    }

    public void ResetLaser() {
        selectedWeapon = 0;
        hasLaser = false;
    }
}
