/*
 * Runs a chain of enemy waves and tracks when each is cleared. Each frame Update reads the current
 * Wave and, once activated, lets SpawnWave release enemies from three groups that share one spawn
 * timer. Spawned objects go into totalEnemies, and destroyed ones are pruned so that an empty list
 * means the wave is cleared. A cleared wave sets the next wave's name and fires WaveComplete on
 * the animator, or sets ChallengeComplete after the last wave. Activate starts the chain: outside
 * demo it shows the first wave's name and fires WaveActive, and in demo it sets activated at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class WaveSpawner : MonoBehaviour {

    [SerializeField]
    private Wave[] waves;
    public Animator anim;
    public Text waveName;
    public Interactible door;
    public WaveDoor waveDoor;

    private Wave currentWave;
    private int currentWaveNumber;
    /// <summary>
    /// Shared by all three groups and starting at 0, so the first spawn happens on the first
    /// activated frame.
    /// </summary>
    private float nextSpawnTime;
    private bool canAnimate;

    public bool activated;

    /// <summary>
    /// One flag per spawn group, matching typeOfEnemies[0..2] and enemies1..3; when all three are
    /// false, spawning for the wave is over.
    /// </summary>
    private bool canSpawn1 = true, canSpawn2 = true, canSpawn3 = true;
    private bool played;

    public List<GameObject> totalEnemies = new List<GameObject>();

    public bool demo;

    public MusicLogic waveMusic;

    private AudioManager audioManager;

    void Start() {
        // Needs an object tagged AudioManager in the scene; SwarmAlarm plays through this
        // reference.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    void Update() {

        // Re-read every frame, so after SpawnNextWave raises currentWaveNumber the following frame
        // picks up the new wave; the index must stay below waves.Length.
        currentWave = waves[currentWaveNumber];

        if (activated) {
            SpawnWave();
            // played makes the two sources start once per activation; Played() can set it from
            // outside to skip them, and both sources must be assigned.
            if (!played) {
                if (currentWave.source1 && currentWave.source2) {
                    currentWave.source1.Play();
                    currentWave.source2.Play();
                    }
                played = true;
                
            }
        }



        // Destroyed enemies compare equal to null under Unity's object equality, so this prunes
        // them from the count that detects a cleared wave.
        for (int i = 0; i < totalEnemies.Count; i++) {
            
            if (totalEnemies [i] == null)
                totalEnemies.RemoveAt (i);
        }

        if (!demo) {
            // canAnimate only turns true after all three spawn groups are used up, so the
            // next-wave banner and ChallengeComplete wait for spawning to finish and every enemy
            // to die.
            if (totalEnemies.Count == 0) {

                // With 3 waves and index 1, the banner shows waves[2].waveName and the trigger
                // fires once, because canAnimate is cleared right after.
                if (currentWaveNumber + 1 != waves.Length) {
                    if (canAnimate) {
                        waveName.text = waves [currentWaveNumber + 1].waveName;
                        anim.SetTrigger ("WaveComplete");
                        canAnimate = false;

                    }

                } else if (canAnimate) {
                    // Last wave: canAnimate is not cleared here, so the bool is set again each
                    // frame.
                    anim.SetBool ("ChallengeComplete", true);
                }

            }
        }

    }

    /// <summary>
    /// Re-arms all three groups and clears canAnimate so no banner fires before the new wave
    /// finishes spawning. The sources played here belong to the previous wave, since currentWave is
    /// only reassigned in the next Update.
    /// </summary>
    void SpawnNextWave() {
        currentWaveNumber++;
        canSpawn1 = true;
        canSpawn2 = true;
        canSpawn3 = true;
        canAnimate = false;

        currentWave.source1.Play ();
        currentWave.source2.Play();



    }


    /// <summary>
    /// Each spawn pushes nextSpawnTime ahead and the check is strict, so at most one enemy appears
    /// per frame even with a zero interval, and group 1 always takes the timer first. Groups
    /// therefore drain in order: with enemies1 = 3, enemies2 = 2 and a 1 s interval, group 1 spawns
    /// at 0, 1 and 2 s, then group 2 at 3 and 4 s.
    /// </summary>
    void SpawnWave() {
        if (canSpawn1 && nextSpawnTime < Time.time) {
            var type = currentWave.typeOfEnemies [0];
            NavMeshHit onMesh;
            // Random.Range with ints excludes the upper bound, so any spawn point can be picked;
            // it is snapped to the nearest NavMesh point within 100 units, and if none is found no
            // enemy appears, yet the count below is still spent.
            Vector3 pos = currentWave.spawnPoints [Random.Range (0, currentWave.spawnPoints.Length)].position;
            if (NavMesh.SamplePosition (pos,out onMesh,100,NavMesh.AllAreas)) {
                GameObject newEnemy = Instantiate (type, onMesh.position, Quaternion.identity);
                totalEnemies.Add (newEnemy);
                // Instantiate appends (Clone) to the prefab name, and that name picks which
                // controller is put into chase; other prefabs stay as instantiated.
                if (newEnemy.gameObject.name == "BasicRoid(Clone)") {
                    newEnemy.GetComponent<EnemyAgent> ().active = true;
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<EnemyAgent> ().state = EnemyAgent.State.chase;
                } else if (newEnemy.gameObject.name == "SwarmRoid(Clone)") {
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<SwarmRoid> ().state = SwarmRoid.State.chase;
                }
            }
            nextSpawnTime = Time.time + currentWave.spawnInterval;
            // The group ends only when its count reaches exactly zero.
            currentWave.enemies1--;
            if (currentWave.enemies1 == 0)
                canSpawn1 = false;
            if (!canSpawn1 && !canSpawn2 && !canSpawn3)
                canAnimate = true;
        }

        // Groups 2 and 3 are skipped in demo mode.
        if (canSpawn2 && nextSpawnTime < Time.time && !demo) {
            var type = currentWave.typeOfEnemies [1];
            NavMeshHit onMesh;
            Vector3 pos = currentWave.spawnPoints[Random.Range(0, currentWave.spawnPoints.Length)].position;
            if (NavMesh.SamplePosition (pos, out onMesh, 100, NavMesh.AllAreas)) {
                GameObject newEnemy = Instantiate (type, onMesh.position, Quaternion.identity);
                totalEnemies.Add (newEnemy);
                if (newEnemy.gameObject.name == "BasicRoid(Clone)") {
                    newEnemy.GetComponent<EnemyAgent> ().active = true;
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<EnemyAgent> ().state = EnemyAgent.State.chase;
                } else if (newEnemy.gameObject.name == "SwarmRoid(Clone)") {
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<SwarmRoid> ().state = SwarmRoid.State.chase;
                }
            }

            nextSpawnTime = Time.time + currentWave.spawnInterval;
            currentWave.enemies2--;
            if (currentWave.enemies2 == 0)
                canSpawn2 = false;
            if (!canSpawn1 && !canSpawn2 && !canSpawn3)
                canAnimate = true;
        }

        if (canSpawn3 && nextSpawnTime < Time.time && !demo) {
            var type = currentWave.typeOfEnemies [2];
            NavMeshHit onMesh;
            Vector3 pos = currentWave.spawnPoints [Random.Range (0, currentWave.spawnPoints.Length)].position;
            if (NavMesh.SamplePosition (pos, out onMesh, 100, NavMesh.AllAreas)) {
                GameObject newEnemy = Instantiate (type, onMesh.position, Quaternion.identity);
                totalEnemies.Add (newEnemy);
                if (newEnemy.gameObject.name == "BasicRoid(Clone)") {
                    newEnemy.GetComponent<EnemyAgent> ().active = true;
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<EnemyAgent> ().state = EnemyAgent.State.chase;
                } else if (newEnemy.gameObject.name == "SwarmRoid(Clone)") {
                    newEnemy.SetActive (true);
                    newEnemy.GetComponent<SwarmRoid> ().state = SwarmRoid.State.chase;
                }
            }

            nextSpawnTime = Time.time + currentWave.spawnInterval;
            currentWave.enemies3--;
            if (currentWave.enemies3 == 0)
                canSpawn3 = false;
            if (!canSpawn1 && !canSpawn2 && !canSpawn3)
                canAnimate = true;
        }

        // Runs outside the timer gate, so a wave whose third count is zero stops group 3 on the
        // first frame, before it can spawn.
        if (currentWave.enemies3 == 0) {
            canSpawn3 = false;
        }



    }

    public void Activate() {
        if (!demo) {
            waveName.text = waves[0].waveName;
            anim.SetTrigger ("WaveActive");
        } else {
            ActivationFinished ();
        }
    }

    public void Played() {
        played = true;
    }

    public void ActivationFinished() {
        activated = true;
    }

    public void ActivateWaveDoor() {
        door.canInteract = true;
        waveDoor.Openable ();
    }

    public void EndMusic() {
        waveMusic.end = true;
    }

    public void SwarmAlarm(){

        audioManager.Play ("SwarmAlarm");

    }
}
