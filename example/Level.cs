/*
 * Builds the game's two scenes entirely in code. Register hands Host one builder per build index.
 * BuildLevel then creates each object with Make, gives it colliders through Circle and Box, and
 * sets component fields directly, while templates made with Prefab stay out of the scene for
 * clones to copy. The builders pass results along by return value and through static fields such
 * as Player, SwarmRoid and the note prefabs, so their call order matters wherever one reads what
 * another stored. Program and the interact actions read those statics again after the build.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes as Unity would load them, built from the project's own classes with their fields wired
/// as the inspector would. Scene 0 is the main menu, scene 1 the level.
/// </summary>
public static class Level
{
    /// <summary>
    /// Each name becomes one Sound with a half-second clip of the same name. AudioManager.Play and
    /// Stop find a sound by exact name with Array.Find, so a name missing here gives null there and
    /// the call throws.
    /// </summary>
    public static readonly string[] SoundNames =
    {
        "Hurt", "Heal", "Dash", "DashCharge", "StunCharge", "PistolShot", "RifleShot", "GunSwitch", "KeyPress",
        "KeySuccess", "KeyFail", "SwarmAlarm", "LaserPowerDown", "LaserPowerDownWeak", "NoteOpen", "NoteClose",
        "ItemPickup", "LaserFire"
    };

    /// <summary>
    /// The pause menu and the settings menu are both given this one instance.
    /// </summary>
    public static AudioMixer Mixer = new AudioMixer();
    /// <summary>
    /// These are set on every build of scene 1 and are null before it. Program reads Player and
    /// Enemy, and the interact actions read the two note prefabs when they run, not when they are
    /// wired.
    /// </summary>
    public static GameObject Player, Enemy, SwarmRoid, KeypadNote, NotePopup;

    public static void Register()
    {
        Host.RegisterScene(0, () => Make("MainMenu").AddComponent<MainMenu>());
        Host.RegisterScene(1, BuildLevel);
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        // The parent is set first and the local position after, so x and y count from the parent,
        // or from the world origin for a root; z is always 0.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Host.Prefab takes the object out of the scene's roots, which are all that Host's frame
        // loop and LoadScene's awakening walk, so only clones made by Instantiate run.
        GameObject prefab = Host.Prefab(name);
        prefab.tag = tag;
        return prefab;
    }

    static T Circle<T>(GameObject go, float radius, bool trigger) where T : Component, new()
    {
        // The collider is added before T, so T finds it on its own object from its first callback
        // on.
        CircleCollider2D col = go.AddComponent<CircleCollider2D>();
        col.radius = radius;
        col.isTrigger = trigger;
        return go.AddComponent<T>();
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D col = go.AddComponent<BoxCollider2D>();
        col.size = new Vector2(width, height);
        col.isTrigger = trigger;
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // The clip is mono, 44100 Hz and not streamed, with seconds × 44100 samples truncated to
        // an int: 0.5 s gives 22050 samples, and 2 s gives 88200.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AudioSource Source(GameObject go, string clip, float seconds)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, seconds);
        return source;
    }

    static void BuildLevel()
    {
        // Camera.main looks the camera up by the MainCamera tag, and CrosshairCursor uses
        // Camera.main to turn the mouse position into world space.
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject vcam = Make("CM vcam1");
        // CinemachineShake's Awake gets the noise component through this virtual camera's
        // GetCinemachineComponent, which looks on the same object, so all three must stay together
        // on vcam.
        vcam.AddComponent<CinemachineVirtualCamera>();
        vcam.AddComponent<CinemachineBasicMultiChannelPerlin>();
        vcam.AddComponent<CinemachineShake>();

        AudioManager audioManager = Make("AudioManager", tag: "AudioManager").AddComponent<AudioManager>();
        // This is set after AddComponent but before AudioManager's Awake, which loops over sounds
        // to give each one its AudioSource. Host.LoadScene awakens the roots only after this
        // builder returns, so the array is in place in time.
        audioManager.sounds = SoundNames.Select(name => new Sound { name = name, clip = Clip(name, 0.5f), volume = 1, pitch = 1 }).ToArray();
        GameObject healEffect = Make("HealEffect");
        healEffect.AddComponent<ParticleSystem>();
        healEffect.AddComponent<Animator>();
        Make("DamageScreen").AddComponent<Animator>();
        Make("Crosshair").AddComponent<CrosshairCursor>();
        Make("DashIcon", tag: "DashIcon").AddComponent<Image>();
        Make("StunIcon", tag: "StunIcon").AddComponent<Image>();

        GameObject playerUI = Make("PlayerUI");
        SetWeaponUI weaponUI = playerUI.AddComponent<SetWeaponUI>();
        weaponUI.pistol = Make("PistolIcon", parent: playerUI);
        weaponUI.rifle = Make("RifleIcon", parent: playerUI);
        playerUI.AddComponent<PlayerDamage>();
        playerUI.AddComponent<Animator>().enabled = false;
        PlayerHealth bars = playerUI.AddComponent<PlayerHealth>();
        bars.frontHealthBar = Make("FrontHealthBar", parent: playerUI).AddComponent<Image>();
        bars.backHealthBar = Make("BackHealthBar", parent: playerUI).AddComponent<Image>();

        // BuildPlayer is what sets Level.Player, so healthScript can only be read from it after
        // this call.
        BuildPlayer(playerUI, audioManager);
        bars.healthScript = Player.GetComponent<Health>();

        GameObject wall = Make("Wall", -4, 0, tag: "Walls");
        Box(wall, 1, 8, false);
        // C# evaluates arguments left to right, so BuildEnemies runs before BuildWorld, and both
        // run before BuildWaves, which reads the SwarmRoid prefab that BuildEnemies stores.
        BuildWaves(BuildEnemies(), BuildWorld(audioManager));
    }

    static void BuildPlayer(GameObject playerUI, AudioManager audioManager)
    {
        Player = Make("Player", tag: "Player");
        Rigidbody2D rb = Player.AddComponent<Rigidbody2D>();
        Health health = Circle<Health>(Player, 0.5f, false);
        health.player = true;
        health.maxHealth = 100;
        health.PlayerUI = playerUI;
        GameObject sprite = Make("Sprite", parent: Player);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        Make("DashParticles", parent: Player).AddComponent<ParticleSystem>();

        PlayerMovement movement = Player.AddComponent<PlayerMovement>();
        movement.rb = rb;
        movement.audioManager = audioManager;
        movement.playerUI = playerUI;
        movement.stunSprite = Make("StunSprite", parent: Player).AddComponent<SpriteRenderer>();
        // This is a template the player clones: StunBomb sets the EnemyAgent state to stun for
        // each live enemy its radius-3 trigger reaches, and removes itself on its second
        // FixedUpdate, once one physics step has reported the overlaps.
        movement.stunBomb = Prefab("StunBomb");
        Circle<StunBomb>(movement.stunBomb, 3, true);
        GameObject playerLava = Make("PlayerLava", parent: Player, tag: "PlayerLava");
        movement.lava = playerLava.AddComponent<CircleCollider2D>();

        // Program finds this child by the name Aim and reads its z rotation as the aim angle, so
        // the name must stay.
        GameObject aim = Make("Aim", parent: Player);
        GameObject weapons = Make("Weapons", parent: aim);
        WeaponSwitching switching = weapons.AddComponent<WeaponSwitching>();
        // Gun returns prefabs for every name but Pistol, so the rifle and the laser here are
        // templates that stay out of the scene.
        switching.rifle = Gun("Rifle");
        switching.laser = Gun("Laser");
        Laser laser = switching.laser.AddComponent<Laser>();
        Make("Beam", parent: switching.laser).AddComponent<LineRenderer>().enabled = false;
        laser.startVFX = Make("StartVFX", parent: switching.laser);
        laser.endVFX = Make("EndVFX", parent: switching.laser);
        Make("Sparks", parent: laser.startVFX).AddComponent<ParticleSystem>();
        Make("Sparks", parent: laser.endVFX).AddComponent<ParticleSystem>();
        Gun("Pistol").transform.parent = weapons.transform;

        Shooting shooting = Player.AddComponent<Shooting>();
        shooting.selectedWeaponObject = weapons;
        shooting.anim = weapons.AddComponent<Animator>();
        shooting.chargeUI = Make("ChargeUI", parent: playerUI).AddComponent<Image>();
        shooting.muzzleFlash = Prefab("MuzzleFlash");
        shooting.muzzleFlash.AddComponent<MuzzleFlash>();
        shooting.bullet = Prefab("Bullet");
        shooting.bullet.AddComponent<Rigidbody2D>();
        // The bullet template gets its Rigidbody2D first and then a radius-0.1 trigger, so it
        // passes through what it touches instead of colliding.
        PlayerBullet bullet = Circle<PlayerBullet>(shooting.bullet, 0.1f, true);
        bullet.lifeTime = 2;
        bullet.enemyHit = Clip("EnemyHit", 0.3f);
        bullet.wallHit = Clip("WallHit", 0.3f);
        // The hit effect is itself a prefab, so each bullet clone keeps a reference to this
        // template: Host's Remap only redirects references to objects inside the original being
        // cloned.
        bullet.particleEffect = Prefab("BulletHit");
        bullet.particleEffect.AddComponent<AudioSource>();
        bullet.particleEffect.AddComponent<bulletAudioSource>();
        Player.AddComponent<PlayerAimWeapon>().weaponSwitchObject = weapons.transform;
    }

    /// <summary>
    /// A gun held in the Aim, with its Origin 0.6 ahead; a pistol in the scene, the others prefabs for pickups.
    /// </summary>
    static GameObject Gun(string name)
    {
        GameObject gun = name == "Pistol" ? Make(name) : Prefab(name);
        gun.AddComponent<SpriteRenderer>();
        // Origin is a child 0.6 ahead along the gun's local x axis, tagged Origin, and as a child
        // it is copied with each clone of the gun.
        Make("Origin", 0.6f, 0, gun, "Origin");
        return gun;
    }

    /// <summary>
    /// The enemies; returns the basic enemy prefab that the waves spawn.
    /// </summary>
    static GameObject BuildEnemies()
    {
        GameObject bullet = Prefab("EnemyBullet");
        Circle<EnemyBullet>(bullet, 0.1f, true).particleEffect = Prefab("BulletBreak");
        Make("Trail", parent: bullet).AddComponent<TrailRenderer>();
        GameObject blood = Prefab("BloodEffect");
        // Program looks for BloodEffect(Clone) and HealPickup(Clone), the names Host gives to
        // clones of these two prefabs, so renaming either breaks its check.
        GameObject heal = Prefab("HealPickup");
        Circle<HealingItem>(heal, 0.5f, true).healingValue = 25;
        // These are scene objects at (6, 3) and (6, -3) outside the BasicRoid prefab, so Host's
        // Remap leaves them as they are, and every spawned BasicRoid gets these same two spots.
        Transform[] spots = { Make("Spot1", 6, 3).transform, Make("Spot2", 6, -3).transform };
        Enemy = Roid(Make("Enemy", 6, 0, tag: "Enemy"), spots, bullet, blood, heal);
        PlayerNearDetection near = Circle<PlayerNearDetection>(Make("NearRange", parent: Enemy), 1.5f, true);
        // Roid has already added the EnemyAgent, so GetComponent finds it here and links the
        // radius-1.5 trigger child to it.
        near.controller = Enemy.GetComponent<EnemyAgent>();
        Enemy.AddComponent<NavMeshInstantiator>().agent = Enemy.GetComponent<NavMeshAgent>();

        GameObject basicRoid = Roid(Prefab("BasicRoid", "Enemy"), spots, bullet, blood, heal);
        SwarmRoid = Prefab("SwarmRoid", "Enemy");
        SwarmRoid.AddComponent<Animator>();
        SwarmRoid.AddComponent<NavMeshAgent>();
        SwarmRoid.AddComponent<SwarmRoid>();
        Health swarmHealth = Circle<Health>(SwarmRoid, 0.3f, false);
        swarmHealth.swarmRoid = true;
        swarmHealth.maxHealth = 5;

        GameObject thick = Make("ThickRoid", 10, 6, tag: "Enemy");
        thick.AddComponent<Animator>();
        thick.AddComponent<NavMeshAgent>();
        ThickRoid thickRoid = thick.AddComponent<ThickRoid>();
        Health thickHealth = Circle<Health>(thick, 0.8f, false);
        thickHealth.thickEnemy = true;
        thickHealth.maxHealth = 30;
        near = Circle<PlayerNearDetection>(Make("NearRange", parent: thick), 3, true);
        near.isThickRoid = true;
        near.thickRoid = thickRoid;

        GameObject turret = Make("Turret", 10, -6, tag: "Enemy");
        turret.AddComponent<Animator>();
        TurretRoid turretRoid = turret.AddComponent<TurretRoid>();
        Health turretHealth = Circle<Health>(turret, 0.5f, false);
        turretHealth.turretRoid = true;
        turretHealth.maxHealth = 10;
        Make("Head", parent: turret).AddComponent<TurretDestroy>();
        GameObject lookLaser = Make("LookLaser", parent: turret);
        EnemyAimSound aimSound = lookLaser.AddComponent<EnemyAimSound>();
        // TurretRoid.Start takes a LineRenderer from under the turret with GetComponentInChildren,
        // and this one, disabled here, is the only one there; TurretRoid's Update then turns it on
        // while it chases.
        aimSound.lookLaser = lookLaser.AddComponent<LineRenderer>();
        aimSound.lookLaser.enabled = false;
        aimSound.laserAggro = Source(lookLaser, "LaserAggro", 0.5f);
        near = Circle<PlayerNearDetection>(Make("NearRange", parent: turret), 3, true);
        near.isTurret = true;
        near.turretRoid = turretRoid;

        GameObject boss = Make("Boss", -10, 10, tag: "Enemy");
        boss.AddComponent<Boss>();
        Health bossHealth = Circle<Health>(boss, 1, false);
        bossHealth.boss = true;
        bossHealth.maxHealth = 100;
        bossHealth.bossBar = Make("BossBar");
        Make("BulletPool");
        return basicRoid;
    }

    /// <summary>
    /// A basic enemy: it patrols its spots, with a sprite, a NavMesh agent, Health and two audio sources.
    /// </summary>
    static GameObject Roid(GameObject go, Transform[] spots, GameObject bullet, GameObject blood, GameObject heal)
    {
        go.AddComponent<SpriteRenderer>();
        Animator anim = go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        EnemyAgent agent = go.AddComponent<EnemyAgent>();
        agent.anim = anim;
        agent.moveSpots = spots;
        agent.bullet = bullet;
        agent.effect = blood;
        agent.heal = heal;
        agent.dropsHeal = true;
        // bulletsound is an AudioSource with a 0.3 s EnemyShot clip, and source is a second
        // AudioSource on the same object with no clip.
        agent.bulletsound = Source(go, "EnemyShot", 0.3f);
        agent.source = go.AddComponent<AudioSource>();
        agent.sounds = new[] { Clip("Growl0", 1), Clip("Growl1", 1), Clip("Growl2", 1) };
        agent.deathsounds = new[] { Clip("Death", 1) };
        agent.stunEffect = Make("StunEffect", parent: go);
        // The StunEffect object is inactive from the start, so Host's Awaken skips it and its
        // children until it becomes active and Host.ActiveChanged awakens them.
        agent.stunEffect.SetActive(false);
        Health health = Circle<Health>(go, 0.5f, false);
        health.enemy = true;
        health.maxHealth = 20;
        return go;
    }

    /// <summary>
    /// The wave spawner, with its banner Animator on its own object, where the banner's animation events reach it.
    /// </summary>
    static void BuildWaves(GameObject basicRoid, Interactible exit)
    {
        GameObject go = Make("WaveSpawner", 0, -15);
        WaveSpawner spawner = go.AddComponent<WaveSpawner>();
        spawner.anim = go.AddComponent<Animator>();
        spawner.waveName = Make("WaveName").AddComponent<Text>();
        spawner.door = exit;
        GameObject waveDoor = Make("WaveDoor", 0, -20);
        waveDoor.AddComponent<Animator>();
        // WaveDoor.Start fetches the Animator from its own object, and Openable sets that
        // Animator's can_open bool, so the two stay together.
        spawner.waveDoor = waveDoor.AddComponent<WaveDoor>();
        Transform[] spawnPoints = { Make("SpawnPoint", 12, -12).transform };
        // There are two waves, each with one enemy per group: the BasicRoid prefab, then the
        // SwarmRoid prefab twice, spawned every 0.5 s from the one point at (12, -12). ToArray
        // runs the Select now, so each wave adds its two 2 s AudioSources, such as "Wave 1 drums",
        // to the spawner's object during the build.
        Wave[] waves = new[] { "Wave 1", "Wave 2" }.Select(name => new Wave
        {
            waveName = name,
            typeOfEnemies = new[] { basicRoid, SwarmRoid, SwarmRoid },
            enemies1 = 1,
            enemies2 = 1,
            enemies3 = 1,
            spawnInterval = 0.5f,
            spawnPoints = spawnPoints,
            source1 = Source(go, name + " drums", 2),
            source2 = Source(go, name + " choir", 2)
        }).ToArray();
        // waves is a non-public instance field of WaveSpawner, so it is set through reflection. If
        // that field were renamed, GetField would return null and this line would throw.
        typeof(WaveSpawner).GetField("waves", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(spawner, waves);
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        spawner.waveMusic = music.AddComponent<MusicLogic>();
        spawner.waveMusic.clip = new[] { Clip("Intro", 1), Clip("Loop", 2), Clip("Outro", 1.5f) };
    }

    /// <summary>
    /// An interactible the player uses with E while in its range, which shows the interact icon.
    /// </summary>
    static Interactible Interact(GameObject go, GameObject icon, UnityAction action)
    {
        Interactible interactible = Circle<Interactible>(go, 1, true);
        // The event is created here, before AddListener adds the action to it.
        interactible.interactAction = new UnityEvent();
        interactible.interactKey = KeyCode.E;
        interactible.interactIcon = icon;
        interactible.interactAction.AddListener(action);
        return interactible;
    }

    /// <summary>
    /// The world: scenes, menus, popups, interactibles, doors, lava and healing; returns the wave exit.
    /// </summary>
    static Interactible BuildWorld(AudioManager audioManager)
    {
        GameObject handler = Make("SceneHandler");
        handler.AddComponent<Animator>();
        SceneHandler sceneHandler = handler.AddComponent<SceneHandler>();
        GameObject white = Make("WhiteTransition");
        sceneHandler.whiteTransition = white.AddComponent<Animator>();
        WhiteOn whiteOn = white.AddComponent<WhiteOn>();
        whiteOn.sh = sceneHandler;
        whiteOn.bossDeath = Source(white, "BossDeath", 2);
        white.AddComponent<WhiteOff>();
        sceneHandler.checkPointObject = Make("Checkpoint", 5, -2);

        GameObject pause = Make("PauseMenu");
        PauseMenu pauseMenu = pause.AddComponent<PauseMenu>();
        pauseMenu.am = Mixer;
        pauseMenu.PauseScreen = Make("PauseScreen", parent: pause);
        pauseMenu.sceneHandler = sceneHandler;
        pauseMenu.settings = Make("Settings", parent: pause);
        // Settings starts inactive, so its three sliders are not awakened until it is shown, while
        // SettingsMenu itself lives on the active pause object.
        pauseMenu.settings.SetActive(false);
        SettingsMenu settings = pause.AddComponent<SettingsMenu>();
        settings.maxSlider = Make("MasterSlider", parent: pauseMenu.settings).AddComponent<Slider>();
        settings.musicSlider = Make("MusicSlider", parent: pauseMenu.settings).AddComponent<Slider>();
        settings.sfxSlider = Make("SFXSlider", parent: pauseMenu.settings).AddComponent<Slider>();
        settings.audioMixer = Mixer;
        settings.settings = pauseMenu.settings;
        settings.pauseMenu = pauseMenu;

        Popup popup = Make("Popup").AddComponent<Popup>();
        popup.audioManager = audioManager;
        NotePopup = Prefab("NotePopup");
        NotePopup.AddComponent<Note>();
        KeypadNote = Prefab("KeypadNote");
        KeypadNote.AddComponent<Note>();
        // Keypad sits on the KeypadNote prefab, so only its clones run, and NumText, as a child,
        // is copied and remapped with each clone.
        Keypad keypad = KeypadNote.AddComponent<Keypad>();
        Make("Keypad", parent: KeypadNote);
        keypad.numText = Make("NumText", parent: KeypadNote).AddComponent<Text>();
        keypad.input = "";

        GameObject icon = Prefab("InteractIcon");
        icon.AddComponent<SpriteRenderer>();
        // The lambdas read the static note prefabs when the action is invoked, not when it is
        // wired here.
        Interact(Make("KeypadTerminal", -2, -4, tag: "Interactible"), icon, () => popup.loadPopup(KeypadNote));
        Interact(Make("Note", -2, 3, tag: "Interactible"), icon, () => popup.loadPopup(NotePopup));

        // This is a trigger box 2 wide and 1 high at (0, -9), and iLevelToLoad 0 is the main menu
        // scene that Register sets up.
        LevelLoader loader = Make("LevelExit", 0, -9).AddComponent<LevelLoader>();
        Box(loader.gameObject, 2, 1, true);
        loader.iLevelToLoad = 0;
        loader.sceneHandler = sceneHandler;
        GameObject elevator = Make("LockedElevator", 2, -4, tag: "Interactible");
        elevator.AddComponent<Animator>();
        Source(elevator, "ElevatorOpen", 1);
        Interactible ride = Interact(elevator, icon, loader.OpenScene);
        ride.canInteract = false;
        elevator.AddComponent<door>().inter = ride;

        GameObject lava = Make("Lava", 0, 6);
        Box(lava, 2, 2, true);
        lava.AddComponent<Lava>();
        Circle<HealingItem>(Make("HealingItem", 3, 6), 0.5f, true).healingValue = 25;

        // The wave exit sits at (0, -20), where the WaveDoor is. It starts locked and goes back to
        // BuildWaves as the spawner's door.
        Interactible exit = Interact(Make("WaveExit", 0, -20, tag: "Interactible"), icon, loader.OpenScene);
        exit.canInteract = false;
        return exit;
    }
}
