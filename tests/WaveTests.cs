using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaveTests
{
    static void KillAll(WaveSpawner spawner)
    {
        Assert.Equal(3, spawner.totalEnemies.Count);
        spawner.totalEnemies.ForEach(Object.Destroy);
        Host.Run(3);
    }

    [Fact]
    public void WavesAreAnnouncedSpawnedInGroupsAndFollowedToTheChallengeComplete()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        Animator banner = Play.Get<Animator>("WaveUI");
        spawner.Activate();
        Assert.Equal("Wave 1", Play.Get<Text>("WaveName").text);
        Assert.True(banner.GetBool("WaveActive"));
        Host.RunFor(1);
        Assert.Empty(spawner.totalEnemies);
        spawner.ActivationFinished();
        Host.Run();
        GameObject first = spawner.totalEnemies[0];
        Assert.Equal("BasicRoid(Clone)", first.name);
        Assert.Equal(new Vector3(12, -12), first.transform.position);
        Assert.True(first.GetComponent<EnemyAgent>().active);
        Host.RunFor(0.6f);
        Assert.Equal(SwarmRoid.State.chase, spawner.totalEnemies[1].GetComponent<SwarmRoid>().state);
        Host.Run();
        Assert.Equal(EnemyAgent.State.chase, first.GetComponent<EnemyAgent>().state);
        Assert.True(spawner.GetComponent<AudioSource>().isPlaying);
        Host.RunFor(1);
        KillAll(spawner);
        Assert.Equal("Wave 2", Play.Get<Text>("WaveName").text);
        Assert.True(banner.GetBool("WaveComplete"));
        spawner.gameObject.SendMessage("SpawnNextWave");
        Host.RunFor(1.5f);
        KillAll(spawner);
        Assert.True(banner.GetBool("ChallengeComplete"));
    }

    [Fact]
    public void DemoModeSpawnsTheFirstGroupAtOnceWithNoBanner()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        spawner.demo = true;
        spawner.Activate();
        Host.RunFor(2);
        Assert.Single(spawner.totalEnemies);
        Assert.Equal("", Play.Get<Text>("WaveName").text);
        Assert.False(Play.Get<Animator>("WaveUI").GetBool("WaveActive"));
    }

    [Fact]
    public void TheWaveDoorOpensTheMusicEndsAndTheAlarmSounds()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        spawner.ActivateWaveDoor();
        Assert.True(spawner.door.canInteract);
        Assert.True(Play.Get<Animator>("WaveDoor").GetBool("can_open"));
        spawner.SwarmAlarm();
        Assert.True(Play.Sounding("SwarmAlarm"));
        spawner.EndMusic();
        Assert.True(spawner.waveMusic.end);
    }
}
