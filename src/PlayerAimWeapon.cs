/*
 * Each frame, the child "Aim" transform is rotated toward the mouse cursor and the selected
 * weapon's sprite is adjusted to match. The sprite is fetched again every Update from
 * weaponSwitchObject's child at the static WeaponSwitching.selectedWeapon index, so a weapon
 * switch shows up on the next frame.
 */
using UnityEngine;

public class PlayerAimWeapon : MonoBehaviour
{
    private Transform aimTransform;
    private SpriteRenderer spriteRenderer;
    public Transform weaponSwitchObject;

    private WeaponSwitching weaponSwitch;

    private GameObject origin;

    private void Awake()
    {
        aimTransform = transform.Find("Aim");
        weaponSwitch = weaponSwitchObject.GetComponent<WeaponSwitching>();
    }

    void Update()
    {
        spriteRenderer = weaponSwitchObject.GetChild(WeaponSwitching.selectedWeapon).GetComponent<SpriteRenderer>();
        HandleAiming();
    }

    private void HandleAiming()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); // mouse position in world map
        Vector3 aimDirection = (mousePosition - transform.position).normalized;
        float angle = Mathf.Atan2(aimDirection.y, aimDirection.x) * Mathf.Rad2Deg;
        aimTransform.eulerAngles = new Vector3(0, 0, angle);

        Vector3 aimLocalScale = Vector3.one;

        // Angles beyond ±90 degrees point left, so the sprite is flipped vertically to stay
        // upright.
        if (angle > 90 || angle < -90)
        {
            spriteRenderer.flipY = true;
        }
        else
        {
            spriteRenderer.flipY = false;
        }

        // Some aims draw the weapon at sorting order 1, the rest at -1. Order 1 covers angles
        // above 170 and below 10, which includes every downward aim such as -45. Order -1 covers
        // upward aims between 10 and 170.
        if (angle > 170 || angle < 10)
        {
            spriteRenderer.sortingOrder = 1;
        }
        else
        {   
            spriteRenderer.sortingOrder = -1;
        }
    }
}
