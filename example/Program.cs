// The example start: does the Unity host's part on the engine stand-in. It builds each scene in code, as the editor's
// scene files would (tags, fields and prefabs as a designer would have set them), then plays the game as a player would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers a builder for each scene name with Engine, then plays two scripted sessions one Step
/// at a time at 60 Steps a second: first the settings scene, then the fight. Each builder makes
/// GameObjects, adds components and fills their public fields. Inactive objects made by Prefab act
/// as templates that other components reference. The call order in Main matters: LoadScene only
/// records a request, which the next Step carries out by running the registered builder. PlayFight
/// reads objects of MainScene, so it relies on the scene that PlaySettings' last button press
/// leaves loaded. The key labels, screen settings and one line per second of the fight are printed
/// to the console.
/// </summary>
public static class Program
{
    /// <summary>
    /// One Step of 1/60 s, about 0.0167 s. PlayFight's counts of 60 frames a second and 30 * 60
    /// frames for about 30 seconds assume this value.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    /// <summary>
    /// The point the three portals are placed around, 5 units out, and where the BeamSpawner sits.
    /// </summary>
    private static readonly Vector3 Center = new Vector3(-0.5f, -2.5f, 0);

    // The keybind buttons, in the order in which KeyManager's Assign methods write the checks.
    private static readonly (string name, KeyBindingActions action, KeyCode key)[] Buttons =
    {
        ("Up", KeyBindingActions.Up, KeyCode.W),
        ("Down", KeyBindingActions.Down, KeyCode.S),
        ("Left", KeyBindingActions.Left, KeyCode.A),
        ("Right", KeyBindingActions.Right, KeyCode.D),
        ("Rotate Right", KeyBindingActions.RotateRight, KeyCode.E),
        ("Rotate Left", KeyBindingActions.RotateLeft, KeyCode.Q),
        ("Reset Rotation", KeyBindingActions.ResetRotation, KeyCode.Z),
    };

    /// <summary>
    /// The first Step is needed because LoadScene only sets Engine.sceneToLoad. The Settings
    /// builder runs at the end of that Step, so before it PlaySettings would find no ScreenManager.
    /// </summary>
    public static void Main()
    {
        // Registration must come first: Step calls scenes[sceneName]() for the requested name,
        // which throws KeyNotFoundException for a name never registered.
        RegisterScenes();
        SceneManager.LoadScene("Settings");
        Engine.Step(FrameTime);
        PlaySettings();
        PlayFight();
    }

    public static void RegisterScenes()
    {
        Engine.RegisterScene("Settings", BuildSettings);
        Engine.RegisterScene("MainScene", BuildMainScene);
        // GameOver and Victory share one builder, which makes only the Buttons object; only the
        // active scene name tells them apart, and PlayFight prints that name.
        Engine.RegisterScene("GameOver", BuildEndScene);
        Engine.RegisterScene("Victory", BuildEndScene);
    }

    private static void BuildSettings()
    {
        new GameObject("SettingsManager") { tag = "SettingsManager" }.AddComponent<Settings>();
        KeyBindings bindings = ScriptableObject.CreateInstance<KeyBindings>();
        // One check per entry of Buttons, in the same order, so the starting keys are W, S, A, D,
        // E, Q and Z.
        bindings.keybindingChecks = Array.ConvertAll(Buttons, button => new KeyBindings.KeybindingCheck { keyAction = button.action, keyCode = button.key });
        // The tag lets PlaySettings reach the KeyManager through FindGameObjectWithTag.
        new GameObject("InputManager") { tag = "InputManager" }.AddComponent<KeyManager>().bindings = bindings;

        ScreenManager screens = new GameObject("ScreenManager").AddComponent<ScreenManager>();
        screens.mainScreen = new GameObject("Main Screen");
        screens.keybindScreen = new GameObject("Keybind Screen");
        screens.resolutionScreen = new GameObject("Resolution Screen");
        // The keybind and resolution screens start inactive, so Engine neither wakes nor starts
        // the behaviours under them until they are active in the hierarchy.
        screens.keybindScreen.SetActive(false);
        screens.resolutionScreen.SetActive(false);
        // PlaySettings reads each label as keybindScreen child i, first child. The buttons must
        // therefore stay the keybind screen's children in Buttons order, with "Text" as each
        // button's first child.
        foreach ((string name, KeyBindingActions action, KeyCode key) in Buttons)
        {
            GameObject button = Child(name, screens.keybindScreen);
            // The label's KeybindButtonText and the Text it writes to sit on the same child
            // object.
            KeybindButtonText label = Child("Text", button).AddComponent<KeybindButtonText>();
            label.text = label.gameObject.AddComponent<Text>();
            label.action = action;
        }
        new GameObject("ResolutionManager").AddComponent<ResolutionManager>();
        // PlaySettings finds this object by the name "Buttons" to leave the settings scene.
        new GameObject("Buttons").AddComponent<GameOverScene>();
    }

    private static void BuildMainScene()
    {
        // PlayFight reports this object's child count as the number of bullets.
        new GameObject("BulletHolder") { tag = "BulletHolder" };
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(-0.5f, 1.5f, 0);
        // Engine.Physics only checks overlaps from a collider whose object has a Rigidbody2D. The
        // player is the only such object here, so every touch in this scene involves the player,
        // whose collider keeps the default radius 0.5.
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        // Health and maxHealth are both 100, so the player starts at full health.
        stats.health = stats.maxHealth = 100;
        stats.regen = 2;
        player.AddComponent<PlayerMovement>();
        Child("Right Sprite", player);
        // Only the right sprite starts active.
        Child("Left Sprite", player).SetActive(false);
        new GameObject("Main Camera").AddComponent<MainCamerMovement>().keyboardSensitivity = 2f;
        HealthUI healthUI = new GameObject("HealthUI").AddComponent<HealthUI>();
        healthUI.healthText = healthUI.gameObject.AddComponent<Text>();
        healthUI.healthSlider = healthUI.gameObject.AddComponent<Slider>();
        healthUI.player = player;
        new GameObject("Timer").AddComponent<Timer>();

        // Prefab makes the bullet inactive, so Engine never wakes or updates it and Physics skips
        // its collider. It serves only as the object the shotgun volleys reference.
        StraightLineBullet bullet = Prefab("Bullet").AddComponent<StraightLineBullet>();
        bullet.damage = 1;
        bullet.speed = 6f;
        bullet.range = 15f;
        // With the player's 0.5, a bullet touches when the two centres are within 0.15 + 0.5 =
        // 0.65.
        bullet.gameObject.AddComponent<CircleCollider2D>().radius = 0.15f;
        Shotgun shotgun = Prefab("Shotgun").AddComponent<Shotgun>();
        // All three volleys reference the same single bullet template.
        shotgun.VolleyOne = new[] { bullet.gameObject };
        shotgun.VolleyTwo = new[] { bullet.gameObject };
        shotgun.VolleyThree = new[] { bullet.gameObject };
        shotgun.delayOne = shotgun.delayTwo = 0.05f;
        shotgun.angleOffsets = new[] { -10f, 0f, 10f };
        CelestialPhase celestialPhase = Prefab("CelestialPhase").AddComponent<CelestialPhase>();
        celestialPhase.shotgunPrefabs = new[] { shotgun.gameObject };
        OryxPortalRotation portalRotation = Prefab("OryxPortalRotation").AddComponent<OryxPortalRotation>();
        // Two entries, both the same shotgun template.
        portalRotation.shotgunPrefabs = new[] { shotgun.gameObject, shotgun.gameObject };
        Beam beam = Prefab("Beam").AddComponent<Beam>();
        beam.damage = 5;
        beam.delay = 1f;
        beam.duration = 0.5f;
        beam.fade = 0.5f;
        // The collider starts disabled, and Physics skips disabled colliders, so a beam cannot
        // touch the player until the collider is enabled. Once it is enabled, the reach is 0.6 +
        // 0.5 = 1.1 between centres.
        CircleCollider2D beamCollider = beam.gameObject.AddComponent<CircleCollider2D>();
        beamCollider.radius = 0.6f;
        beamCollider.enabled = false;
        Child("Beam Sprite", beam.gameObject).AddComponent<SpriteRenderer>().enabled = false;

        GameObject oryx = new GameObject("Oryx 3");
        // 6.5 above Center and 7.5 above the player's start.
        oryx.transform.position = new Vector3(-0.5f, 9f, 0);
        oryx.AddComponent<Oryx3>().phases = new[] { celestialPhase.gameObject };
        for (int i = 0; i < 3; i++)
        {
            // The portals are 120° apart, measured clockwise from straight up. For example, i = 0
            // gives (sin 0, cos 0) * 5 = (0, 5) and lands at (-0.5, 2.5). i = 1 gives (4.33, -2.5)
            // and lands at (3.83, -5.0). i = 2 lands at (-5.33, -5.0).
            float angle = i * 120f * Mathf.Deg2Rad;
            // The names are "Oryx Portal", "Oryx Portal (1)" and "Oryx Portal (2)".
            GameObject portal = new GameObject(i == 0 ? "Oryx Portal" : $"Oryx Portal ({i})");
            portal.transform.position = Center + new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * 5f;
            portal.AddComponent<OryxPortal>().phases = new[] { portalRotation.gameObject };
        }
        BeamSpawner beamSpawner = new GameObject("BeamSpawner").AddComponent<BeamSpawner>();
        beamSpawner.transform.position = Center;
        beamSpawner.beamPrefab = beam.gameObject;
        beamSpawner.fireRadius = 10f;
    }

    private static void BuildEndScene()
    {
        new GameObject("Buttons").AddComponent<GameOverScene>();
    }

    /// <summary>
    /// Parenting ties the child to the parent: an inactive parent leaves it inactive in the
    /// hierarchy. Engine.Kept walks up the parents, and Engine.Remove marks the whole hierarchy, so
    /// the child is kept or removed along with its parent.
    /// </summary>
    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The object is inactive from the start, so it never runs and never collides; it is only
    /// referenced through the fields of other components.
    /// </summary>
    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    private static void PlaySettings()
    {
        ScreenManager screens = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
        // The keybind screen is switched to before the next Step, so its labels are awake and
        // started by the time they are read.
        screens.KeybindScreen();
        GameObject.FindGameObjectWithTag("InputManager").GetComponent<KeyManager>().AssignUpKey();
        // The press is followed by one Step and then released. Input.ClearEdges runs at the end of
        // every Step, so GetKeyDown(I) is true in exactly that one Step.
        Input.Press(KeyCode.I);
        Engine.Step(FrameTime);
        Input.Release(KeyCode.I);
        Engine.Step(FrameTime);
        // Prints one label for each of the seven buttons.
        for (int i = 0; i < screens.keybindScreen.transform.childCount; i++)
        {
            Console.WriteLine(screens.keybindScreen.transform.GetChild(i).GetChild(0).GetComponent<Text>().text);
        }
        screens.MainScreen();
        screens.ResolutionScreen();
        ResolutionManager resolution = GameObject.Find("ResolutionManager").GetComponent<ResolutionManager>();
        resolution.Set1366x768();
        resolution.SetFullscreen();
        // Screen's values are printed straight after the calls because SetResolution here changes
        // width, height and fullScreen at once.
        Console.WriteLine($"Screen {Screen.width}x{Screen.height}, full screen: {Screen.fullScreen}");
        GameObject.Find("Buttons").GetComponent<GameOverScene>().LoadGameScene();
        // The scene change requested by the button press happens at the end of this Step.
        Engine.Step(FrameTime);
    }

    // About 30 seconds of the fight, holding each bound key in turn for a second, a line a second, until an end scene loads.
    private static void PlayFight()
    {
        KeyCode[] holds = { KeyCode.I, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Q, KeyCode.E, KeyCode.Z };
        // At most 1800 Steps, about 30 seconds; the loop stops early once Application.hasQuit is
        // set.
        for (int frame = 0; frame < 30 * 60 && !Application.hasQuit; frame++)
        {
            // The held key changes every 60 frames and the cycle repeats every 7 seconds. For
            // example, frame 130 gives 130 / 60 = 2, which selects A.
            KeyCode hold = holds[frame / 60 % holds.Length];
            // The other keys are released before pressing. Press on a key already held adds no
            // down edge, so GetKeyDown sees each key only on the first frame of its hold.
            foreach (KeyCode key in holds)
            {
                if (key != hold)
                {
                    Input.Release(key);
                }
            }
            Input.Press(hold);
            Engine.Step(FrameTime);
            string scene = SceneManager.GetActiveScene().name;
            // Once an end scene is active, its Buttons object is used to end the game, and the
            // loop condition then stops on Application.hasQuit.
            if (scene != "MainScene")
            {
                Console.WriteLine(scene + " loaded: Quit");
                GameObject.Find("Buttons").GetComponent<GameOverScene>().EndGame();
            }
            else if (frame % 60 == 59)
            {
                Transform player = GameObject.FindGameObjectWithTag("Player").transform;
                // A turn about z alone has the quaternion (0, 0, sin(θ/2), cos(θ/2)), so
                // 2·atan2(z, w) recovers θ. For example, z = 0.383 and w = 0.924 give 2 × 22.5 =
                // 45 degrees.
                float turn = 2f * Mathf.Atan2(player.rotation.z, player.rotation.w) * Mathf.Rad2Deg;
                // Health is read from the Text on HealthUI. Beams are counted as the BeamSpawner's
                // children.
                Console.WriteLine($"{Time.time,5:F1}s {scene} holding {hold}: player {player.position} turned {turn:F0}, "
                    + $"health {GameObject.Find("HealthUI").GetComponent<Text>().text}, Oryx 3 {GameObject.Find("Oryx 3").transform.position}, "
                    + $"bullets {GameObject.Find("BulletHolder").transform.childCount}, beams {GameObject.Find("BeamSpawner").transform.childCount}");
            }
        }
    }
}
