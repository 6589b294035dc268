// The start: it does the host's part of the game. It fills the build settings with scene builders
// (0 the menu, 1 and 2 the levels), loads scene 0, runs the frames and hands each typed tap to the
// handler that the button calls in Unity. Missing art is left out: the objects hold no meshes.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PolygonArsenal;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Forms order is shared across the file: Animal builds child i+1 as Forms[i], Level's landSpeeds
/// follow the same index, the animal buttons are made in this order, and a tapped form's index goes
/// to ButtonFunctions.ScaleUp.
/// </summary>
public static class Game
{
    public static readonly string[] Forms = { "tiger", "elephant", "shark", "bird", "snake", "man", "spider", "moose" };

    public static void Main()
    {
        // Invariant culture makes "wait 1.5" parse, and the status numbers print, with a dot as
        // the decimal mark whatever the machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Setup must come first, because LoadScene only records the pending index; the menu
        // builder runs at the end of the one 0.02 s frame that Run(step) plays. Its scripts have
        // woken by then but have not started.
        Setup();
        SceneManager.LoadScene(0);
        Engine.Run(Engine.step);
        Console.WriteLine(Status());
        string line;
        // The loop ends when standard input ends and ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // The seconds are rounded to whole 0.02 s frames: "wait 1" runs 50 frames, and "wait
            // 0.05" gives 2.5, which Math.Round takes to 2. A value that does not parse falls
            // through to the unknown-command branch.
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out var seconds)) Engine.Run(seconds);
            else if (words.Length == 2 && words[0] == "tap") Tap(words[1]);
            else
            {
                Console.WriteLine("unknown command: " + line.Trim());
                // An unknown command prints no status line; only waits and taps do.
                continue;
            }
            Console.WriteLine(Status());
        }
    }

    public static void Setup()
    {
        // Clearing first keeps a second Setup from appending duplicates. The list position is the
        // build index that LoadScene takes, so this order decides which builder each load runs.
        SceneManager.buildSettings.Clear();
        SceneManager.buildSettings.AddRange(new Action[] { Menu, Level, Level });
    }

    /// <summary>What a tap on the named button calls; a button that is not on screen says so.</summary>
    public static void Tap(string name)
    {
        // These lookups are made fresh on each tap because a scene load destroys and rebuilds the
        // objects. Each one is null when its scene is not loaded or its object is inactive, since
        // FindObjectsOfType only searches active objects.
        var buttons = Object.FindObjectOfType<ButtonFunctions>();
        var level = Object.FindObjectOfType<LevelManager>();
        var menu = Object.FindObjectOfType<MainMenu>();
        var enemy = Object.FindObjectOfType<TribalEnemy>();
        // Gives -1 for any name that is not a form, so those names go on to the button checks
        // below.
        int form = Array.IndexOf(Forms, name);
        // A form tap works only while the "Animal buttons" panel, which holds ButtonFunctions, is
        // active in the hierarchy.
        if (form >= 0 && buttons)
        {
            AnimalsController.instance.ChangeAnimal(name);
            buttons.ScaleUp(form);
        }
        else if (name == "start" && level) Object.FindObjectOfType<InGameManager>().OnstartButtonPress();
        else if (name == "next" && level) level.NextLevel();
        else if (name == "retry" && level) level.RetryLevel();
        else if (name == "skip" && level) level.OnSkipButtonPress();
        else if (name == "exit" && level) level.OnexitButtonPress();
        else if (name == "yes" && level) level.OnYSButtonPress();
        else if (name == "privacy" && menu) menu.PrivacyPolicy();
        else if (name == "throw" && enemy)
        {
            enemy.ActivateArrowInHand();
            enemy.ThrowArrow();
        }
        else Console.WriteLine("no " + name + " button on screen");
    }

    public static string Status()
    {
        // Time is the frame count × 0.02 s, so the first line reads "0.02s scene 0", followed by
        // Constant's state.
        var status = $"{Time.time:0.00}s scene {SceneManager.GetActiveScene().buildIndex}";
        // Constant survives scene loads, so its state also appears in the level scenes.
        if (Constant.instance) status += " " + Constant.instance.state;
        var player = Object.FindObjectOfType<AnimalsController>();
        if (player)
            status += $" | player z {player.transform.position.z:0.0} y {player.transform.position.y:0.0} {Form(player.transform)} {player.speed:0.##}";
        foreach (var opponent in Object.FindObjectsOfType<OpponentAnimalController>())
            status += $" | opponent z {opponent.transform.position.z:0.0} {Form(opponent.transform)} {opponent.speed:0.##}";
        var ui = Object.FindObjectOfType<UIManager>();
        if (ui)
            status += " | shown:" + Shown(ui.animalButtons, "buttons") + Shown(ui.tapToStartText, "tap") + Shown(ui.levelCompleteUI, "complete")
                + Shown(ui.levelFailedUI, "failed") + Shown(Constant.instance ? Constant.instance.exitPanel : null, "exit")
                + $" | level {ui.fromLevelTxt.text} > {ui.toLevelTxt.text} | progress {ui.progressSlider.value:0.00}";
        return status;
    }

    /// <summary>
    /// A null or destroyed screen converts to false, so it counts as not shown.
    /// </summary>
    static string Shown(GameObject screen, string name) => screen && screen.activeInHierarchy ? " " + name : "";

    /// <summary>The form shown: the first active child after the holder.</summary>
    public static string Form(Transform animal) =>
        Enumerable.Range(1, animal.childCount - 1).Select(animal.GetChild).FirstOrDefault(c => c.gameObject.activeSelf)?.name.ToLower();

    static void Menu()
    {
        // The SoundManager, Constant and AdManager share the root "Managers" object. Constant's
        // Awake marks that root to be kept, so everything under it, the exit panel included,
        // outlives later loads. Awake runs only after the builder returns, because Wake is held
        // off while loading.
        var managers = Make("Managers");
        Sounds(managers);
        var constant = managers.AddComponent<Constant>();
        constant.exitPanel = Make("Exit panel", managers.transform);
        constant.exitPanel.SetActive(false);
        managers.AddComponent<AdManager>();
        Make("Menu").AddComponent<MainMenu>();
    }

    static void Level()
    {
        // The player lane is x = -1.5 and carries all eight forms; the opponent at x = 1.5 gets
        // only the first seven, with no moose.
        var player = Animal("PLAYER", "animalsParent", -1.5f, 8);
        player.AddComponent<Rigidbody>();
        var effects = player.AddComponent<EffectsController>();
        effects.changefx = Effect("change", player);
        effects.celebrationEffect = Effect("celebration", player);
        player.AddComponent<AnimalsController>();
        // Indexed like Forms: tiger 6, elephant 0.5, shark 1, bird 3, snake 3, man 3, spider 2,
        // moose 2.5.
        float[] landSpeeds = { 6, 0.5f, 1, 3, 3, 3, 2, 2.5f };
        for (int i = 0; i < Forms.Length; i++)
        {
            // The offset of 1 skips child 0, the holder. The effects above were parented under the
            // holder, so they do not shift the form indices.
            var form = player.transform.GetChild(i + 1).gameObject;
            form.AddComponent<AnimalSpeed>().speed = landSpeeds[i];
            // Animal gives layer 9 to every form except elephant and moose, so only those six
            // forms get ObstacleCollision.
            if (form.layer == 9) form.AddComponent<ObstacleCollision>();
        }

        var opponent = Animal("OPPONENT", "opponentParent", 1.5f, 7).AddComponent<OpponentAnimalController>();
        opponent.changeEffect = Effect("opponent change", opponent.gameObject);
        opponent.speedEffect = Effect("opponent speed", opponent.gameObject);

        var camera = Make("Camera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.offset = new Vector3(0, 4, -8);
        // Starting at player + offset puts the camera at (-1.5, 4, -8) before the first frame.
        camera.transform.position = player.transform.position + follow.offset;
        var depth = camera.AddComponent<CameraDepthTextureMode>();
        // The mode is kept in a non-public field, so reflection sets it to Depth. This happens
        // before the script's Awake, which runs after the builder returns.
        typeof(CameraDepthTextureMode).GetField("depthTextureMode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(depth, DepthTextureMode.Depth);

        var ui = Make("UI").AddComponent<UIManager>();
        ui.mainUI = Make("Main UI", ui.transform);
        ui.tapToStartText = Make("Tap to start", ui.mainUI.transform);
        ui.progressSlider = Make("Progress", ui.mainUI.transform).AddComponent<Slider>();
        ui.fromLevelTxt = Make("From level", ui.mainUI.transform).AddComponent<TextMeshProUGUI>();
        ui.toLevelTxt = Make("To level", ui.mainUI.transform).AddComponent<TextMeshProUGUI>();
        // The complete and failed panels sit directly under UI rather than under Main UI, so
        // hiding Main UI does not hide them.
        ui.levelCompleteUI = Make("Level complete", ui.transform);
        ui.levelFailedUI = Make("Level failed", ui.transform);
        var buttons = Make("Animal buttons", ui.transform, "animalButtons");
        buttons.AddComponent<ButtonFunctions>();
        // One 150×150 button per form, created in Forms order.
        foreach (var form in Forms) Make(form + " button", buttons.transform).AddComponent<RectTransform>().sizeDelta = new Vector2(150, 150);

        var manager = Make("Game manager");
        manager.AddComponent<InGameManager>();
        manager.AddComponent<LevelManager>();
        Sounds(Make("Sound manager"));

        // Zone boxes are centred on x and z. The 2-wide rock at x = -1.5 spans -2.5 to -0.5 and so
        // only reaches the player's lane; the opponent at 1.5 is 3 away, beyond the reach of (2 +
        // 1) / 2 = 1.5. The opponent's barrier mirrors it in the other lane.
        var rock = Zone("ROCK", "obstacleParent", -1.5f, 15, new Vector3(2, 2, 1));
        rock.AddComponent<ObstacleScript>();
        Pieces(rock);
        var barrier = Zone("Opponent obstacle", "Untagged", 1.5f, 15, new Vector3(2, 2, 0.5f));
        barrier.AddComponent<ObstacleScriptForOpponent>();
        Pieces(barrier);

        var tribal = Zone("Tribal enemy", "Untagged", -1.5f, 18, new Vector3(2, 2, 1));
        tribal.AddComponent<Animator>();
        var enemy = tribal.AddComponent<TribalEnemy>();
        // Taking the arrow out of the scene keeps it from running and leaves it only as the
        // template for Instantiate; the sparkle and pooled piece below are handled the same way.
        enemy.arrow = Engine.Prefab(Make("Arrow"));
        enemy.arrow.AddComponent<ArrowMovement>();
        enemy.arrowInHand = Make("Arrow in hand", tribal.transform);
        // The hand arrow starts hidden until ActivateArrowInHand runs.
        enemy.arrowInHand.SetActive(false);
        enemy.spineRb = Make("Spine", tribal.transform).AddComponent<Rigidbody>();

        // The 6-wide zones cover both lanes. The water, 10 deep around z = 35, spans z 30 to 40,
        // and the snake pit spans 50 to 55.
        var water = Zone("Water", "water", 0, 35, new Vector3(6, 2, 10));
        water.AddComponent<WaterColliderScript>();
        Make("Water surface", water.transform).AddComponent<WaterBob>();
        Zone("Snake pit", "snakeSpace", 0, 52.5f, new Vector3(6, 2, 5)).AddComponent<SnakeCollider>();
        Zone("Spider zone", "spiderPlace", 0, 66, new Vector3(6, 2, 2)).AddComponent<SpiderColliderScript>();
        Zone("Climbing wall", "height", 0, 80.5f, new Vector3(6, 4, 1)).AddComponent<ClimbingColliderScript>();
        var loop = Zone("Finish line", "finishLine", 0, 95, new Vector3(6, 10, 1)).AddComponent<PolygonLoopScript>();
        loop.chosenEffect = Engine.Prefab(Make("Finish sparkle"));
        loop.chosenEffect.AddComponent<ScaleDown>();

        var pool = Make("Pool").AddComponent<ObjectPooler>();
        pool.objectToPool = Engine.Prefab(Make("Pooled piece"));
        // The pool is given three copies of the pooled piece to hand out.
        pool.amountToPool = 3;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        // Without a parent the object is a scene root.
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        return made;
    }

    static void Box(GameObject owner, Vector3 size, bool trigger)
    {
        var box = owner.AddComponent<BoxCollider>();
        box.size = size;
        // Raising the centre by half the height makes the box stand on the object's position: a
        // height of 2 gives a centre at y = 1, so the box spans y 0 to 2.
        box.center = new Vector3(0, size.y / 2, 0);
        box.isTrigger = trigger;
    }

    static GameObject Zone(string name, string tag, float x, float z, Vector3 size)
    {
        var zone = Make(name, null, tag);
        // Zones sit on the ground at y = 0 and are triggers, so the animals pass through them and
        // get trigger messages.
        zone.transform.position = new Vector3(x, 0, z);
        Box(zone, size, true);
        return zone;
    }

    /// <summary>An animal: child 0 a holder that stays, then one child a form, only the tiger shown.</summary>
    static GameObject Animal(string name, string tag, float x, int forms)
    {
        var animal = Make(name, null, tag);
        animal.transform.position = new Vector3(x, 0, 0);
        Box(animal, Vector3.one, false);
        Make("Holder", animal.transform);
        for (int i = 0; i < forms; i++)
        {
            // The name is capitalised ("tiger" becomes "Tiger") and Form lower-cases it back. Only
            // shark, snake, man and spider are tagged with their own names.
            var form = Make(char.ToUpper(Forms[i][0]) + Forms[i].Substring(1), animal.transform,
                new[] { "shark", "snake", "man", "spider" }.Contains(Forms[i]) ? Forms[i] : "Untagged");
            form.layer = Forms[i] == "elephant" || Forms[i] == "moose" ? 8 : 9;
            form.AddComponent<Animator>();
            Box(form, Vector3.one, false);
            // Only child 1, the tiger, starts shown.
            form.SetActive(i == 0);
        }
        return animal;
    }

    static ParticleSystem Effect(string name, GameObject animal) =>
        Make(name + " effect", animal.transform.GetChild(0)).AddComponent<ParticleSystem>();

    static void Pieces(GameObject obstacle)
    {
        for (int i = 0; i < 2; i++)
        {
            var piece = Make("Piece", obstacle.transform);
            // Two loose rigidbody pieces sit at local x -0.5 and 0.5, one unit up.
            piece.transform.localPosition = new Vector3(i - 0.5f, 1, 0);
            piece.AddComponent<Rigidbody>();
        }
    }

    static void Sounds(GameObject owner)
    {
        var sound = owner.AddComponent<SoundManager>();
        sound.AS = owner.AddComponent<AudioSource>();
        sound.bgAudioSource = owner.AddComponent<AudioSource>();
        // Every public AudioClip field of SoundManager gets a clip named after that field, so a
        // PlayOneShot prints the field's name.
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
    }
}
