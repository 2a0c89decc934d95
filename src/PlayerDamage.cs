/*
 * UIDamage gives hit feedback: it shakes the camera found on "CM vcam1" and fires the Damaged
 * trigger on the DamageScreen animator. Both components are looked up in Start.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{

    private Animator damage;
    public CinemachineShake cm;
    // Start is called before the first frame update
    void Start()
    {
        cm = GameObject.Find("CM vcam1").GetComponent<CinemachineShake>();
        damage = GameObject.Find("DamageScreen").GetComponent<Animator>();
    }

    public void UIDamage() {
        cm.ShakeCamera(1.5f, .25f);
        damage.SetTrigger("Damaged");
    }
}
