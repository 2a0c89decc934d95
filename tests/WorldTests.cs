/*
 * Checks the level's world pieces by moving the player, pressing keys and reading animator flags,
 * mixer parameters and Time.timeScale: the healing item, lava, interactibles, keypad, popups,
 * pause and settings menus, scene transitions and music. Mixer reads exposed parameters from
 * Level.Mixer for the lowpass and volume checks. Popup.inUI, PauseMenu.isPaused and the
 * SceneHandler flags are read as statics on their types, and some tests set those flags directly
 * to choose a path.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static float Mixer(string name)
    {
        // The success result of GetFloat is discarded; only the out value is returned.
        Level.Mixer.GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void TheHealingItemHealsAHurtPlayerOnceAndWaitsAtFullHealth()
    {
        Play.Level();
        Health player = Level.Player.GetComponent<Health>();
        // Standing on the item at full health leaves it in place; after 40 damage the same visit
        // heals to 85, plays Heal and removes the item.
        Play.MoveTo(3, 6);
        Assert.NotNull(GameObject.Find("HealingItem"));
        Play.MoveTo(0, 0);
        player.TakeDamage(40);
        Play.MoveTo(3, 6);
        Assert.Equal(85, player.currentHealth);
        Assert.True(Play.Sounding("Heal"));
        Assert.Null(GameObject.Find("HealingItem"));
    }

    [Fact]
    public void LavaBurnsThePlayerWhileInsideButNotThroughADash()
    {
        Play.Level();
        Health player = Level.Player.GetComponent<Health>();
        // Crossing the lava at (0,6) with the third argument 50 costs 5 health, and the move back
        // adds nothing more.
        Play.MoveTo(0, 6, 50);
        Assert.Equal(95, player.currentHealth, 1);
        Play.MoveTo(0, 0, 50);
        Assert.Equal(95, player.currentHealth, 1);
        Play.MoveTo(0, 3.8f, 1);
        Host.SetAxis("Vertical", 1);
        Host.Run(2);
        // Jump pressed while moving up from y=3.8 carries the player past y=8 across the lava in
        // half a second with no further loss of health.
        Host.PressButton("Jump");
        Host.RunFor(0.5f);
        Assert.True(player.transform.position.y > 8);
        Assert.Equal(95, player.currentHealth, 1);
    }

    [Fact]
    public void AnInteractibleInRangeActsOnItsKeyAndShowsItsIcon()
    {
        Play.Level();
        Interactible terminal = Play.Get<Interactible>("KeypadTerminal");
        // E pressed out of range opens no popup.
        Host.PressKey(KeyCode.E);
        Host.Run();
        Assert.Equal(0, Play.Get<Transform>("Popup").childCount);
        Play.MoveTo(-2, -3.5f);
        Assert.NotNull(terminal.transform.Find("InteractIcon(Clone)"));
        Play.MoveTo(0, 0);
        Assert.Null(terminal.transform.Find("InteractIcon(Clone)"));
        Play.MoveTo(-2, -3.5f);
        Host.PressKey(KeyCode.E);
        Host.Run();
        Assert.Equal("KeypadNote(Clone)", Play.Get<Transform>("Popup").GetChild(0).name);
        // DisableElevator clears inRange and, after a frame, the icon is removed; EnableElevator
        // then sets canInteract again.
        terminal.DisableElevator();
        Host.Run();
        Assert.False(terminal.inRange);
        Assert.Null(terminal.transform.Find("InteractIcon(Clone)"));
        terminal.EnableElevator();
        Assert.True(terminal.canInteract);
        door door = Play.Get<door>("LockedElevator");
        // door.canInteract sets both its Interactible's canInteract and the animator's can_open
        // flag.
        door.canInteract();
        Assert.True(door.inter.canInteract);
        Assert.True(door.GetComponent<Animator>().GetBool("can_open"));
    }

    [Fact]
    public void TheKeypadTakesFourDigitsAndOpensTheElevatorOnlyWithTheRightCode()
    {
        Play.Level();
        Play.Get<Popup>("Popup").loadPopup(Level.KeypadNote);
        Host.Run();
        Keypad keypad = Play.Get<Keypad>("KeypadNote(Clone)");
        // Five digits are pressed but only four are kept; a wrong code plays KeyFail and leaves
        // the input in place.
        foreach (string digit in new[] { "1", "2", "3", "4", "5" })
        {
            keypad.KeyPressed(digit);
        }
        Assert.Equal("1234", keypad.numText.text);
        keypad.EnterKey();
        Assert.True(Play.Sounding("KeyFail"));
        Assert.Equal("1234", keypad.input);
        Assert.False(Play.Get<Animator>("LockedElevator").GetBool("open"));
        for (int i = 0; i < 4; i++)
        {
            keypad.DeleteKey();
        }
        // A fifth delete on the emptied input checks that deleting from nothing does no harm.
        keypad.DeleteKey();
        foreach (char digit in "8008")
        {
            keypad.KeyPressed(digit.ToString());
        }
        // The code 8008 opens the elevator and closes the keypad, clearing inUI and restoring time
        // scale 1.
        keypad.EnterKey();
        Host.Run();
        Assert.True(Play.Get<Animator>("LockedElevator").GetBool("open"));
        Assert.True(Play.Get<AudioSource>("LockedElevator").isPlaying);
        Assert.True(Play.Sounding("KeySuccess"));
        Assert.False(Popup.inUI);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Play.Get<Transform>("Popup").childCount);
    }

    [Fact]
    public void APopupFreezesTimeAloneAndBlocksPauseUntilItsNoteCloses()
    {
        Play.Level();
        Popup popup = Play.Get<Popup>("Popup");
        Play.MoveTo(-2, 2.5f);
        Host.PressKey(KeyCode.E);
        Host.Run();
        // Loading the keypad while the note from E is open still leaves a single child, so a
        // second popup does not stack.
        popup.loadPopup(Level.KeypadNote);
        Assert.Equal(1, popup.transform.childCount);
        Assert.True(Popup.inUI);
        Assert.Equal(0, Time.timeScale);
        // Escape inside a popup does not pause, and the music lowpass sits at 500 while time is
        // frozen.
        Host.PressKey(KeyCode.Escape);
        Host.Run();
        Assert.False(PauseMenu.isPaused);
        Assert.Equal(500, Mixer("MusicLowpass"));
        popup.playSound("NoteOpen");
        Assert.True(Play.Sounding("NoteOpen"));
        // Closing the note empties the popup, restores time scale 1 and lifts the lowpass to
        // 22000.
        Play.Get<Note>("NotePopup(Clone)").CloseNote();
        Host.Run();
        Assert.Equal(0, popup.transform.childCount);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(22000, Mixer("MusicLowpass"));
    }

    [Fact]
    public void EscapePausesAndResumesAndSettingsKeepTheirVolumesAcrossScenes()
    {
        Play.Level();
        PauseMenu pause = Play.Get<PauseMenu>("PauseMenu");
        Host.PressKey(KeyCode.Escape);
        Host.Run();
        Assert.True(pause.PauseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Run();
        // The pause lowpass of 500 is only checked after one more frame.
        Assert.Equal(500, Mixer("LowpassSimple"));
        pause.Settings();
        Assert.False(pause.PauseScreen.activeSelf);
        Host.PressKey(KeyCode.Escape);
        // Escape from the settings screen needs two frames to close it and leave the game
        // unpaused.
        Host.Run(2);
        Assert.False(pause.settings.activeSelf);
        Assert.False(PauseMenu.isPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(22000, Mixer("LowpassSimple"));
        Play.Get<SettingsMenu>("PauseMenu").SetMusicVolume(0.5f);
        // A slider value of 0.5 gives 20·log10(0.5) ≈ -6.02 dB on MusicVolume.
        Assert.Equal(-6.02f, Mixer("MusicVolume"), 2);
        SceneManager.LoadScene(1);
        Host.Run();
        // The slider still reads 0.5 after LoadScene, so the music volume setting carries over to
        // the new scene.
        Assert.Equal(0.5f, Play.Get<SettingsMenu>("PauseMenu").musicSlider.value);
        Play.Get<SettingsMenu>("PauseMenu").SetMusicVolume(1);
        // Time is frozen first so that GoToMainMenu's reset to scale 1 can be seen; the quitting
        // event detects QuitGame.
        Time.timeScale = 0;
        bool quit = false;
        Application.quitting += () => quit = true;
        Play.Get<PauseMenu>("PauseMenu").QuitGame();
        Assert.True(quit);
        Play.Get<PauseMenu>("PauseMenu").GoToMainMenu();
        Assert.Equal(1, Time.timeScale);
        Play.Get<SceneHandler>("SceneHandler").changeScene();
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void ScenesOpenSaveReturnAndRespawnAtTheCheckpoint()
    {
        Play.Level();
        Play.MoveTo(0, -9);
        // Reaching (0,-9) starts the transition animation while savedscene stays 0.
        Assert.Equal(0, SceneHandler.savedscene);
        Assert.True(Play.Get<Animator>("SceneHandler").GetBool("Start"));
        Play.Get<SceneHandler>("SceneHandler").OpenScene(1);
        SceneHandler.savedscene = 1;
        Play.Get<SceneHandler>("SceneHandler").OpenSaved();
        // OpenScene and OpenSaved only start transitions; changeScene is what loads build index 1.
        Play.Get<SceneHandler>("SceneHandler").changeScene();
        Host.Run();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        SceneHandler.respawn = true;
        // With respawn set, Respawn and changeScene place the player at (5,-2) and clear the flag.
        Play.Get<SceneHandler>("SceneHandler").Respawn(1);
        GameObject.Find("SceneHandler").SendMessage("changeScene");
        Assert.Equal(new Vector3(5, -2), GameObject.Find("Player").transform.position);
        Assert.False(SceneHandler.respawn);
        SceneHandler.white = true;
        SceneManager.LoadScene(1);
        Host.Run();
        // With white set, the reloaded scene's SceneHandler animator starts disabled until
        // OpenSaved enables it.
        Assert.False(Play.Get<Animator>("SceneHandler").enabled);
        Play.Get<SceneHandler>("SceneHandler").OpenSaved();
        Assert.True(Play.Get<Animator>("SceneHandler").enabled);
        Play.Get<LevelLoader>("LevelExit").OpenScene();
        Assert.True(Play.Get<Animator>("WhiteTransition").GetBool("Start"));
        // The white transition's event message clears white, and ResetWhite clears it as well; On
        // then leads to the main menu.
        GameObject.Find("WhiteTransition").SendMessage("AWWOOOOOFEEFAAAAAA");
        Assert.False(SceneHandler.white);
        SceneHandler.white = true;
        Play.Get<SceneHandler>("SceneHandler").ResetWhite();
        Assert.False(SceneHandler.white);
        GameObject.Find("WhiteTransition").SendMessage("On");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void TheMusicPlaysItsIntroThenLoopsAndEndsWithItsOutroFading()
    {
        Play.Level();
        AudioSource music = Play.Get<AudioSource>("Music");
        Assert.Equal("Intro", music.clip.name);
        // Intro is replaced by a looping Loop clip within 1.1 s and stays on Loop.
        Host.RunFor(1.1f);
        Assert.Equal("Loop", music.clip.name);
        Assert.True(music.loop);
        Host.RunFor(3);
        Assert.Equal("Loop", music.clip.name);
        Play.Get<WaveSpawner>("WaveSpawner").EndMusic();
        // One frame after EndMusic the clip is the non-looping Outro, and within a second its
        // volume has faded below 0.8.
        Host.Run();
        Assert.Equal("Outro", music.clip.name);
        Assert.False(music.loop);
        Host.RunFor(1);
        Assert.True(music.volume < 0.8f);
    }
}
