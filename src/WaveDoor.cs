using UnityEngine;

public class WaveDoor : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Openable()
    {
        anim.SetBool("can_open", true);
    }
}
