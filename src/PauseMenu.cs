/*
 * Escape toggles a pause overlay by setting Time.timeScale, and every frame the audio mixer's
 * lowpass parameters are set from the static pause and popup flags. Settings sets the static
 * inSettings flag, so Escape is ignored here until the settings screen clears it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public static bool isPaused;
    public AudioMixer am;
    public GameObject PauseScreen;
    public SceneHandler sceneHandler;
    public GameObject settings;
    public static bool inSettings;

    // Start is called before the first frame update
    void Start()
    {
        PauseScreen.SetActive(false);
        isPaused = false;
        Popup.inUI = false;


    }

    // Update is called once per frame
    void Update()
    {
        // A popup takes priority and lowers only the music lowpass to 500, leaving LowpassSimple
        // at its last value.
        if (Popup.inUI)
        {
            am.SetFloat("MusicLowpass", 500);
        }
        else if (isPaused){
            am.SetFloat("LowpassSimple", 500);
        }
        else
        {
            am.SetFloat("LowpassSimple", 22000);
            am.SetFloat("MusicLowpass", 22000);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !inSettings)
        {
            if (isPaused)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }
        }
    }

    public void PauseGame()
    {
        // Pausing is refused while a popup is open, since Popup has already frozen time.
        if (!Popup.inUI){
            Debug.Log("paused");
            PauseScreen.SetActive(true);
            Time.timeScale = 0;
            isPaused = true;
        }
    }

    public void ResumeGame()
    {
        Debug.Log("resumed");
        PauseScreen.SetActive(false);
        Time.timeScale = 1;
        isPaused = false;
    }

    public void GoToMainMenu()
    {
        // Time.timeScale persists across scene loads, so it is restored first or the next scene
        // would start frozen.
        Time.timeScale = 1;
        sceneHandler.OpenScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Settings()
    {
        inSettings = true;
        settings.SetActive(true);
        PauseScreen.SetActive(false); 
    }
}
