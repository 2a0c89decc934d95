/*
 * Covers the main menu, walking with the axes, locking movement, the dash and its cooldown,
 * unlocking and recharging the stun bomb, and aiming with the mouse. Each test loads a scene with
 * Play.Level: scene 0 for the menu and 1 for the level. Play.Level also resets static state such
 * as pause, so each test starts unpaused. Input is fed through Host.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MainMenuPlaysTheNextSceneAndQuits()
    {
        Play.Level(0);
        bool quit = false;
        // QuitGame is detected through the Application.quitting event.
        Application.quitting += () => quit = true;
        Play.Get<MainMenu>("MainMenu").QuitGame();
        Assert.True(quit);
        Play.Get<MainMenu>("MainMenu").PlayGame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void AxesWalkThePlayerDiagonallyAtSpeedAndIdleWhenReleased()
    {
        Play.Level();
        PlayerMovement movement = Play.Get<PlayerMovement>("Player");
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", 1);
        // After one extra frame, a second of diagonal input is expected to move the player 5 /
        // sqrt 2, about 3.536, on each axis, so the combined speed is 5 rather than 5 on each
        // axis.
        Host.Run();
        Host.RunFor(1);
        Assert.Equal(PlayerMovement.State.walk, movement.state);
        Assert.Equal(5 / System.MathF.Sqrt(2), movement.transform.position.x, 3);
        Assert.Equal(5 / System.MathF.Sqrt(2), movement.transform.position.y, 3);
        // The sprite is flipped while facing right and unflipped two frames after turning left.
        Assert.True(Play.Get<SpriteRenderer>("Sprite").flipX);
        Host.SetAxis("Horizontal", -1);
        Host.Run(2);
        Assert.False(Play.Get<SpriteRenderer>("Sprite").flipX);
        Host.ClearInput();
        Host.Run(2);
        Assert.Equal(PlayerMovement.State.idle, movement.state);
    }

    [Fact]
    public void ALockedPlayerStaysUntilFreed()
    {
        Play.Level();
        PlayerMovement movement = Play.Get<PlayerMovement>("Player");
        movement.lockMovement();
        Host.SetAxis("Horizontal", 1);
        Host.Run(5);
        // Five frames of input move the locked player nowhere, and the same input moves the player
        // once freeMovement is called.
        Assert.Equal(0, movement.transform.position.x);
        movement.freeMovement();
        Host.Run(5);
        Assert.True(movement.transform.position.x > 0);
    }

    [Fact]
    public void DashPassesWithCollidersOffThenCoolsDownForFiveSeconds()
    {
        Play.Level();
        GameObject player = GameObject.Find("Player");
        // Walking right for two frames before Jump gives the dash a direction.
        Host.SetAxis("Horizontal", 1);
        Host.Run(2);
        Host.PressButton("Jump");
        Host.Run(3);
        Assert.Equal(PlayerMovement.State.dash, player.GetComponent<PlayerMovement>().state);
        // During the dash the player's collider and lava are off, and both are on again 0.125 s
        // later.
        Assert.False(player.GetComponent<Collider2D>().enabled);
        Assert.False(player.GetComponent<PlayerMovement>().lava.enabled);
        Assert.True(Play.Sounding("Dash"));
        Host.RunFor(0.125f);
        Assert.True(player.GetComponent<Collider2D>().enabled);
        Assert.True(player.GetComponent<PlayerMovement>().lava.enabled);
        Assert.Equal(PlayerMovement.State.walk, player.GetComponent<PlayerMovement>().state);
        // The dash is expected to carry the player past x = 4 (0.1 × 10 + 3).
        Assert.True(player.transform.position.x > 0.1f * 10 + 3);
        // A second Jump during the cooldown leaves the state at walk.
        Host.PressButton("Jump");
        Host.Run();
        Assert.Equal(PlayerMovement.State.walk, player.GetComponent<PlayerMovement>().state);
        Host.RunFor(2);
        // About 2 s later the icon fills 0.6 to one decimal, about 3 of 5 seconds left; at 5 s
        // DashCharge plays and the icon is empty.
        Assert.Equal(0.6f, Play.Get<Image>("DashIcon").fillAmount, 1);
        Host.RunFor(3);
        Assert.True(Play.Sounding("DashCharge"));
        Assert.Equal(0, Play.Get<Image>("DashIcon").fillAmount);
    }

    [Fact]
    public void TheStunBombDropsOnlyOnceUnlockedAndRechargesInTwentyFiveSeconds()
    {
        Play.Level();
        Host.PressKey(KeyCode.Q);
        Host.Run();
        // Q drops nothing until SetStun(true) unlocks the bomb.
        Assert.Null(GameObject.Find("StunBomb(Clone)"));
        Play.Get<PlayerMovement>("Player").SetStun(true);
        Host.PressKey(KeyCode.Q);
        Host.Run();
        GameObject bomb = GameObject.Find("StunBomb(Clone)");
        Assert.NotNull(bomb);
        Object.Destroy(bomb);
        // After the first bomb, Q drops nothing during the 10 s that follow; the icon's 0.6 fits
        // 15 of 25 s left, and by 25 s StunCharge plays with the icon at 0.
        Host.PressKey(KeyCode.Q);
        Host.RunFor(10);
        Assert.Null(GameObject.Find("StunBomb(Clone)"));
        Assert.Equal(0.6f, Play.Get<Image>("StunIcon").fillAmount, 1);
        Host.RunFor(15);
        Assert.True(Play.Sounding("StunCharge"));
        Assert.Equal(0, Play.Get<Image>("StunIcon").fillAmount);
    }

    [Fact]
    public void AimTurnsTheGunToTheMouseAndTheCrosshairGivesWayInPause()
    {
        Play.Level();
        GameObject crosshair = GameObject.Find("Crosshair");
        SpriteRenderer pistol = Play.Get<SpriteRenderer>("Pistol");
        Host.SetMouse(new Vector3(-3, 1));
        Host.Run();
        // With the player at the origin, a mouse at (-3, 1) gives atan2(1, -3) = 161.57 degrees.
        Assert.Equal(161.57f, Play.Get<Transform>("Aim").eulerAngles.z, 1);
        Assert.True(pistol.flipY);
        // Aiming left flips the pistol and puts it behind (sortingOrder -1), and aiming right puts
        // it in front (1).
        Assert.Equal(-1, pistol.sortingOrder);
        // The crosshair follows the mouse and hides the system cursor.
        Assert.Equal(new Vector3(-3, 1), crosshair.transform.position);
        Assert.False(Cursor.visible);
        Host.SetMouse(new Vector3(3, -1));
        Host.Run();
        Assert.False(pistol.flipY);
        Assert.Equal(1, pistol.sortingOrder);
        // Two frames after Escape, the pause hides the crosshair and shows the cursor again.
        Host.PressKey(KeyCode.Escape);
        Host.Run(2);
        Assert.False(crosshair.activeSelf);
        Assert.True(Cursor.visible);
    }
}
