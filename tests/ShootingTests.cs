using UnityEngine;
using Xunit;

public class ShootingTests
{
    [Fact]
    public void TheRifleSoundsAsARifle()
    {
        Play.Level();
        Play.Get<WeaponSwitching>("Weapons").PickupRifle();
        Host.SetAxis("Mouse ScrollWheel", 1);
        Host.Run();
        Host.SetAxis("Mouse ScrollWheel", 0);
        Host.SetAxis("LeftClick", 1);
        Host.Run(2);
        Assert.True(Play.Sounding("RifleShot"));
        Assert.False(Play.Sounding("PistolShot"));
    }
}
