/*
 * Drives the player's weapons through the test host by placing the mouse, holding input axes and
 * advancing simulated time, then checks bullets, charge, sounds, the laser beam and weapon
 * switching. Fire and ScrollUp each set an axis, run, then set it back to zero, so every input
 * they give is released before the next call. Each test begins with Play.Level, and later asserts
 * in a test depend on the charge and objects left by its earlier steps, so the order of steps
 * matters.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShootingTests
{
    /// <summary>
    /// Holds LeftClick for the given seconds with the mouse at the given point, then releases it,
    /// so a later Fire starts a new press.
    /// </summary>
    static void Fire(Vector3 at, float seconds)
    {
        Host.SetMouse(at);
        Host.SetAxis("LeftClick", 1);
        Host.RunFor(seconds);
        Host.SetAxis("LeftClick", 0);
    }

    /// <summary>
    /// Gives one frame of positive scroll; tests call it after a pickup to move the selection on to
    /// the next weapon.
    /// </summary>
    static void ScrollUp()
    {
        Host.SetAxis("Mouse ScrollWheel", 1);
        Host.Run();
        Host.SetAxis("Mouse ScrollWheel", 0);
    }

    [Fact]
    public void ThePistolFiresABulletFromOriginAtItsDelayAndCost()
    {
        Play.Level();
        Shooting shooting = Play.Get<Shooting>("Player");
        // A 0.06 s hold yields one shot, and charge drops from full to 14/15, so one pistol shot
        // costs one fifteenth.
        Fire(new Vector3(0, 5), 0.06f);
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(4, bullet.GetComponent<PlayerBullet>().damage);
        Assert.True(new Vector2(0, 5) == bullet.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, bullet.transform.position.x, 3);
        Assert.Equal(14 / 15f, shooting.chargeFill, 3);
        Assert.True(Play.Sounding("PistolShot"));
        Assert.Equal(0.6f, Play.Get<CinemachineBasicMultiChannelPerlin>("CM vcam1").m_AmplitudeGain);
        Assert.NotNull(Play.Get<Transform>("Origin").Find("MuzzleFlash(Clone)"));
        // Charge stays at 14/15 through this 0.3 s hold and only drops to 13/15 during the 0.2 s
        // hold that follows, which pins down the time between paid shots.
        Fire(new Vector3(0, 5), 0.3f);
        Assert.Equal(14 / 15f, shooting.chargeFill, 3);
        Fire(new Vector3(0, 5), 0.2f);
        Assert.Equal(13 / 15f, shooting.chargeFill, 3);
        // Charge stays at 13/15 for 1.9 s of idle time and the ChargeUI fill matches it; 0.2 s
        // later it has started to rise, so refill begins between 1.9 and 2.1 s after the last
        // shot.
        Host.RunFor(1.9f);
        Assert.Equal(13 / 15f, shooting.chargeFill, 3);
        Assert.Equal(13 / 15f, Play.Get<Image>("ChargeUI").fillAmount, 3);
        Host.RunFor(0.2f);
        Assert.True(shooting.chargeFill > 13 / 15f);
    }

    [Fact]
    public void TheRifleSoundsAsARifleAndFiresNothingOnceItsChargeIsSpent()
    {
        Play.Level();
        Play.Get<WeaponSwitching>("Weapons").PickupRifle();
        ScrollUp();
        Fire(new Vector3(0, 5), 0.06f);
        Assert.True(Play.Sounding("RifleShot"));
        Assert.False(Play.Sounding("PistolShot"));
        // Rifle bullets carry 2.5 damage against the pistol's 4.
        Assert.Equal(2.5f, GameObject.Find("Bullet(Clone)").GetComponent<PlayerBullet>().damage);
        Fire(new Vector3(0, 5), 0.15f);
        Assert.Equal(14 / 15f, Play.Get<Shooting>("Player").chargeFill, 3);
        Fire(new Vector3(0, 5), 0.1f);
        Assert.Equal(13 / 15f, Play.Get<Shooting>("Player").chargeFill, 3);
        // Holding for 3.5 s drains charge below one fifteenth, and afterwards the rifle sound is
        // no longer playing, so a spent rifle fires nothing.
        Fire(new Vector3(0, 5), 3.5f);
        Assert.True(Play.Get<Shooting>("Player").chargeFill < 1 / 15f);
        Assert.False(Play.Sounding("RifleShot"));
    }

    [Fact]
    public void TheLaserBeamHurtsTheEnemyUntilAWallCutsItShort()
    {
        Play.Level();
        Play.Get<WeaponSwitching>("Weapons").PickupLaser();
        ScrollUp();
        Health enemy = Play.Get<Health>("Enemy");
        Host.SetAxis("LeftClick", 1);
        // The aim is reset to the enemy's position every frame for 50 frames while the button
        // stays held, so the beam keeps following it; this leaves health at 14 and charge near
        // 0.8.
        for (int frame = 0; frame < 50; frame++)
        {
            Host.SetMouse(enemy.transform.position);
            Host.Run();
        }
        Assert.Equal(14, enemy.currentHealth, 0);
        Assert.Equal(0.8f, Play.Get<Shooting>("Player").chargeFill, 1);
        Assert.True(Play.Sounding("LaserFire"));
        LineRenderer beam = Play.Get<LineRenderer>("Beam");
        Assert.True(beam.enabled);
        // A copy of the wall placed at x=-6 lies between the player and the aim at x=-8, so the
        // beam's second point stops at x=-3.5 instead of reaching the aim.
        Object.Instantiate(GameObject.Find("Wall"), new Vector3(-6, 0), Quaternion.identity);
        Fire(new Vector3(-8, 0), 0.1f);
        Assert.Equal(-3.5f, beam.GetPosition(1).x, 3);
        // One frame after release the beam is off and the weak power-down plays; after the longer
        // 2.1 s hold the full power-down plays, so the sound depends on how long the beam ran.
        Host.Run();
        Assert.False(beam.enabled);
        Assert.True(Play.Sounding("LaserPowerDownWeak"));
        Assert.False(Play.Sounding("LaserFire"));
        Fire(new Vector3(-8, 0), 2.1f);
        Host.Run();
        Assert.True(Play.Sounding("LaserPowerDown"));
    }

    [Fact]
    public void WeaponsArePickedUpOnceAndTheWheelCyclesThemWithWrap()
    {
        Play.Level();
        WeaponSwitching weapons = Play.Get<WeaponSwitching>("Weapons");
        weapons.PickupRifle();
        weapons.PickupRifle();
        weapons.PickupLaser();
        // Picking up the rifle twice still gives three children in total, so a repeated pickup
        // adds nothing.
        Assert.Equal(3, weapons.transform.childCount);
        // GameObject.Find sees only active objects, so the null shows the picked-up rifle is not
        // the active weapon yet.
        Assert.Null(GameObject.Find("Rifle(Clone)"));
        SetWeaponUI ui = Play.Get<SetWeaponUI>("PlayerUI");
        // Three up-scrolls go Rifle, Laser, then wrap to Pistol; one down-scroll wraps back to
        // Laser.
        string[] names = { "Rifle(Clone)", "Laser(Clone)", "Pistol", "Laser(Clone)" };
        float[] turns = { 1, 1, 1, -1 };
        for (int i = 0; i < turns.Length; i++)
        {
            Host.SetAxis("Mouse ScrollWheel", turns[i]);
            Host.Run();
            Assert.Equal(names[i], WeaponSwitching.weaponName);
            Assert.True(Play.Sounding("GunSwitch"));
            Assert.Equal(i < 2, ui.rifle.activeSelf);
            Assert.Equal(i >= 2, ui.pistol.activeSelf);
        }
        // selectedWeapon and hasRifle are read as statics on the type, so ResetRifle's effect is
        // not tied to the Weapons object.
        weapons.ResetRifle();
        Assert.Equal(0, WeaponSwitching.selectedWeapon);
        Assert.False(WeaponSwitching.hasRifle);
    }

    [Fact]
    public void BulletsHitEnemiesAndWallsPassInteractiblesAndExpire()
    {
        Play.Level();
        Health enemy = Play.Get<Health>("Enemy");
        // The enemy is held still so that a bullet aimed at its starting position reaches it.
        Play.Get<EnemyAgent>("Enemy").idle = true;
        Play.Get<UnityEngine.AI.NavMeshAgent>("Enemy").speed = 0;
        Fire(enemy.transform.position, 0.04f);
        Host.RunFor(1.2f);
        Assert.Equal(16, enemy.currentHealth);
        GameObject hit = GameObject.Find("BulletHit(Clone)");
        Assert.Equal("EnemyHit", hit.GetComponent<AudioSource>().clip.name);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        // The hit effect spawned with the EnemyHit clip is gone 0.4 s later.
        Host.RunFor(0.4f);
        Assert.Null(GameObject.Find("BulletHit(Clone)"));
        Fire(new Vector3(-5, 0), 0.04f);
        Host.RunFor(0.8f);
        Assert.Equal("WallHit", GameObject.Find("BulletHit(Clone)").GetComponent<AudioSource>().clip.name);
        // A shot toward (-2,-4) hits nothing that removes it: the bullet still exists after 1 s
        // and is gone after 2.1 s, so bullets also expire with time.
        Fire(new Vector3(-2, -4), 0.04f);
        Host.RunFor(1);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Host.RunFor(1.1f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        GameObject flash = Play.Get<Transform>("Origin").Find("MuzzleFlash(Clone)").gameObject;
        flash.SendMessage("destroy");
        Host.Run();
        // Unity's overloaded == reports a destroyed object as null, so the flash is gone once it
        // gets its destroy message.
        Assert.True(flash == null);
    }
}
