/*
 * Builds the level by creating its objects and components in code: the global managers and the
 * audio, the player with its animator events, abilities and particle children, the camera and the
 * UI, then each area at a fixed offset from the origin. Small helpers wrap the repeated pieces,
 * such as a named object at a local position, a box collider, an audio source, a particle system
 * with playOnAwake set and a sound manager. Set writes private serialized fields by name. Objects
 * that later triggers reveal are built and wired first, then deactivated: the opened way, the
 * bridge, the beacons and the death screen.
 */
using System;
using System.Reflection;
using Climbing;
using Player.Flame;
using Scripts.Audio;
using Scripts.Common;
using Scripts.Common.Interactable;
using Scripts.Common.Interactable.Hud;
using Scripts.Common.Triggerables;
using Scripts.Common.Triggers;
using Scripts.Common.UI;
using Scripts.Enemies.Boars;
using Scripts.Enemies.BoarsStealth;
using Scripts.Game;
using Scripts.InputManager;
using Scripts.Particles;
using Scripts.Player;
using Scripts.Player.CameraSpace;
using Scripts.Player.Movement;
using Scripts.Player.Stats;
using Scripts.Player.Stealth;
using Scripts.Puzzles.Gate;
using Scripts.UI;
using Scripts.Video;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// Scene 1, the level. The player starts at the origin facing +z, inside the first checkpoint; the
// level's places lie about 20-40 units away: LEDGES north (+z), PUZZLE north-east, GATE east (+x), FLAMES
// south-east, BOAR and COVER south, STAMPEDE south-west, WATER west (behind CheckPoint2), ENDTRIGGER
// north-west.
public static class LevelScene
{
    public static void Build()
    {
        Make("InputManager").AddComponent<InputManager>();
        Make("GameState").AddComponent<GameState>();
        Make("EventSystem", tag: "EventSystem").AddComponent<EventSystem>();
        AudioMixer mixer = new AudioMixer { name = "Mixer" };
        // Both snapshots belong to the one mixer, and both cutscene components below receive this
        // same pair.
        AudioMixerSnapshot startSnap = new AudioMixerSnapshot(mixer, "Start"), cutsceneSnap = new AudioMixerSnapshot(mixer, "Cutscene");
        // Both clips are shared further down: the canyon theme goes to the music source and the
        // stealth boar controller, and the chase theme goes to the stealth boar controller and the
        // stampede controller.
        AudioClip canyonTheme = Assets.Clip("CanyonTheme", 60), chaseTheme = Assets.Clip("ChaseTheme", 60);

        GameObject music = Make("MusicAudioManager", tag: "MusicAudioManager");
        // Only the first source plays on awake, looping the canyon theme; the second also loops
        // but starts with no clip.
        Source(Make("Audio Source 1", music.transform), canyonTheme, true).loop = true;
        Source(Make("Audio Source 2", music.transform), null).loop = true;
        music.AddComponent<StaticAudioManager>();

        // The player.
        GameObject player = Make("Player", tag: "Player");
        CharacterController controller = player.AddComponent<CharacterController>();
        // The capsule is 1.8 tall and centred at 0.9, so its bottom sits on the player's pivot.
        controller.center = new Vector3(0, 0.9f, 0);
        controller.height = 1.8f;
        controller.radius = 0.3f;
        Animator animator = player.AddComponent<Animator>();
        // Each climb clip sends its end event, the direct climb at 1 s and the platform climb at
        // 1.2 s. ClimbClip, added below, handles these events by lifting the pelvis 1.2 or 1.3
        // units.
        animator.AddClipEvent("IsDirectClimbingTrigger", 1f, "DirectClimbEnd");
        animator.AddClipEvent("IsDirectClimbingTrigger", 1f, "STARTTHEFUCKWORKINGFIXSTART");
        animator.AddClipEvent("ClimbToPlatform", 1.2f, "ClimbToPlatformEnd");
        animator.AddClipEvent("ClimbToPlatform", 1.2f, "STARTTHEFUCKWORKINGFIXSTART");
        player.AddComponent<ClimbClip>();
        // The shimmy clip sends PlayShimmySound at 0.4 s and carries the same true flag as the
        // boar's step event further down.
        animator.AddClipEvent("HorizontalClimb", 0.4f, "PlayShimmySound", true);
        player.AddComponent<OthliStatistics>();
        player.AddComponent<MovementBehaviour>();
        player.AddComponent<PlayerHealth>();
        player.AddComponent<PlayerDeathManager>();
        player.AddComponent<Stealth>();
        player.AddComponent<Climbing.Climbing>();
        // The death, climb and shimmy sounds come in pairs that share one group name. Sounds
        // reuses an AudioManager3D already on the player if one is present.
        Sounds<AudioManager3D>(player, Assets.Sound("AbilityMenu", 0.5f), Assets.Sound("Death1", 1, "Death"), Assets.Sound("Death2", 1, "Death"),
            Assets.Sound("Plunge", 1), Assets.Sound("grab_ledge", 0.5f), Assets.Sound("Climb1", 0.8f, "climb"), Assets.Sound("Climb2", 0.8f, "climb"),
            Assets.Sound("Shimmy1", 0.3f, "shimmy"), Assets.Sound("Shimmy2", 0.3f, "shimmy"));
        // Each ability is a new ScriptableObject, unlocked, with its own particle colour. Only
        // LeopardDash has a nonzero effect length, which is 5.
        player.AddComponent<ActivateAbility>().abilities = new Ability[] {
            Ability<BoulderPushAbility>("BoulderPush", 0, new Color(0.6f, 0.4f, 0.2f)),
            Ability<LeopardDashAbility>("LeopardDash", 5, Color.yellow),
            Ability<WallClimbAbility>("WallClimb", 0, Color.green),
            Ability<StoneskinAbility>("Stoneskin", 0, Color.grey) };
        player.AddComponent<FlyMode>();
        // The chain is pelvis at 0.88, HeadLocation 0.6 above it (1.48 above the feet) and
        // OffsetPoint at the head. ClimbClip looks up pelvis by that name as a direct child of the
        // player, so renaming or moving it breaks the climb motion.
        Make("OffsetPoint", Make("HeadLocation", Make("pelvis", player.transform, new Vector3(0, 0.88f, 0)).transform, new Vector3(0, 0.6f, 0)).transform);
        Particles(Make("AbilityParticles", player.transform, new Vector3(0, 1, 0)));
        GameObject leopardParticles = Make("LeopardParticles", player.transform);
        Particles(leopardParticles);
        leopardParticles.AddComponent<LeopardParticleActivation>();
        GameObject flame = Make("Flame", player.transform, new Vector3(0, 1.2f, 0));
        Particles(Make("FlameCore", flame.transform));
        Particles(Make("FlameSparks", flame.transform));
        flame.AddComponent<PlayerFlameBehaviour>();

        // The camera starts 3 units up and 10 behind the player's start, tagged MainCamera.
        GameObject camera = Make("CAMERA", null, new Vector3(0, 3, -10), "MainCamera");
        camera.AddComponent<Camera>();
        // Three private fields are set in one call as name and value pairs. The literals carry the
        // f suffix because FieldInfo.SetValue does not narrow a boxed double into a float field.
        Set(camera.AddComponent<CameraBehaviour>(), "minimalZoom", 3f, "maximalZoom", 10f, "detectionWidth", 0.2f);

        // The user interface.
        Make("AbilityUI", tag: "AbilityUI").AddComponent<AbilityUISelect>();
        GameObject activeAbilityUI = Make("ActiveAbilityUI", tag: "ActiveAbilityUI");
        // One child Image per animal icon, created in this fixed order.
        foreach (string icon in new[] { "Boar", "Leopard", "Monkey" })
            Make(icon, activeAbilityUI.transform).AddComponent<Image>();

        GameObject pauseMenu = Make("PauseMenuUI", tag: "PauseMenuUI");
        GameObject continueButton = Make("ButtonContinue", pauseMenu.transform);
        continueButton.AddComponent<ButtonContinue>().buttonPressSound = Sounds<AudioManager>(Make("PauseMenuSound"), Assets.Sound("ButtonPress", 0.3f)); // not on the button: hiding the menu would cut it
        GameObject exitButton = Make("ButtonExit", pauseMenu.transform);
        exitButton.AddComponent<ButtonExit>();

        GameObject ui = Make("UI", tag: "UI");
        PauseScreenHandler pause = ui.AddComponent<PauseScreenHandler>();
        // The pause handler gets both buttons, continue first.
        pause.buttons = new[] { continueButton, exitButton };
        ui.AddComponent<MainMenuLoader>();
        // Each cutscene hides itself in Awake: the end trigger shows the ending, a finished scene load the start.
        GameObject endCutscene = Make("CutsceneEnd", ui.transform);
        Set(endCutscene.AddComponent<CallEndingCutscene>(), "startSnap", startSnap, "cutsceneSnap", cutsceneSnap);
        // Both cutscene videos are 8-second clips on a VideoPlayer next to their cutscene
        // component.
        endCutscene.AddComponent<VideoPlayer>().clip = Assets.Video("EndingCutscene", 8);
        GameObject startCutscene = Make("CutsceneStart", ui.transform);
        Set(startCutscene.AddComponent<CallStartCutscene>(), "startSnap", startSnap, "cutsceneSnap", cutsceneSnap);
        startCutscene.AddComponent<VideoPlayer>().clip = Assets.Video("StartCutscene", 8);

        GameObject gameOver = Make("GameOverUI", tag: "GameOverUI");
        GameObject screen = Make("BG", gameOver.transform);
        // The death screen starts as fully transparent black, and its fade component is given
        // half-transparent black as a second colour. The whole screen, text included, is then
        // deactivated.
        screen.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        screen.AddComponent<FadeInAndOutDeathScreen>().halfTransparent = new Color(0, 0, 0, 0.5f);
        GameObject respawnText = Make("RespawnText", screen.transform);
        respawnText.AddComponent<Text>().text = "Respawning";
        respawnText.AddComponent<FadeOut>();
        screen.SetActive(false);
        // RETRY is a root object, not a child of GameOverUI.
        GameObject retry = Make("RETRY");
        retry.AddComponent<Image>();
        retry.AddComponent<SetReference>();
        retry.AddComponent<SetButtonAsFirstSelected>();

        // Checkpoints: the first around the start, the second on the way west to the water.
        CheckPoint("CheckPoint1", Vector3.zero);
        CheckPoint("CheckPoint2", new Vector3(-20, 0, 0));
        // The ground's top face is at y 0, because the 1-thick box is centred half a unit down. At
        // 400 wide it reaches past each area, the farthest being at 60 on both axes.
        Box(Make("Ground"), new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), false);

        // LEDGES, north: a low wall to climb directly and a long high one to hang from and shimmy along.
        GameObject ledges = Make("LEDGES", null, new Vector3(0, 0, 20));
        // The walls stand half a unit north of LEDGES, so their 1-deep boxes span world z 20 to
        // 21. LowWall is centred at x -4, 4 long and 1.25 tall; HighWall is centred at x 6, 8 long
        // and 1.45 tall.
        LedgeWall("LowWall", "LowLedge", ledges.transform, new Vector3(-4, 0, 0.5f), 4, 1.25f);
        LedgeWall("HighWall", "HighLedge", ledges.transform, new Vector3(6, 0, 0.5f), 8, 1.45f);

        // PUZZLE, north-east: a 6x6 map (grid x and y run against local x and z) with one wall tile.
        GameObject puzzleObject = Make("PUZZLE", null, new Vector3(30, 0, 30));
        GridPuzzleManager puzzle = puzzleObject.AddComponent<GridPuzzleManager>();
        // One pixel per tile: black marks the wall at (2, 2) and white marks the floor, the same
        // two colours the brush settings below map to Wall and Floor.
        puzzle.textureMap = new Texture2D(6, 6);
        for (int x = 0; x < 6; x++)
            for (int y = 0; y < 6; y++)
                puzzle.textureMap.SetPixel(x, y, x == 2 && y == 2 ? Color.black : Color.white);
        // Apply uploads the SetPixel changes to the texture.
        puzzle.textureMap.Apply();
        puzzle.tileSettings = ScriptableObject.CreateInstance<GridPuzzleSettings>();
        puzzle.tileSettings.name = "GridPuzzleSettings";
        puzzle.tileSettings.settings = new[] {
            new GridPuzzleSetting { brushType = GridPuzzleTileType.Floor, paintColor = Color.white },
            new GridPuzzleSetting { brushType = GridPuzzleTileType.Wall, paintColor = Color.black } };
        GridPuzzle grid = puzzleObject.AddComponent<GridPuzzle>();
        // All four sizes are 6, the texture's width and height.
        grid.columns = grid.rows = grid.mapWidth = grid.mapHeight = 6;
        // The boulders sit at grid (1, 1) and (3, 1) and the plates two rows further at (1, 3) and
        // (3, 3). The puzzle manager converts each grid position, and the result is used as a
        // local position under PUZZLE.
        Boulder("Boulder1", puzzle, new Vector2(1, 1));
        Boulder("Boulder2", puzzle, new Vector2(3, 1));
        Plate("PressurePlate1", puzzle, new Vector2(1, 3));
        Plate("PressurePlate2", puzzle, new Vector2(3, 3));

        // GATE, east: two stone circles, three levers (the third turns both), the opened way and its preview.
        GameObject gate = Make("GATE", null, new Vector3(30, 0, 0));
        // The circles sit 3 up and 4 beyond GATE's origin, while the levers are 2 before it. The
        // last argument is each circle's correct position out of the 4 that Circle sets.
        MayaCircleBehaviour circle1 = Circle("Circle1", gate.transform, new Vector3(-2, 3, 4), 1);
        MayaCircleBehaviour circle2 = Circle("Circle2", gate.transform, new Vector3(2, 3, 4), 2);
        Lever("Lever1", gate.transform, new Vector3(-4, 0, -2), circle1);
        Lever("Lever2", gate.transform, new Vector3(0, 0, -2), circle2);
        // Lever3's trigger list holds both circles, so it turns them together.
        Lever("Lever3", gate.transform, new Vector3(4, 0, -2), circle1, circle2);
        GameObject openedWay = Make("OpenedWay", gate.transform, new Vector3(0, 0, 6));
        Box(openedWay, new Vector3(0, 0.25f, 0), new Vector3(4, 0.5f, 4), false);
        TriggerRigidbody way = openedWay.AddComponent<TriggerRigidbody>();
        // The opened way is built with its floor and TriggerRigidbody, then deactivated; the
        // puzzle's triggers list reaches it through that TriggerRigidbody.
        openedWay.SetActive(false);
        GameObject preview = Make("PreviewCamera", gate.transform, new Vector3(0, 6, -8));
        // This aims the preview at the opened way. Both are children of an unrotated GATE, so the
        // camera at world (30, 6, -8) looks at (30, 0, 6).
        preview.transform.LookAt(openedWay.transform.position);
        gate.AddComponent<MayaPuzzleBehaviour>().lockCirclesWhenPuzzleIsDone = true;
        gate.GetComponent<MayaPuzzleBehaviour>().triggers = new Triggerable[] { way, preview.AddComponent<CameraSnap>() };

        // FLAMES, south-east: a row of interactables, then a lever that shows a bridge and lights a flame.
        Transform flames = Make("FLAMES", null, new Vector3(30, 0, -30)).transform;
        // The interactables run along x relative to FLAMES: the torch at -10, the generic flame at
        // -5, the leopard pedestal at 0, the monkey pedestal at 5 and the pickup at 10.
        ActivateTorchFlame torch = Interactable<ActivateTorchFlame>("Torch", flames, new Vector3(-10, 0, 0));
        torch.gameObject.AddComponent<BeforeCutsceneOnePlays>();
        // The torch hint is the one-time kind, so Hint gives it a 3-second automatic fade-out; the
        // generic flame's hint is repeating.
        Hint(torch.gameObject, "A torch. It goes out when you die.", true);
        GameObject torchFlames = Make("ToonTorchFlames", torch.transform, new Vector3(0, 1.5f, 0));
        Particles(torchFlames);
        Particles(Make("Embers", torchFlames.transform));
        ActivateGenericFlame genericFlame = Interactable<ActivateGenericFlame>("GenericFlame", flames, new Vector3(-5, 0, 0));
        Particles(Make("Fire", genericFlame.transform, new Vector3(0, 1, 0)));
        Hint(genericFlame.gameObject, "Press Interact to light the flame", false);
        Beacon(Interactable<ActivateLeopardFlame>("LeopardFlame", flames, Vector3.zero).transform);
        Beacon(Interactable<ActivateMonkeyFlame>("MonkeyFlame", flames, new Vector3(5, 0, 0)).transform);
        Interactable<Pickup>("Pickup", flames, new Vector3(10, 0, 0));
        GameObject bridge = Make("Bridge", flames, new Vector3(-5, 0, -8));
        Box(bridge, new Vector3(0, 0.25f, 0), new Vector3(2, 0.5f, 4), false);
        TriggerRigidbody bridgeTrigger = bridge.AddComponent<TriggerRigidbody>();
        // The bridge is deactivated after its TriggerRigidbody is added, which lets the lever's
        // trigger list hold it.
        bridge.SetActive(false);
        GameObject othliFlame = Make("OthliFlame", flames, new Vector3(5, 0, -8));
        Particles(othliFlame);
        TriggerOthliFlame othliFlameTrigger = othliFlame.AddComponent<TriggerOthliFlame>();
        // OthliFlame gets its own new pair of fire sounds.
        Sounds<AudioManager3D>(othliFlame, FireSounds());
        Lever("FlameLever", flames, new Vector3(0, 0, -6), bridgeTrigger, othliFlameTrigger);
        // The flicker light sits 10 units west of FLAMES and 3 up.
        GameObject flicker = Make("FLICKER", null, new Vector3(20, 3, -30));
        flicker.AddComponent<Light>();
        flicker.AddComponent<Flicker>();

        // BOAR, south: a sleeping stealth boar with three waypoints; COVER beside the third one.
        GameObject boar = Make("BOAR", null, new Vector3(0, 0, -40));
        // The attack trigger: small, so the player's contact with it starts only in the Attack state.
        Box(boar, new Vector3(0, 0.5f, 0), new Vector3(0.4f, 1, 0.4f), true);
        // The boar's collider is added before the agent. The 0.2 stopping distance is far below
        // the stampede data's value of 3.
        boar.AddComponent<NavMeshAgent>().stoppingDistance = 0.2f;
        BoarAnimator(boar);
        // The passive and aggressive sounds come in pairs under one group name each; the awaken
        // sound stands alone.
        Sounds<AudioManager3D>(boar, Assets.Sound("BoarAwaken", 1.5f), Assets.Sound("Passive1", 0.4f, "BoarPassive"), Assets.Sound("Passive2", 0.4f, "BoarPassive"),
            Assets.Sound("Aggressive1", 0.4f, "BoarAggressive"), Assets.Sound("Aggressive2", 0.4f, "BoarAggressive"));
        // The step sounds are not given to the AudioManager3D. Each one gets its own new
        // AudioSource on the boar through SetSource, and both reach BoarStepSounds through its
        // private sounds field.
        Sound step1 = Assets.Sound("Step1", 0.2f), step2 = Assets.Sound("Step2", 0.2f);
        step1.SetSource(Source(boar, null));
        step2.SetSource(Source(boar, null));
        Set(boar.AddComponent<BoarStepSounds>(), "sounds", new[] { step1, step2 });
        // The waypoints lie at world (-4, 0, -40), (4, 0, -40) and (0, 0, -34).
        Transform waypoints = Make("Waypoints", boar.transform).transform;
        Waypoint("Waypoint1", waypoints, new Vector3(-4, 0, 0));
        Waypoint("Waypoint2", waypoints, new Vector3(4, 0, 0));
        Waypoint("Waypoint3", waypoints, new Vector3(0, 0, 6));
        EnemyAI enemyAI = boar.AddComponent<EnemyAI>();
        // The boar starts asleep, with an attack speed of 3 and an attack turn speed of 180.
        enemyAI.startInSleepState = true;
        enemyAI.attackSpeed = 3;
        enemyAI.attackTurnSpeed = 180;
        // COVER is a 3-unit cube trigger tagged Stealth with its base on the ground, spanning
        // world z -31.5 to -28.5.
        Box(Make("COVER", null, new Vector3(0, 0, -30), "Stealth"), new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3), true);
        // The controller shares the boar's position and has its own AudioSource with no clip.
        GameObject stealthMusic = Make("StealthBoarController", null, new Vector3(0, 0, -40));
        Source(stealthMusic, null);
        StealthBoarController stealthBoarController = stealthMusic.AddComponent<StealthBoarController>();
        stealthBoarController.chaseThemeMusic = chaseTheme;
        stealthBoarController.boarStingSound = Assets.Clip("BoarSting", 2);
        stealthBoarController.canyonTheme = canyonTheme;

        // STAMPEDE, south-west: two boars that run at the player via midPathPoint once started.
        GameObject stampede = Make("STAMPEDE", null, new Vector3(-30, 0, -30));
        // STAMPEDE's own source carries the chase-start clip, and a child object gets a second,
        // empty source.
        Source(stampede, Assets.Clip("BoarChaseStart", 2));
        Source(Make("BoarStampedeSound", stampede.transform), null);
        // The boars start 10 south of STAMPEDE, at world z -40.
        StampedeBoar("StampedeBoar1", stampede.transform, new Vector3(-2, 0, -10));
        StampedeBoar("StampedeBoar2", stampede.transform, new Vector3(2, 0, -10));
        EnemyBoarsController boars = stampede.AddComponent<EnemyBoarsController>();
        boars.chaseThemeMusic = chaseTheme;
        // This reads the clip back from the AudioSource added to STAMPEDE above, so that Source
        // call has to stay before this line.
        boars.chaseStartString = stampede.GetComponent<AudioSource>().clip;
        // midPathPoint is in world coordinates: 8 north of STAMPEDE and 18 north of the boars'
        // starting line.
        boars.midPathPoint = new Vector3(-30, 0, -22);
        EnemyBoarBehaviourData boarData = ScriptableObject.CreateInstance<EnemyBoarBehaviourData>();
        boarData.name = "BoarBehaviourData";
        boarData.speed = 6;
        boarData.animiationSpeed = 1;
        boarData.attackRange = 2.5f; // beyond the agents' stopping distance of 2, set in EnemyBoarBehaviour.Start
        boarData.stoppingDistance = 3;
        // Both fields are private, so they are set by name.
        Set(boars, "behaviourData", boarData, "boarStampedeSound", Assets.Clip("BoarStampede", 6));

        // WATER, west; ENDTRIGGER, north-west; and the small scene scripts.
        GameObject water = Make("WATER", null, new Vector3(-30, 0, 0));
        // The water is a 6 by 6 trigger, 1 tall, with its base on the ground.
        Box(water, new Vector3(0, 0.5f, 0), new Vector3(6, 1, 6), true);
        water.AddComponent<DamagePlayer>().water = true;
        GameObject end = Make("ENDTRIGGER", null, new Vector3(-30, 0, 30));
        // The end trigger is 4 by 4 and 2 tall, the same shape as a checkpoint.
        Box(end, new Vector3(0, 1, 0), new Vector3(4, 2, 4), true);
        end.AddComponent<EnableEndCutscene>();
        // The music trigger gets an empty AudioSource next to its StartMusicTrigger.
        GameObject musicTrigger = Make("MUSICTRIGGER", null, new Vector3(10, 0, -10));
        Source(musicTrigger, null);
        musicTrigger.AddComponent<StartMusicTrigger>();
        Make("MOVERIGHT", null, new Vector3(60, 0, 60)).AddComponent<MoveRight>();
        Benchmark03 benchmark = Make("BENCHMARK", null, new Vector3(60, 0, -60)).AddComponent<Benchmark03>();
        // The benchmark runs with 2 NPCs and a font created by name.
        benchmark.NumberOfNPC = 2;
        benchmark.TheFont = new Font("LiberationSans");
    }

    /// <summary>
    /// Unlike Assets.Make, this always sets localPosition, root objects included; the default
    /// places the object at the origin.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default, string tag = null)
    {
        GameObject gameObject = Assets.Make(name, parent, tag);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    // Sets serialized fields by name (private ones too), as the scene file does: name, value, name, value ...
    static void Set(object target, params object[] fieldsAndValues)
    {
        // Arguments come in name and value pairs, so the array length must be even. For each name
        // the search climbs the base types until one declares the field, and a name found on no
        // type is passed over without error.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // Without DeclaredOnly, GetField on a derived type still misses an inherited
                // private field, which is why the loop climbs to the base types.
                FieldInfo field = type.GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null)
                    continue;
                field.SetValue(target, fieldsAndValues[i + 1]);
                break;
            }
    }

    static BoxCollider Box(GameObject gameObject, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Source(GameObject gameObject, AudioClip clip, bool playOnAwake = false)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        // Sources never loop here; callers set loop on the returned source when they need it.
        source.playOnAwake = playOnAwake;
        return source;
    }

    static ParticleSystem Particles(GameObject gameObject, bool playOnAwake = false)
    {
        ParticleSystem particles = gameObject.AddComponent<ParticleSystem>();
        // MainModule is a struct handle onto the particle system, so setting playOnAwake through
        // this copy still changes the system.
        ParticleSystem.MainModule main = particles.main;
        main.playOnAwake = playOnAwake;
        return particles;
    }

    // The manager already on the object (a RequireComponent) or a new one, given its sounds.
    static T Sounds<T>(GameObject gameObject, params Sound[] sounds) where T : AudioManager
    {
        T manager = gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
        // The manager's whole sound list is replaced, not appended to.
        manager.sounds = sounds;
        return manager;
    }

    static Sound[] FireSounds()
    {
        // Each call builds new Sound instances, so no two flames share one: ignite for 1 s, then
        // fire_loop for 4 s set to loop.
        Sound loop = Assets.Sound("fire_loop", 4);
        loop.loop = true;
        return new[] { Assets.Sound("ignite", 1), loop };
    }

    static T Ability<T>(string name, float effectLength, Color particleColor) where T : Ability
    {
        T ability = ScriptableObject.CreateInstance<T>();
        ability.name = name;
        ability.effectLength = effectLength;
        ability.unlocked = true;
        ability.particleColor = particleColor;
        // The sounds are named after the ability, so WallClimb gets WallClimbOn at 1 s and
        // WallClimbOff at 0.5 s.
        ability.activationSound = Assets.Sound(name + "On", 1);
        ability.deactivationSound = Assets.Sound(name + "Off", 0.5f);
        return ability;
    }

    static void CheckPoint(string name, Vector3 position)
    {
        GameObject checkPoint = Make(name, null, position, "CheckPoint");
        // The trigger has a 4 by 4 footprint and is 2 tall, with its base at ground level;
        // RespawnPoint sits at the checkpoint's own origin.
        Box(checkPoint, new Vector3(0, 1, 0), new Vector3(4, 2, 4), true);
        Make("RespawnPoint", checkPoint.transform);
    }

    // A solid wall of the given length (along x) and height, with a thin Ledge volume lying on its top.
    static void LedgeWall(string name, string ledgeName, Transform parent, Vector3 position, float length, float height)
    {
        GameObject wall = Make(name, parent, position);
        // The box is centred at half height so the wall rises from its origin; LowWall spans y 0
        // to 1.25.
        Box(wall, new Vector3(0, height / 2, 0), new Vector3(length, height, 1), false);
        // The ledge is centred at height plus 0.025 and is 0.05 thick, so it spans height to
        // height plus 0.05, for example 1.25 to 1.3 on the low wall.
        GameObject ledge = Make(ledgeName, wall.transform, new Vector3(0, height + 0.025f, 0), "Ledge");
        Box(ledge, Vector3.zero, new Vector3(length, 0.05f, 1), true);
        ledge.AddComponent<MeshFilter>().mesh = new Mesh();
        ledge.AddComponent<Ledge>();
    }

    static void Boulder(string name, GridPuzzleManager puzzle, Vector2 gridPosition)
    {
        GameObject boulder = Make(name, puzzle.transform, puzzle.GridPositionToWorldPosition(gridPosition));
        Box(boulder, new Vector3(0, 0.5f, 0), new Vector3(0.9f, 1, 0.9f), false);
        Source(boulder, Assets.Clip("BoulderMove", 0.5f));
        // The Boulder component keeps the grid coordinate, while its transform holds the converted
        // local offset.
        boulder.AddComponent<Boulder>().objectPosition = gridPosition;
    }

    static void Plate(string name, GridPuzzleManager puzzle, Vector2 gridPosition)
    {
        GameObject plate = Make(name, puzzle.transform, puzzle.GridPositionToWorldPosition(gridPosition));
        Box(plate, new Vector3(0, 0.25f, 0), new Vector3(0.5f, 0.5f, 0.5f), true);
        plate.AddComponent<BoulderPresurePlate>();
    }

    static MayaCircleBehaviour Circle(string name, Transform parent, Vector3 position, int correctPosition)
    {
        MayaCircleBehaviour circle = Make(name, parent, position).AddComponent<MayaCircleBehaviour>();
        // Each circle has 4 positions and the given correct one, turns about Z and uses a
        // movementTime of 0.5. The 4 stays an int and the time a float to match their fields.
        Set(circle, "circlePositions", 4, "correctPosition", correctPosition, "moveSound", Assets.Clip("CircleMove", 0.5f),
            "rotationAxis", MayaCircleBehaviour.Axis.Z, "movementTime", 0.5f);
        return circle;
    }

    // An object with a trigger box, its behaviour and an Interactable; fire sounds on the flames' managers.
    static T Interactable<T>(string name, Transform parent, Vector3 position) where T : InteractableBehaviour
    {
        GameObject gameObject = Make(name, parent, position);
        // The BoxCollider keeps Unity's default unit size and is not a trigger, unlike the ones
        // Box sets up.
        gameObject.AddComponent<BoxCollider>();
        T behaviour = gameObject.AddComponent<T>();
        gameObject.AddComponent<Interactable>();
        // When T has already brought an AudioManager3D, Sounds fills that manager rather than
        // adding a second one.
        if (gameObject.GetComponent<AudioManager3D>() != null)
            Sounds<AudioManager3D>(gameObject, FireSounds());
        return behaviour;
    }

    static void Lever(string name, Transform parent, Vector3 position, params Triggerable[] triggers)
    {
        LeverInteractable lever = Interactable<LeverInteractable>(name, parent, position);
        // triggerList is used right after AddComponent, so a new LeverInteractable must already
        // hold it.
        lever.triggerList.triggers = triggers;
        // Each lever gets its own data object with a 0.8-second crank clip and rotation turned on.
        lever.leverInteractableData = ScriptableObject.CreateInstance<LeverInteractableData>();
        lever.leverInteractableData.name = "LeverInteractableData";
        lever.leverInteractableData.audioClip = Assets.Clip("LeverCrank", 0.8f);
        lever.leverInteractableData.shouldRotate = true;
    }

    // The unlit beacon of an animal pedestal: lighting it activates the object, which starts its particles.
    static void Beacon(Transform pedestal)
    {
        // The beacon is placed 1.5 above the pedestal; it plays on awake but is built inactive.
        GameObject beacon = Make("ToonBeaconFlames", pedestal, new Vector3(0, 1.5f, 0));
        Particles(beacon, true);
        beacon.SetActive(false);
    }

    static void Hint(GameObject gameObject, string text, bool onlyAppearOnce)
    {
        InteractableHudData data = ScriptableObject.CreateInstance<InteractableHudData>();
        data.name = gameObject.name + "Hint";
        data.text = text;
        // Each hint creates its own TextMeshPro object at the scene root, 50 units below the
        // ground, and uses it as the text prefab.
        data.textMeshProPrefab = Make("HintTextPrefab", null, new Vector3(0, -50, 0)).AddComponent<TextMeshPro>();
        data.positionOffset = new Vector3(0, 2, 0);
        data.alwaysRotateTowardsCamera = true;
        data.minDistanceFromPlayer = 4;
        data.textFadeTime = 1;
        // A one-time hint fades out after 3 s; the repeating hint gets 0.
        data.autoFadeOutAfterSeconds = onlyAppearOnce ? 3 : 0;
        data.fontSize = 4;
        data.onlyAppearOnce = onlyAppearOnce;
        Set(gameObject.AddComponent<InteractableHudBehaviour>(), "hudData", data);
    }

    static void Waypoint(string name, Transform parent, Vector3 position)
    {
        GameObject waypoint = Make(name, parent, position);
        GameObject marker = Make("Marker", waypoint.transform);
        // The marker sits on the waypoint's origin and its flag 1 unit above it, both with empty
        // meshes.
        marker.AddComponent<MeshFilter>().mesh = new Mesh();
        Make("Flag", marker.transform, new Vector3(0, 1, 0)).AddComponent<MeshFilter>().mesh = new Mesh();
        waypoint.AddComponent<Waypoint>();
    }

    // The boar's running clip sends MakeStepSound at each step while it moves.
    static void BoarAnimator(GameObject boar)
    {
        (boar.GetComponent<Animator>() ?? boar.AddComponent<Animator>()).AddClipEvent("Vertical", 0.35f, "MakeStepSound", true);
    }

    static void StampedeBoar(string name, Transform parent, Vector3 position)
    {
        GameObject boar = Make(name, parent, position);
        EnemyBoarBehaviour behaviour = boar.AddComponent<EnemyBoarBehaviour>();
        // These reads rely on the boar already having an AudioSource and a NavMeshAgent once
        // EnemyBoarBehaviour is added; the speed of 6 matches the behaviour data's speed.
        boar.GetComponent<AudioSource>().playOnAwake = false;
        boar.GetComponent<NavMeshAgent>().speed = 6;
        BoarAnimator(boar);
        boar.AddComponent<BoarStepSounds>();
        // Roar names carry the boar's name, so the first boar gets StampedeBoar1Roar1 and
        // StampedeBoar1Roar2, both in the roars group.
        Sounds<AudioManager3D>(boar, Assets.Sound(name + "Roar1", 1.5f, "roars"), Assets.Sound(name + "Roar2", 1.5f, "roars"));
        behaviour.runSound = Assets.Clip("BoarRun", 1);
        behaviour.roarSounds = new[] { Assets.Clip("BoarRoar", 1.5f) };
    }
}
