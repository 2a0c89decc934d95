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
        turret.state = TurretRoid.State.patrol;
        Level.Player.transform.position = new Vector3(8, 6);
        Host.Run(2);
        Assert.Equal(ThickRoid.State.chase, thick.state);
        Level.Player.transform.position = new Vector3(8, -6);
        Host.Run(2);
        Assert.Equal(TurretRoid.State.patrol, turret.state);
        Level.Player.transform.position = new Vector3(0, 0);
        turret.state = TurretRoid.State.idle;
        Host.Run(2);
        Level.Player.transform.position = new Vector3(8, -6);
        Host.Run(2);
        Assert.Equal(TurretRoid.State.chase, turret.state);
        EnemyAgent enemy = Level.Enemy.GetComponent<EnemyAgent>();
        enemy.state = EnemyAgent.State.idle;
        Level.Player.transform.position = enemy.transform.position + new Vector3(1.5f, 0);
        Host.Run(2);
        Assert.Equal(EnemyAgent.State.chase, enemy.state);
    }

    [Fact]
    public void TheAimSoundPlaysWhileTheLookLaserShows()
    {
        Play.Level();
        EnemyAimSound aim = Play.Get<EnemyAimSound>("LookLaser");
        aim.lookLaser.enabled = true;
        Host.RunFor(1);
        Assert.True(aim.laserAggro.isPlaying);
        aim.lookLaser.enabled = false;
        Host.Run();
        Assert.False(aim.laserAggro.isPlaying);
    }

    [Fact]
    public void ADisabledAgentIsEnabledAgainAfterATenthOfASecond()
    {
        Play.Level();
        NavMeshAgent agent = Play.Get<NavMeshAgent>("Enemy");
        agent.enabled = false;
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
        Host.Run();
        Assert.Null(GameObject.Find("Turret"));
    }
}
