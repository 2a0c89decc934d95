using UnityEngine;

/// <summary>
/// One wave of WaveSpawner: up to three groups of enemies, counted down in place as they spawn.
/// </summary>
[System.Serializable]
public class Wave
{
    public string waveName;
    public GameObject[] typeOfEnemies;
    public int enemies1;
    public int enemies2;
    public int enemies3;
    public float spawnInterval;
    public Transform[] spawnPoints;
    public AudioSource source1;
    public AudioSource source2;
}
