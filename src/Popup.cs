/*
 * Opens one popup at a time under this transform, freezing time and setting the static inUI flag.
 * playSound forwards to AudioManager.
 */
using DialogueEditor;
using UnityEngine;

public class Popup : MonoBehaviour
{
    public AudioManager audioManager;
    public static bool inUI;
    public void loadPopup(GameObject popupPrefab) {
        if (transform.childCount <= 0) {
            Instantiate(popupPrefab, gameObject.transform);
            inUI = true;
            Time.timeScale = 0;
        }
    }

    public void playSound(string name) {
        audioManager.Play(name);
    }
}
