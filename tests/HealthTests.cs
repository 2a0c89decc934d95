/*
 * Checks Health on the player and on each kind of enemy. It covers damage and healing within their
 * bounds, the lock that blocks damage, and the screen, camera-shake, sound and effect cues of a
 * hit or heal. It also checks that a death reaches each enemy's controller and that the front and
 * back health bars follow each change.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthTests
{
    [Fact]
    public void ThePlayerIsHurtAndHealedWithinItsBoundsAndDiesAtZero()
    {
        Play.Level();
        Health health = Play.Get<Health>("Player");
        health.TakeDamage(30);
        // 100 minus 30 gives 70, so full health is 100.
        Assert.Equal(70, health.currentHealth);
        Assert.True(Play.Get<Animator>("DamageScreen").GetBool("Damaged"));
        // A hit sets camera-shake gain 1.5, and it is back to 0 within 0.3 s.
        Assert.Equal(1.5f, Play.Get<CinemachineBasicMultiChannelPerlin>("CM vcam1").m_AmplitudeGain);
        Assert.True(Play.Sounding("Hurt"));
        Host.RunFor(0.3f);
        Assert.Equal(0, Play.Get<CinemachineBasicMultiChannelPerlin>("CM vcam1").m_AmplitudeGain);
        health.Heal(50);
        // 70 plus 50 would be 120, but health stops at 100.
        Assert.Equal(100, health.currentHealth);
        Assert.True(Play.Get<ParticleSystem>("HealEffect").isPlaying);
        Assert.True(Play.Get<Animator>("HealEffect").GetBool("healed"));
        health.locked = true;
        // While locked is set, damage leaves health unchanged.
        health.TakeDamage(30);
        Assert.Equal(100, health.currentHealth);
        health.locked = false;
        health.TakeDamage(150);
        // 150 from 100 stops at 0, not -50.
        Assert.Equal(0, health.currentHealth);
        // Two frames let the death reach the player's state and the UI animator.
        Host.Run(2);
        Assert.Equal(PlayerMovement.State.die, Play.Get<PlayerMovement>("Player").state);
        Assert.True(Play.Get<Animator>("PlayerUI").enabled);
    }

    [Fact]
    public void AHitWakesAPatrollingEnemyAndDeathReachesEachController()
    {
        Play.Level();
        Health enemy = Play.Get<Health>("Enemy");
        // 5 damage moves a patrolling enemy into chase, and the next 50 kills it.
        enemy.TakeDamage(5);
        Assert.Equal(EnemyAgent.State.chase, Play.Get<EnemyAgent>("Enemy").state);
        Assert.True(Play.Get<Animator>("Enemy").GetBool("Hurt"));
        enemy.TakeDamage(50);
        Assert.True(Play.Get<EnemyAgent>("Enemy").dead);
        // Each enemy type is first set to patrol, so the killing hit is also seen to switch it to
        // chase.
        Play.Get<ThickRoid>("ThickRoid").state = ThickRoid.State.patrol;
        Play.Get<Health>("ThickRoid").TakeDamage(30);
        Assert.Equal(ThickRoid.State.chase, Play.Get<ThickRoid>("ThickRoid").state);
        Assert.True(Play.Get<ThickRoid>("ThickRoid").dead);
        Play.Get<TurretRoid>("Turret").state = TurretRoid.State.patrol;
        Play.Get<Health>("Turret").TakeDamage(10);
        Assert.Equal(TurretRoid.State.chase, Play.Get<TurretRoid>("Turret").state);
        Assert.True(Play.Get<TurretRoid>("Turret").dead);
        Play.Get<Health>("Boss").TakeDamage(100);
        Assert.True(Play.Get<Boss>("Boss").dead);
        // The boss's bar is gone once the boss dies.
        Assert.Null(GameObject.Find("BossBar"));
        GameObject swarm = Object.Instantiate(Level.SwarmRoid);
        // One frame is run after Instantiate before the swarm enemy is hit.
        Host.Run();
        swarm.GetComponent<Health>().TakeDamage(5);
        Assert.True(swarm.GetComponent<SwarmRoid>().dead);
    }

    [Fact]
    public void TheHealthBarsFollowDamageAndHealing()
    {
        Play.Level();
        Image front = Play.Get<Image>("FrontHealthBar"), back = Play.Get<Image>("BackHealthBar");
        Play.Get<Health>("Player").TakeDamage(50);
        Host.Run();
        // Losing 50 of 100 drops the front bar at once to 0.5, while the back bar turns red and
        // starts above it, then falls toward 0.5 over a second.
        Assert.Equal(0.5f, front.fillAmount);
        Assert.Equal(Color.red, back.color);
        float chasing = back.fillAmount;
        Host.RunFor(1);
        Assert.True(back.fillAmount < chasing && back.fillAmount > 0.5f);
        Play.Get<Health>("Player").Heal(25);
        Host.Run();
        // Healing 25 (50 to 75) moves the back bar at once to 0.75 and turns it green, while the
        // front bar climbs toward it over a second.
        Assert.Equal(0.75f, back.fillAmount);
        Assert.Equal(Color.green, back.color);
        chasing = front.fillAmount;
        Host.RunFor(1);
        Assert.True(front.fillAmount > chasing && front.fillAmount < 0.75f);
    }
}
