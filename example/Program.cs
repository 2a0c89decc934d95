/*
 * Each step sets input through Host, runs frames so that the scripts see it, and prints what
 * Level's statics and the components looked up from them show. Nothing moves between calls, so
 * every input change needs a Run before its effect can be read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the level on the Unity stand-in and plays a scripted run. The player walks, aims and fires at
/// the enemy until it dies; the host then sends the enemy's death animation events.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // A fixed seed makes the run's random choices repeat from one run to the next.
        Random.InitState(1);
        Level.Register();
        // Called outside a frame, so Host builds and awakens the scene at once; the Run after it
        // gives every script its Start.
        SceneManager.LoadScene(1);
        Host.Run();
        Health player = Level.Player.GetComponent<Health>();
        Health enemy = Level.Enemy.GetComponent<Health>();
        EnemyAgent agent = Level.Enemy.GetComponent<EnemyAgent>();
        System.Console.WriteLine($"Level loaded: player at {Level.Player.transform.position} health {player.currentHealth}, enemy at {Level.Enemy.transform.position} health {enemy.currentHealth}, {agent.state}");

        Host.SetAxis("Horizontal", 1);
        Host.RunFor(0.4f);
        Host.SetAxis("Horizontal", 0);
        Host.Run();
        System.Console.WriteLine($"Walked right: player at {Level.Player.transform.position}");

        Host.SetMouse(Level.Enemy.transform.position);
        Host.Run();
        System.Console.WriteLine($"Aimed at the enemy: aim angle {Level.Player.transform.Find("Aim").eulerAngles.z:0.0}");

        Host.SetAxis("LeftClick", 1);
        float lastPlayer = player.currentHealth, lastEnemy = enemy.currentHealth;
        // The mouse is set onto the enemy again every frame because it moves, and a line is
        // printed only when either health changed.
        for (int frame = 0; frame < 1000 && !agent.dead; frame++)
        {
            Host.SetMouse(Level.Enemy.transform.position);
            Host.Run();
            if (player.currentHealth != lastPlayer || enemy.currentHealth != lastEnemy)
            {
                lastPlayer = player.currentHealth;
                lastEnemy = enemy.currentHealth;
                System.Console.WriteLine($"t={Time.time:0.00}s player health {lastPlayer}, enemy health {lastEnemy} ({agent.state}) at {Level.Enemy.transform.position}");
            }
        }
        Host.SetAxis("LeftClick", 0);
        Host.Run(2);
        System.Console.WriteLine($"Enemy dead: {agent.dead}, state {agent.state}, animation enemyDeath: {agent.anim.GetCurrentAnimatorStateInfo(0).IsName("enemyDeath")}");

        // These two messages are what the death animation's events would call. Host removes
        // destroyed objects only at the end of a frame, so the Run below is needed before the
        // checks.
        Level.Enemy.SendMessage("deathEffect");
        Level.Enemy.SendMessage("Destroy");
        Host.Run();
        System.Console.WriteLine($"Death animation events sent: enemy gone {Level.Enemy == null}, blood effect {GameObject.Find("BloodEffect(Clone)") != null}, heal dropped {GameObject.Find("HealPickup(Clone)") != null}");
        System.Console.WriteLine($"Player health {player.currentHealth}, charge {Level.Player.GetComponent<Shooting>().chargeFill:0.00}");
    }
}
