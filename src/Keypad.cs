/*
 * Collects up to four typed characters on a UI text field and compares them with curPassword on
 * Enter. A match opens the door, closes the note and removes the keypad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Keypad : MonoBehaviour
{
    public string input;
    public string tempInput;
    public bool onTrigger;
    public bool doorOpened;
    public bool keypadScreen;

    GameObject keypad;

    public string curPassword = "8008";

    public Text numText;
    public door door;
    Note note;

    AudioManager am;

    // Start is called before the first frame update
    void Start()
    {
        numText.text = "";
        this.door = GameObject.Find("LockedElevator").GetComponent<door>();
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        note = GetComponent<Note>();
        keypad = GameObject.Find("Keypad");
    }

    /// <summary>
    /// The key sound plays on every press, even when four characters are already entered and the
    /// press is ignored.
    /// </summary>
    public void KeyPressed(string num)
    {
        am.Play("KeyPress");
        if(input.Length < 4)
        {
            input += num;
            UpdateUI();
        }
    }

    public void DeleteKey()
    {
        am.Play("KeyPress");
        if (input.Length != 0)
        {
            // Drops the last character, and an empty input is left unchanged.
            input = input.Substring(0, input.Length - 1);
            UpdateUI();
        }
    }

    /// <summary>
    /// The keypad object, found by name in Start, is destroyed last, after the door and note have
    /// been updated.
    /// </summary>
    void UnlockDoor()
    {
        door.doorInteract();
        door.gameObject.GetComponent<AudioSource>().Play();
        note.CloseNote();
        Destroy(keypad);
    }

    void UpdateUI()
    {
        numText.text = input;
    }

    /// <summary>
    /// A wrong entry only plays the fail sound and keeps the typed characters, so the player has to
    /// delete them before retrying.
    /// </summary>
    public void EnterKey()
    {
        if (input == curPassword)
        {
            am.Play("KeySuccess");
            UnlockDoor();
        }
        else
        {
            am.Play("KeyFail");
        }
    }
}
