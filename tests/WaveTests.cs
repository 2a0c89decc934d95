/*
 * Runs the wave spawner through its announced and demo starts, clears each wave with KillAll, and
 * checks the door, alarm and music messages it handles. Banner animation events are not waited
 * for; the tests send ActivationFinished and SpawnNextWave by hand with SendMessage, so spawning
 * moves on only once those arrive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaveTests
{
    /// <summary>
    /// Kills what the spawner counts: swarm enemies through their Health, the others as their death events do.
    /// </summary>
    static void KillAll(WaveSpawner spawner)
    {
        foreach (GameObject enemy in spawner.totalEnemies)
        {
            if (enemy.name == "SwarmRoid(Clone)")
            {
                // Five damage is enough to end a swarm enemy, as the empty-list check below
                // confirms.
                enemy.GetComponent<Health>().TakeDamage(5);
            }
            else
            {
                Object.Destroy(enemy);
            }
        }
        // Object.Destroy takes effect after the frame, so four frames are run before the list is
        // expected to be empty.
        Host.Run(4);
        Assert.Empty(spawner.totalEnemies);
    }

    [Fact]
    public void WavesAreAnnouncedSpawnedInGroupsAndFollowedToTheChallengeComplete()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        Animator banner = spawner.anim;
        spawner.Activate();
        Assert.Equal("Wave 1", Play.Get<Text>("WaveName").text);
        Assert.True(banner.GetBool("WaveActive"));
        // For a second after Activate nothing spawns; the first enemy only appears after
        // ActivationFinished is received.
        Host.RunFor(1);
        Assert.Empty(spawner.totalEnemies);
        banner.gameObject.SendMessage("ActivationFinished");
        Host.Run();
        GameObject first = spawner.totalEnemies[0];
        Assert.Equal("BasicRoid(Clone)", first.name);
        Assert.Equal(new Vector3(12, -12), first.transform.position);
        Assert.True(first.GetComponent<EnemyAgent>().active);
        // After 0.6 s the second, swarm enemy is chasing; one frame later the first enemy chases
        // too and the spawner's audio plays.
        Host.RunFor(0.6f);
        Assert.Equal(SwarmRoid.State.chase, spawner.totalEnemies[1].GetComponent<SwarmRoid>().state);
        Host.Run();
        Assert.Equal(EnemyAgent.State.chase, first.GetComponent<EnemyAgent>().state);
        Assert.True(spawner.GetComponent<AudioSource>().isPlaying);
        Host.RunFor(1);
        // Another second brings the count to three, so wave 1 arrives in groups over time.
        Assert.Equal(3, spawner.totalEnemies.Count);
        // Clearing wave 1 sets the name to Wave 2 and raises WaveComplete on the banner.
        KillAll(spawner);
        Assert.Equal("Wave 2", Play.Get<Text>("WaveName").text);
        Assert.True(banner.GetBool("WaveComplete"));
        banner.gameObject.SendMessage("SpawnNextWave");
        Host.Run();
        KillAll(spawner);
        // Clearing the first group of wave 2 does not finish the challenge; another group arrives
        // within 1.5 s, and only clearing it sets ChallengeComplete.
        Assert.False(banner.GetBool("ChallengeComplete"));
        Host.RunFor(1.5f);
        KillAll(spawner);
        Assert.True(banner.GetBool("ChallengeComplete"));
    }

    [Fact]
    public void DemoModeSpawnsTheFirstGroupAtOnceWithNoBanner()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        // Demo flag and the Played message come before Activate; two seconds later there is a
        // single enemy, no spawner audio, an empty wave name and no WaveActive.
        spawner.demo = true;
        spawner.gameObject.SendMessage("Played");
        spawner.Activate();
        Host.RunFor(2);
        Assert.Single(spawner.totalEnemies);
        Assert.False(spawner.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("", Play.Get<Text>("WaveName").text);
        Assert.False(spawner.anim.GetBool("WaveActive"));
    }

    [Fact]
    public void TheWaveDoorOpensOntoTheExitTheMusicEndsAndTheAlarmSounds()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        Play.MoveTo(0, -19.5f);
        // Before ActivateWaveDoor, standing at the door shows no interact icon; after it, the same
        // spot shows one and pressing E starts the scene transition.
        Assert.Null(spawner.door.transform.Find("InteractIcon(Clone)"));
        Play.MoveTo(0, 0);
        spawner.gameObject.SendMessage("ActivateWaveDoor");
        Assert.True(Play.Get<Animator>("WaveDoor").GetBool("can_open"));
        Play.MoveTo(0, -19.5f);
        Assert.NotNull(spawner.door.transform.Find("InteractIcon(Clone)"));
        Host.PressKey(KeyCode.E);
        Host.Run();
        Assert.True(Play.Get<Animator>("SceneHandler").GetBool("Start"));
        // changeScene is sent by hand to finish the transition into the main menu.
        GameObject.Find("SceneHandler").SendMessage("changeScene");
        Host.Run();
        Assert.NotNull(GameObject.Find("MainMenu"));
        Play.Level();
        // Reloading the level gives a new spawner, so the reference is fetched again before
        // sending the alarm and music messages.
        spawner = Play.Get<WaveSpawner>("WaveSpawner");
        spawner.gameObject.SendMessage("SwarmAlarm");
        Assert.True(Play.Sounding("SwarmAlarm"));
        spawner.gameObject.SendMessage("EndMusic");
        Assert.True(spawner.waveMusic.end);
    }
}
