/*
 * Exercises the level's enemy agent: patrolling its spots, spotting the player in sight and range,
 * firing single shots or bursts, being stunned by the player's bomb, dying with its effects and
 * drops, and how its bullets treat the player, walls and other objects. Each test starts from
 * Enemy(), which loads the level with the random state seeded by Play.Level and sets the bullet
 * prefab's innacuracy to zero before any shot is fired.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests
{
    static EnemyAgent Enemy()
    {
        Play.Level();
        Level.Enemy.GetComponent<EnemyAgent>().bullet.GetComponent<EnemyBullet>().innacuracy = 0;
        return Level.Enemy.GetComponent<EnemyAgent>();
    }

    [Fact]
    public void TheEnemyPatrolsItsSpotsWaitingAtEachAndWrapping()
    {
        EnemyAgent enemy = Enemy();
        // Times add up: the enemy is at its first spot, y about 2 to one decimal, at 2 s, still
        // there at 3 s, at (6, -2) by 6.5 s and back at y 2 by 11 s, so it waits at each spot and
        // the list wraps.
        Host.RunFor(2);
        Vector3 spot = enemy.transform.position;
        Assert.Equal(2, spot.y, 1);
        Assert.True(enemy.anim.GetCurrentAnimatorStateInfo(0).IsName("enemy_idle"));
        Host.RunFor(1);
        Assert.Equal(spot, enemy.transform.position);
        Host.RunFor(3.5f);
        Assert.Equal(6, enemy.transform.position.x);
        Assert.Equal(-2, enemy.transform.position.y, 1);
        Host.RunFor(4.5f);
        Assert.Equal(2, enemy.transform.position.y, 1);
        Assert.Equal(EnemyAgent.State.patrol, enemy.state);
    }

    /// <summary>
    /// Each row puts the player at (x, y), optionally moves the wall to (6, 4.5) between them, and
    /// gives the state expected after half a second. (6, 6) in the open is spotted and the wall
    /// hides it. (6, -6) and (6, 9) are expected to fall outside the view ahead or the range.
    /// </summary>
    [Theory]
    [InlineData(6, 6, false, EnemyAgent.State.chase)]
    [InlineData(6, 6, true, EnemyAgent.State.patrol)]
    [InlineData(6, -6, false, EnemyAgent.State.patrol)]
    [InlineData(6, 9, false, EnemyAgent.State.patrol)]
    public void TheEnemySpotsThePlayerAheadInSightAndInRange(float x, float y, bool wall, EnemyAgent.State expected)
    {
        EnemyAgent enemy = Enemy();
        Level.Player.transform.position = new Vector3(x, y);
        if (wall)
        {
            GameObject.Find("Wall").transform.position = new Vector3(6, 4.5f);
        }
        Host.RunFor(0.5f);
        Assert.Equal(expected, enemy.state);
    }

    [Fact]
    public void AChasingEnemyFiresInLineOfSightEveryThreeQuartersOfASecondAndGrowls()
    {
        EnemyAgent enemy = Enemy();
        Health player = Level.Player.GetComponent<Health>();
        enemy.state = EnemyAgent.State.chase;
        // No bullet exists at 0.7 s and the shot sound plays by 0.8 s, which puts the first shot
        // between the two, at the three quarters of a second in the test's name.
        Host.RunFor(0.7f);
        Assert.Null(GameObject.Find("EnemyBullet(Clone)"));
        Host.RunFor(0.1f);
        Assert.True(enemy.bulletsound.isPlaying);
        Host.RunFor(2.2f);
        // 40 left of 100 means three hits of 20, the damage one bullet deals in the bullet test
        // below.
        Assert.Equal(40, player.currentHealth);
        // The chasing enemy is expected to keep 2.5 from the player, to two decimals.
        Assert.Equal(2.5f, Vector3.Distance(enemy.transform.position, Level.Player.transform.position), 2);
        Host.RunFor(1);
        Assert.True(enemy.source.isPlaying);
        // The growl is expected not to be Growl0; Random is seeded with 1 by Play.Level, so the
        // pick repeats from run to run.
        Assert.NotEqual("Growl0", enemy.source.clip.name);
        // With the wall moved to (1.5, 0), only one more hit of 20 lands in two seconds, although
        // the firing rate alone would give more.
        GameObject.Find("Wall").transform.position = new Vector3(1.5f, 0);
        Host.RunFor(2);
        Assert.Equal(20, player.currentHealth);
    }

    [Fact]
    public void ABurstFiresThreeShotsThenPauses()
    {
        EnemyAgent enemy = Enemy();
        enemy.burst = true;
        enemy.state = EnemyAgent.State.chase;
        // Three hits of 20 by 1.4 s, no loss over the next 0.7 s while the burst pauses, then new
        // damage within another 0.7 s.
        Host.RunFor(1.4f);
        Assert.Equal(40, Level.Player.GetComponent<Health>().currentHealth);
        Host.RunFor(0.7f);
        Assert.Equal(40, Level.Player.GetComponent<Health>().currentHealth);
        Host.RunFor(0.7f);
        Assert.True(Level.Player.GetComponent<Health>().currentHealth < 40);
    }

    [Fact]
    public void TheStunBombStunsTheEnemyInReachUntilItChasesAgain()
    {
        EnemyAgent enemy = Enemy();
        // A copy placed at (6, 8) is expected to be out of the bomb's reach and to keep chasing.
        EnemyAgent far = Object.Instantiate(enemy, new Vector3(6, 8), Quaternion.identity);
        enemy.state = far.state = EnemyAgent.State.chase;
        Host.RunFor(1.2f);
        // SetStun(true) unlocks the bomb; PlayerTests shows that Q drops nothing before it.
        Play.Get<PlayerMovement>("Player").SetStun(true);
        Host.PressKey(KeyCode.Q);
        Host.Run(3);
        Assert.Null(GameObject.Find("StunBomb(Clone)"));
        Assert.Equal(EnemyAgent.State.stun, enemy.state);
        Assert.Equal(EnemyAgent.State.chase, far.state);
        Vector3 held = enemy.transform.position;
        Assert.True(enemy.stunEffect.activeSelf);
        // The stunned enemy holds its place for 1.5 s and chases again by 2 s, and its stun effect
        // is hidden again by then.
        Host.RunFor(1.5f);
        Assert.Equal(held, enemy.transform.position);
        Host.RunFor(0.5f);
        Assert.Equal(EnemyAgent.State.chase, enemy.state);
        Assert.False(enemy.stunEffect.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ADeadEnemyPlaysItsDeathAndItsEventsDropHealAndBlood(bool dropsHeal)
    {
        EnemyAgent enemy = Enemy();
        enemy.dropsHeal = dropsHeal;
        // 20 damage kills the enemy, and two frames later its animator is in the death state.
        Level.Enemy.GetComponent<Health>().TakeDamage(20);
        Host.Run(2);
        Assert.True(enemy.anim.GetCurrentAnimatorStateInfo(0).IsName("enemyDeath"));
        // The animation events deathEffect and Destroy are called by name with SendMessage; blood
        // appears either way, while a HealPickup appears exactly when dropsHeal is set.
        Level.Enemy.SendMessage("deathEffect");
        Assert.Equal("Death", enemy.source.clip.name);
        Level.Enemy.SendMessage("Destroy");
        Host.Run();
        Assert.True(Level.Enemy == null);
        Assert.NotNull(GameObject.Find("BloodEffect(Clone)"));
        Assert.Equal(dropsHeal, GameObject.Find("HealPickup(Clone)") != null);
    }

    [Fact]
    public void EnemyBulletsHurtThePlayerBreakOnWallsAndPassInteractibles()
    {
        EnemyAgent enemy = Enemy();
        Health player = Level.Player.GetComponent<Health>();
        // A bullet from (-3, -6) hits within 1.4 s: 100 drops to 80, and a BulletBreak is left
        // behind.
        Object.Instantiate(enemy.bullet, new Vector3(-3, -6), Quaternion.identity);
        Host.RunFor(1.4f);
        Assert.Equal(80, player.currentHealth);
        Assert.NotNull(GameObject.Find("BulletBreak(Clone)"));
        // A bullet from (-8, 0) is expected to leave health at 80 and no EnemyBullet clone behind.
        Object.Instantiate(enemy.bullet, new Vector3(-8, 0), Quaternion.identity);
        Host.RunFor(2);
        Assert.Equal(80, player.currentHealth);
        Assert.Null(GameObject.Find("EnemyBullet(Clone)"));
        // The boss bullet fired straight up from (0, -6) hits for 20 (80 to 60) and is deactivated
        // rather than destroyed, which lets the test move and reactivate the same object.
        GameObject boss = Object.Instantiate(enemy.bullet, new Vector3(0, -6), Quaternion.identity);
        boss.GetComponent<EnemyBullet>().boss = true;
        boss.GetComponent<EnemyBullet>().direction = new Vector3(0, 1);
        Host.RunFor(1.2f);
        Assert.Equal(60, player.currentHealth);
        Assert.False(boss.activeSelf);
        // Reactivated at (-6, 0) and heading right, it is deactivated again within 0.5 s with its
        // child trail's time set to 0.
        boss.transform.position = new Vector3(-6, 0);
        boss.GetComponent<EnemyBullet>().direction = new Vector3(1, 0);
        boss.SetActive(true);
        Host.RunFor(0.5f);
        Assert.False(boss.activeSelf);
        Assert.Equal(0, boss.transform.GetChild(0).GetComponent<TrailRenderer>().time);
    }
}
