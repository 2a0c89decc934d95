/*
 * Volume settings screen. The sliders start from static values that persist across scene loads,
 * and each setter writes its value to an exposed AudioMixer parameter in decibels. Escape closes
 * the screen, resumes the game and clears PauseMenu.inSettings.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    private static float maxVolume = 1;
    private static float musicVolume = 1;
    private static float sfxVolume = 1;

    public Slider maxSlider;
    public Slider musicSlider;
    public Slider sfxSlider;
    public AudioMixer audioMixer;
    public GameObject settings;
    public PauseMenu pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        maxSlider.value = maxVolume;
        musicSlider.value = musicVolume;
        sfxSlider.value = sfxVolume;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && PauseMenu.inSettings)
        {
            settings.SetActive(false);
            pauseMenu.ResumeGame();
            PauseMenu.inSettings = false;
        }
    }

    public void SetMasterVolume(float volume) {
        // 20 × log10 converts linear gain to decibels: 1 gives 0 dB, 0.5 about -6 dB, and 0.1
        // gives -20 dB.
        audioMixer.SetFloat("MasterVolume", Mathf.Log10(volume) * 20);
        maxVolume = volume;
    }

    public void SetMusicVolume(float volume)
    {
        audioMixer.SetFloat("MusicVolume", Mathf.Log10(volume) * 20);
        musicVolume = volume;
    }

    public void SetSFXVolume(float volume)
    {
        audioMixer.SetFloat("SFXVolume", Mathf.Log10(volume) * 20);
        sfxVolume = volume;
    }

}
