using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu (build index 0) and the level (build index 1) in code, setting fields through
/// Engine.Set as Unity's inspector would.
/// </summary>
public static class Scenes
{
    public const int PlayerLayer = 8;

    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(Menu);
        Engine.Scenes.Add(Level);
    }

    private static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.transform.SetParent(parent);
        return go;
    }

    private static BoxCollider Box(string name, Vector3 position, Vector3 size, bool trigger = false, Transform parent = null)
    {
        BoxCollider box = Make(name, position, parent).AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // Sets field, value pairs.
    private static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            Engine.Set(target, (string)pairs[i], pairs[i + 1]);
        return target;
    }

    private static void Menu()
    {
        Console.WriteLine("Loaded scene 0: menu");
        GameObject menu = Make("Menu", Vector3.zero);
        Image image = Make("MusicButton", Vector3.zero, menu.transform).AddComponent<Image>();
        Set(menu.AddComponent<MainMenuController>(), "musicButtonImage", image);
    }

    private static void Level()
    {
        Console.WriteLine("Loaded scene 1: level");
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));

        GameObject cam = Make("Main Camera", new Vector3(0, 1.5f, 5));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        CameraController camera = cam.AddComponent<CameraController>();
        Transform helper = Make("DirectionalHelper", cam.transform.position, cam.transform).transform;

        GameObject player = Make("Player", new Vector3(0, 0, -10));
        player.tag = "Player";
        player.layer = PlayerLayer;
        CharacterController controller = player.AddComponent<CharacterController>();
        controller.center = new Vector3(0, 1, 0);
        controller.height = 2;
        controller.radius = 0.5f;
        Set(player.AddComponent<HealthController>(), "maxHealth", 3);
        PlayerCharacter character = player.AddComponent<PlayerCharacter>();
        MovementControl movement = player.AddComponent<MovementControl>();
        Animator animator = player.AddComponent<Animator>();
        Make("SlopeDirection", player.transform.position, player.transform);
        Transform overhead = Make("Overhead", player.transform.position + new Vector3(0, 2.5f, 0), player.transform).transform;
        Set(character, "animator", animator, "cameraHelper", helper, "overhead", overhead,
            "jumpForce", 5, "moveSpeed", 4, "runSpeed", 8, "crawlingSpeed", 2, "rotationSpeed", 10,
            "crawlingPosition", 0.5f, "standPosition", 1, "crawlingHeight", 1, "standingHeight", 2,
            "maxStamina", 5, "staminaRegen", 1, "interactRadius", 1.5f, "interactPosition", new Vector3(0, 1, 0));
        Set(movement, "speed", 4, "jumpSpeed", 6, "gravity", 20, "slopeLimit", 35,
            "cCrouchCenter", new Vector3(0, 0.5f, 0), "cCrouchHeight", 1, "cCrouchRadius", 0.5f,
            "ignorePlayer", (LayerMask)~(1 << PlayerLayer));
        Set(camera, "target", player.transform, "directionalHelper", helper,
            "cameraOffSet", new Vector3(0, 1.5f, 0), "collisionLayers", (LayerMask)1);

        Transform start = Make("StartPoint", Vector3.zero).transform;
        GameObject gameOver = Make("GameOver", Vector3.zero);
        gameOver.SetActive(false);
        Set(Make("IngameController", Vector3.zero).AddComponent<IngameController>(),
            "playerStartPos", start, "player", character, "gameOverScreen", gameOver);
        Make("TriggerController", Vector3.zero).AddComponent<TriggerController>();

        // Switches along x, each with its door behind it.
        Set(Box("Lever", new Vector3(10, 0.5f, -3), Vector3.one).gameObject.AddComponent<Lever>(), "key", 1);
        Set(Box("Timer", new Vector3(15, 0.5f, -3), Vector3.one).gameObject.AddComponent<RedstoneTimer>(), "key", 2, "activeTime", 3);
        Set(Box("PressOncePlate", new Vector3(20, 0.05f, 0), new Vector3(2, 0.1f, 2), true).gameObject.AddComponent<PressOncePlate>(), "key", 3);
        Set(Box("ContinuousPlate", new Vector3(25, 0.05f, 0), new Vector3(2, 0.1f, 2), true).gameObject.AddComponent<ContinuousPlate>(), "key", 4);
        for (int key = 1; key <= 4; key++)
        {
            GameObject door = Make("Door" + key, new Vector3(5 + 5 * key, 0, 10));
            DuoStateMotor motor = Set(door.AddComponent<DuoStateMotor>(), "animator", door.AddComponent<Animator>());
            Set(door.AddComponent<KeyMotor>(), "key", key, "slave", motor);
        }

        // Platforms, raised about 1 above the ground.
        BoxCollider moving = Box("MovingPlatform", new Vector3(-20, 1, 0), new Vector3(3, 0.2f, 3));
        GameObject[] points = { Make("Point1", new Vector3(-20, 1, 0)), Make("Point2", new Vector3(-20, 1, 10)) };
        Set(moving.gameObject.AddComponent<MovingPlatform>(), "pointsToGo", points, "speed", 2,
            "triggerForMove", Detector(moving.transform));
        BoxCollider falling = Box("FallingPlatform", new Vector3(-30, 1, 0), new Vector3(3, 0.2f, 3));
        falling.gameObject.AddComponent<Rigidbody>();
        Set(falling.gameObject.AddComponent<UseOnlyOncePlatform>(), "delayToFall", 1, "triggerForMove", Detector(falling.transform));

        Box("Slope", new Vector3(-40, 2, 20), new Vector3(4, 0.2f, 10)).transform.rotation = Quaternion.Euler(-50, 0, 0);
        Box("Wall", new Vector3(3, 1.5f, 0), new Vector3(0.5f, 4, 4));

        // Hazards.
        Set(Box("Spikes", new Vector3(35, 0.25f, 0), new Vector3(2, 0.5f, 2), true).gameObject.AddComponent<DamageTrigger>(),
            "damage", 1, "CheckTags", new[] { "Player" });
        GameObject clock = Make("ClockTrap", new Vector3(40, 0, 0));
        Set(clock.AddComponent<ClockTrap>(), "anim", clock.AddComponent<Animator>(), "delay", 1, "numberOfStates", 3);
        GameObject clockSpikes = Box("ClockSpikes", new Vector3(45, 0.25f, 0), new Vector3(2, 0.5f, 2), true).gameObject;
        clockSpikes.AddComponent<Animator>();
        Set(clockSpikes.AddComponent<ColliderClockTrap>(), "clockDelay", 1);
        Set(clockSpikes.AddComponent<DamageTrigger>(), "damage", 1, "CheckTags", new[] { "Player" });

        GameObject bullet = Box("Bullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true).gameObject;
        Set(bullet.AddComponent<DamageTrigger>(), "damage", 1, "CheckTags", new[] { "Player" });
        GameObject enemy = Make("Enemy", new Vector3(60, 0, 0));
        Set(enemy.AddComponent<HealthController>(), "maxHealth", 1);
        enemy.AddComponent<Animator>();
        Set(enemy.AddComponent<PatrolEnemy>(), "aggroDistance", 8, "delayBetweenDecisions", 1,
            "bullets", Engine.Prefab(bullet), "spawnBulletPos", Make("Muzzle", new Vector3(60, 1, 0.5f), enemy.transform).transform);

        Box("Treasure", new Vector3(70, 0.5f, 0), new Vector3(0.5f, 0.5f, 0.5f), true).gameObject.AddComponent<PickUpTreasure>();
        Make("Victory", Vector3.zero).AddComponent<VictoryScreen>();
    }

    // A trigger child just above the platform that parents riders to it.
    private static PlatformDetector Detector(Transform platform)
    {
        BoxCollider box = Box("Detector", platform.position + new Vector3(0, 0.3f, 0), new Vector3(3, 0.4f, 3), true, platform);
        return Set(box.gameObject.AddComponent<PlatformDetector>(), "transformForParenting", platform);
    }
}
