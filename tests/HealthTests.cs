using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void PlayerHealthTakesDamageAndHeals()
    {
        Play.Level();
        Health health = Play.Get<Health>("Player");
        health.TakeDamage(30);
        Host.Run();
        Assert.Equal(70, health.currentHealth);
        health.Heal(10);
        Assert.Equal(80, health.currentHealth);
    }
}
