using UnityEngine;

public class Note : MonoBehaviour
{
    /// <summary>
    /// Closes the popup that Popup.loadPopup opened: time runs again and the note is removed.
    /// </summary>
    public void CloseNote()
    {
        Popup.inUI = false;
        Time.timeScale = 1;
        Destroy(gameObject);
    }
}
