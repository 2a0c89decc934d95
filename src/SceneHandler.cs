/*
 * Scene transitions driven by animators. OpenScene, OpenAndSave and Respawn record a target and
 * fire a Start trigger, and changeScene loads either the saved index or the requested one. The
 * static white flag selects the whiteTransition animator instead of this object's own. Static
 * checkpoint and yesRespawn persist across loads, so the next scene's Awake can place the Player
 * at the checkpoint.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour
{
    public static bool respawn = false;
    public static bool yesRespawn = false;
    public static bool white;
    public bool transition = true;
    public Animator whiteTransition;
    private int sceneIndex;
    public static int savedscene = 1;
    private Animator anim;
    public bool saved;
    public static Vector3 checkpoint;

    private GameObject player;
    public GameObject checkPointObject;

    void Awake() {
        
        player = GameObject.FindGameObjectWithTag("Player");
        // A respawn requested in the previous scene is applied once here, and both static flags
        // are cleared.
        if (yesRespawn)
        {
            player.transform.position = checkpoint;
            respawn = false;
            yesRespawn = false;
        }
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        // Only one transition animator stays enabled, chosen by the static white flag.
        if (white) {
            anim.enabled = false;
        }
        else {
            whiteTransition.enabled = false;
        }
    }

    public void OpenScene(int index)
    {
        saved = false;
        sceneIndex = index;
        if (white)
        {
            whiteTransition.enabled = true;
            whiteTransition.SetTrigger("Start");
        }
        else
        {
            anim.enabled = true;
            anim.SetTrigger("Start");
        }
    }

    public void changeScene()
    {
        // saved selects the static savedscene (default 1) over sceneIndex. OpenScene clears it;
        // OpenAndSave and OpenSaved set it.
        if (saved)
        {
            SceneManager.LoadScene(savedscene);
        }
        else
        {
            SceneManager.LoadScene(sceneIndex);
        }
    }

    public void Destroy() {
        Destroy(gameObject);
    }

    public void OpenAndSave(int index)
    {
        saved = true;
        savedscene = index;
        if (white)
        {
            whiteTransition.enabled = true;
            whiteTransition.SetTrigger("Start");
        }
        else
        {
            anim.enabled = true;
            anim.SetTrigger("Start");
        }
    }

    /// <summary>
    /// In white mode this enables anim, which Start disabled, and triggers OffWhite on it, not on
    /// whiteTransition.
    /// </summary>
    public void OpenSaved() {
        saved = true;
        if (white)
        {
            anim.enabled = true;
            anim.SetTrigger("OffWhite");
        }
        else
        {
            anim.SetTrigger("Start");
        }

    }

    /// <summary>
    /// The checkpoint is stored after the transition starts. yesRespawn is set only if the static
    /// respawn flag is already true; otherwise the next scene keeps the Player's default position.
    /// </summary>
    public void Respawn(int index)
    {
        OpenScene(index);
        checkpoint = checkPointObject.transform.position;
        if (respawn) {
            yesRespawn = true;
        }
    }

    public void ResetWhite() {
        white = false;
    }
}
