/*
 * Runs the scripted Program.Main on a fresh level and checks where it ends: enemy destroyed,
 * player health 80 at x=2, and a blood effect present.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheScriptedRunKillsTheEnemyThatHurtThePlayer()
    {
        Play.Level();
        Program.Main();
        Assert.True(Level.Enemy == null);
        Assert.Equal(80, Level.Player.GetComponent<Health>().currentHealth);
        Assert.Equal(2, Level.Player.transform.position.x, 3);
        Assert.NotNull(GameObject.Find("BloodEffect(Clone)"));
    }
}
