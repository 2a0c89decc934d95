using UnityEngine;

public class door : MonoBehaviour
{
    private Animator anim;
    public Interactible inter;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void doorInteract() {
        anim.SetBool ("open",true);
    }

    /// <summary>
    /// Enables interaction and sets can_open together. doorInteract only sets open.
    /// </summary>
    public void canInteract() {
        inter.canInteract = true;
        anim.SetBool ("can_open",true);
    }
}
