using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's level afresh, with the static state a new game starts with.
/// </summary>
public static class Play
{
    public static void Level(int scene = 1)
    {
        Random.InitState(1);
        Host.ClearInput();
        Time.timeScale = 1;
        WeaponSwitching.selectedWeapon = 0;
        WeaponSwitching.hasRifle = WeaponSwitching.hasLaser = false;
        PlayerMovement.stun = PauseMenu.isPaused = PauseMenu.inSettings = Popup.inUI = false;
        SceneHandler.white = SceneHandler.respawn = SceneHandler.yesRespawn = false;
        global::Level.Register();
        SceneManager.LoadScene(scene);
        Host.Run();
    }

    /// <summary>
    /// Puts the player at (x, y) and runs frames, so the triggers see it there.
    /// </summary>
    public static void MoveTo(float x, float y, int frames = 2)
    {
        global::Level.Player.transform.position = new Vector3(x, y);
        Host.Run(frames);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Sounding(string name)
    {
        return System.Array.Find(Get<AudioManager>("AudioManager").sounds, s => s.name == name).source.isPlaying;
    }
}
