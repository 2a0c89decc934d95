/*
 * Checks how enemies notice the player: moving near an idle enemy wakes it through the trigger
 * step, while a patrolling turret is left alone. A woken turret shows its look laser and aim sound
 * until it dies, a disabled navigation agent comes back on its own, and destroying a turret's head
 * removes the turret. Each test reloads the level with Play.Level and advances it with Host
 * frames.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class DetectionTests
{
    [Fact]
    public void ThePlayerNearbyWakesIdleEnemiesAndLeavesOthersAlone()
    {
        Play.Level();
        ThickRoid thick = Play.Get<ThickRoid>("ThickRoid");
        TurretRoid turret = Play.Get<TurretRoid>("Turret");
        // Patrol, not idle, so the later move near the turret shows that only idle enemies wake.
        turret.state = TurretRoid.State.patrol;
        Play.MoveTo(7.5f, 6);
        Assert.Equal(ThickRoid.State.chase, thick.state);
        Host.RunFor(1);
        // Assert.Equal goes through Vector3.Equals, which compares each coordinate exactly rather
        // than with the tolerance of ==.
        Assert.Equal(new Vector3(7.5f, 6), thick.transform.position);
        thick.GetComponent<Health>().TakeDamage(30);
        Host.Run();
        Assert.True(thick == null);
        Play.MoveTo(8, -6);
        Assert.Equal(TurretRoid.State.patrol, turret.state);
        EnemyAgent enemy = Level.Enemy.GetComponent<EnemyAgent>();
        enemy.state = EnemyAgent.State.idle;
        // The player is put 1.5 to the right of the idle enemy, and two frames let the trigger
        // step notice the overlap.
        Level.Player.transform.position = enemy.transform.position + new Vector3(1.5f, 0);
        Host.Run(2);
        Assert.Equal(EnemyAgent.State.chase, enemy.state);
    }

    [Fact]
    public void AWokenTurretShowsItsLookLaserWithItsAimSoundUntilItDies()
    {
        Play.Level();
        EnemyAimSound aim = Play.Get<EnemyAimSound>("LookLaser");
        Host.RunFor(1);
        Assert.False(aim.lookLaser.enabled);
        Play.MoveTo(8, -6, 3);
        Assert.True(aim.lookLaser.enabled);
        // The first laser point is expected at (10, -6) and the second on the player at (8, -6).
        Assert.Equal(new Vector3(10, -6), aim.lookLaser.GetPosition(0));
        Assert.Equal(new Vector3(8, -6), aim.lookLaser.GetPosition(1));
        Assert.True(aim.laserAggro.isPlaying);
        // Ten damage kills the turret, as HealthTests also expects, so both the laser and the aim
        // sound must stop.
        Play.Get<Health>("Turret").TakeDamage(10);
        Host.Run();
        Assert.False(aim.lookLaser.enabled);
        Assert.False(aim.laserAggro.isPlaying);
    }

    [Fact]
    public void ADisabledAgentIsEnabledAgainAfterATenthOfASecond()
    {
        Play.Level();
        NavMeshAgent agent = Play.Get<NavMeshAgent>("Enemy");
        agent.enabled = false;
        // With frames of 0.02 s, four frames (0.08 s) fall short of a tenth of a second and two
        // more (0.12 s in all) pass it.
        Host.Run(4);
        Assert.False(agent.enabled);
        Host.Run(2);
        Assert.True(agent.enabled);
    }

    [Fact]
    public void TurretDestroyRemovesItsTurret()
    {
        Play.Level();
        Play.Get<TurretDestroy>("Head").Destroy();
        // One frame is run so the destroy has taken effect before the lookup.
        Host.Run();
        Assert.Null(GameObject.Find("Turret"));
    }
}
