using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaveTests
{
    [Fact]
    public void AWaveWithAThirdGroupAnnouncesTheNextOnceItsEnemiesAreDead()
    {
        Play.Level();
        WaveSpawner spawner = Play.Get<WaveSpawner>("WaveSpawner");
        spawner.ActivationFinished();
        Host.RunFor(2);
        Assert.Equal(3, spawner.totalEnemies.Count);
        spawner.totalEnemies.ForEach(Object.Destroy);
        Host.Run(3);
        Assert.Equal("Wave 2", Play.Get<Text>("WaveName").text);
        Assert.True(Play.Get<Animator>("WaveUI").GetBool("WaveComplete"));
    }
}
