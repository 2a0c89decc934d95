/*
 * Lets the player trigger a configurable UnityEvent with a key while standing inside this trigger.
 * A prompt icon is spawned as a child on entry and destroyed on exit. The canInteract flag gates
 * both entry and exit.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactible : MonoBehaviour
{
    public bool inRange;
    public KeyCode interactKey;
    public UnityEvent interactAction;
    public GameObject interactIcon;
    GameObject ui;

    void Update()
    {
        if (inRange)
        {
            if (Input.GetKeyDown(interactKey))
            {
                interactAction.Invoke();
            }
        }
    }

    public bool canInteract = true;

    /// <summary>
    /// Entering while canInteract is false shows no icon. After EnableElevator, the player must
    /// leave and re-enter before inRange is set again.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && canInteract)
        {
            ui = Instantiate(interactIcon, gameObject.transform.position, Quaternion.identity, gameObject.transform);
            inRange = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && canInteract)
        {
            inRange = false;
            Destroy(ui);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void EnableElevator()
    {
        canInteract = true;
    }
    /// <summary>
    /// Clears range and removes the icon at once, so the key stops working even while the player is
    /// still inside.
    /// </summary>
    public void DisableElevator()
    {
        canInteract = false;
        inRange = false;
        Destroy(ui);
    }
}
