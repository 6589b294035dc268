/*
 * Tests drive the game without a screen. The constructor sends Console output to a per-test
 * writer, resets the Engine and calls Game.Setup, and xUnit builds a new instance for each test,
 * so each test starts from the same state. Tests load scenes, move simulated time forward with
 * Engine.Run, press controls by name with Game.Tap, and use Put to move an animal straight to a z
 * position instead of waiting for it to run there. Sounds, effects, ads, links and quitting are
 * checked by counting exact lines in the captured output. Several tests call Engine.Reset inside a
 * loop so they can replay a case from the start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a feature of the game, played through the example's scenes and taps.</summary>
public class GameTests
{
    /// <summary>
    /// Holds everything the game prints during this test, and only this test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // This comes before Reset and Setup, so anything they print is captured too.
        Console.SetOut(output);
        Engine.Reset();
        Game.Setup();
    }

    static AnimalsController Player => AnimalsController.instance;
    static OpponentAnimalController Opponent => Object.FindObjectOfType<OpponentAnimalController>();
    static UIManager UI => UIManager.instance;
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Only whole lines that match exactly are counted, so "sound: stone extra" would not count as
    /// "sound: stone". Checks that allow more text on the line use Contains on the output instead.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

    /// <summary>
    /// The splash screen waits two seconds before it loads the level, as the first test shows, so
    /// 2.2 seconds is enough to leave the level scene active.
    /// </summary>
    static void ToLevel()
    {
        SceneManager.LoadScene(0);
        Engine.Run(2.2f);
    }

    /// <summary>
    /// The extra 0.1 seconds lets the start tap take effect before a test reads speeds or the UI.
    /// </summary>
    static void Play()
    {
        ToLevel();
        Game.Tap("start");
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Keeps x, sets y to 0 and sets z. The tests reach their zones by z: water at 28, snake pit at
    /// 48, spider zone at 63, wall at 78 and finish at 93.
    /// </summary>
    static void Put(Component animal, float z) => animal.transform.position = new Vector3(animal.transform.position.x, 0, z);

    [Fact]
    public void SplashLoadsTheSavedLevelAfterTwoSeconds()
    {
        SceneManager.LoadScene(0);
        // At 1.9 seconds the splash is still showing, and it opens the privacy link once. At 2.1
        // seconds scene 1 is active.
        Engine.Run(1.9f);
        Game.Tap("privacy");
        Assert.Equal(0, Scene);
        Assert.Equal(1, Count("url: https://privacy.example/privacy-policy.html"));
        Engine.Run(0.2f);
        Assert.Equal(1, Scene);
        Assert.Equal(Constant.GameState.levelLoaded, Constant.instance.state);

        // Each tuple gives the saved level and the range of build indexes it may land on. Level 2
        // must load index 2, while level 3 may land on 1 or 2.
        foreach (var (saved, first, last) in new[] { (2, 2, 2), (3, 1, 2) })
        {
            Engine.Reset();
            PlayerPrefs.SetInt("level1", saved);
            ToLevel();
            Assert.InRange(Scene, first, last);
        }
    }

    [Fact]
    public void LevelScreenShowsTheLevelsAndMovesTheSliderWithTheRun()
    {
        ToLevel();
        Assert.Equal(("1", "2"), (UI.fromLevelTxt.text, UI.toLevelTxt.text));
        Assert.False(UI.animalButtons.activeSelf || UI.levelCompleteUI.activeSelf || UI.levelFailedUI.activeSelf);
        Game.Tap("start");
        Engine.Run(1);
        float first = UI.progressSlider.value;
        Engine.Run(1);
        // The slider must reach at least 0.05 after one second, then gain at least 0.05 more in
        // the next second.
        Assert.InRange(first, 0.05f, UI.progressSlider.value - 0.05f);
    }

    [Fact]
    public void StartRunsEveryAnimalAndShowsTheButtons()
    {
        Play();
        Assert.True(UI.animalButtons.activeSelf);
        Assert.False(UI.tapToStartText.activeSelf);
        Assert.True(SoundManager.instance.bgAudioSource.enabled);
        Assert.Equal((6f, 5f), (Player.speed, Opponent.speed));
        Assert.Equal(Constant.GameState.playing, Constant.instance.state);
    }

    [Fact]
    public void FormButtonShowsThatFormAloneAndGrowsItsButton()
    {
        Play();
        var camera = Object.FindObjectOfType<CameraFollow>().transform;
        var buttons = UI.animalButtons.transform;
        float size = buttons.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
        Game.Tap("bird");
        Assert.Equal(3, Player.speed);
        // Only children 0 and 4 of the first nine are active after the bird tap.
        Assert.Equal(new[] { 0, 4 }, Enumerable.Range(0, 9).Where(i => Player.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal(1, Count("effect: change effect"));
        Engine.Run(0.1f);
        Assert.NotEqual(-1.5f, camera.position.x);
        Game.Tap("moose");
        Assert.Equal(2.5f, Player.speed);
        // The width from button 0 is read before any tap. After the moose tap, button 3 still has
        // that width and button 7 is 40 wider.
        Assert.Equal(new[] { size, size + 40 }, new[] { 3, 7 }.Select(i => buttons.GetChild(i).GetComponent<RectTransform>().sizeDelta.x));
        Game.Tap("shark");
        Assert.Equal(1, Player.speed);
    }

    [Fact]
    public void ObstacleHoldsEveryFormButElephantAndMooseWhichSmashIt()
    {
        Play();
        // By 2.5 seconds the player has reached the obstacle and stands at speed 0. The bird form
        // does not get it moving.
        Engine.Run(2.5f);
        Assert.Equal(0, Player.speed);
        Game.Tap("bird");
        Assert.Equal(0, Player.speed);
        var piece = Object.FindObjectOfType<ObstacleScript>().transform.GetChild(0);
        // Records the piece's starting z, so the test can see the smash push it forward.
        float z = piece.position.z;
        Game.Tap("elephant");
        Engine.Run(0.1f);
        Assert.Equal(1.5f, Player.speed);
        Assert.Contains("sound: stone", output.ToString());
        Assert.True(piece.position.z > z);
        Engine.Run(2.2f);
        Assert.Equal(0, piece.localScale.x);

        // A second run checks that the moose also passes the obstacle.
        Game.Tap("retry");
        Engine.Run(0.1f);
        Game.Tap("start");
        Engine.Run(2.5f);
        Game.Tap("moose");
        Engine.Run(0.1f);
        Assert.Equal(2.5f, Player.speed);
    }

    [Fact]
    public void WaterSlowsLandFormsAndLetsTheSharkSwim()
    {
        Play();
        Put(Player, 28);
        Engine.Run(0.5f);
        Assert.Equal(0.3f, Player.speed);
        Game.Tap("shark");
        Engine.Run(0.1f);
        Assert.Equal(2.5f, Player.speed);
        // At z 39 the bird is still in the water and slowed to 0.3. Six seconds later it has left
        // the water and runs at its normal 3.
        Put(Player, 39);
        Game.Tap("bird");
        Engine.Run(0.1f);
        Assert.Equal(0.3f, Player.speed);
        Engine.Run(6);
        Assert.Equal(3, Player.speed);
    }

    [Fact]
    public void SnakePitAndSpiderZoneSinkOtherFormsAndLetTheirOwnThrough()
    {
        // For each zone the player keeps the wrong form. It stops within one second with the
        // buttons hidden, the level fails one second later, and child 1 has sunk below y = -1.
        foreach (float zone in new[] { 48f, 63f })
        {
            Engine.Reset();
            Play();
            Put(Player, zone);
            Engine.Run(1);
            Assert.Equal(0, Player.speed);
            Assert.False(UI.animalButtons.activeSelf || UI.levelFailedUI.activeSelf);
            Engine.Run(1);
            Assert.True(UI.levelFailedUI.activeSelf);
            Assert.True(Player.transform.GetChild(1).position.y < -1);
        }

        // With the matching form the player crosses both zones. The spider turns to -90 on z and
        // then back to 0.
        Engine.Reset();
        Play();
        Put(Player, 47);
        Game.Tap("snake");
        Engine.Run(3.5f);
        Assert.Equal(3, Player.speed);
        Put(Player, 63);
        Game.Tap("spider");
        Engine.Run(1.9f);
        var spider = Player.transform.GetChild(7);
        // Compares the Euler angle as it was set, which only works because the Quaternion stub
        // returns angles unchanged.
        Assert.Equal(-90, spider.rotation.eulerAngles.z);
        Engine.Run(1);
        Assert.Equal(0, spider.rotation.eulerAngles.z);
        Assert.Equal(2, Player.speed);
        Assert.False(UI.levelFailedUI.activeSelf);
    }

    [Fact]
    public void ClimbingWallHoldsEveryFormButTheManWhoClimbsAndGoesOn()
    {
        Play();
        Put(Player, 78);
        Engine.Run(0.5f);
        Game.Tap("bird");
        Assert.Equal(0, Player.speed);
        Game.Tap("man");
        Engine.Run(1);
        // The climb is checked in steps: y between 1 and 3 after one second, y between 4 and 5.2
        // after three seconds, and z moved forward by more than 1. After that the tiger tap gives
        // full speed again.
        Assert.InRange(Player.transform.position.y, 1, 3);
        float z = Player.transform.position.z;
        Engine.Run(2);
        Assert.InRange(Player.transform.position.y, 4, 5.2f);
        Assert.True(Player.transform.position.z > z + 1);
        Game.Tap("tiger");
        Assert.Equal(6, Player.speed);
    }

    [Fact]
    public void OpponentTakesEachZonesFormByItselfAndTurnsBackToTiger()
    {
        Play();
        // Within one second the opponent takes the form that matches each zone. Once moved 6 units
        // back, it returns to tiger at speed 5 within 1.1 seconds.
        foreach (var (z, form) in new[] { (28f, "shark"), (48f, "snake"), (63f, "spider"), (78f, "man") })
        {
            Put(Opponent, z);
            Engine.Run(1);
            Assert.Equal(form, Game.Form(Opponent.transform));
            Put(Opponent, z - 6);
            Engine.Run(1.1f);
            Assert.Equal(("tiger", 5f), (Game.Form(Opponent.transform), Opponent.speed));
        }

        // The switch to elephant has no fixed time. The loop checks every 0.1 seconds, for up to
        // 40 steps (4 seconds).
        Put(Opponent, 13);
        bool elephant = false;
        for (int i = 0; i < 40 && !elephant; i++)
        {
            Engine.Run(0.1f);
            elephant = Game.Form(Opponent.transform) == "elephant";
        }
        Assert.True(elephant);
    }

    [Fact]
    public void FinishFirstCelebratesAndBehindTheOpponentFails()
    {
        Play();
        Put(Player, 93);
        Engine.Run(0.5f);
        Assert.Equal(0, Player.speed);
        // Reaching the finish stops the player, and the celebration effect and victory sound each
        // play once. The complete panel only shows after another 2.6 seconds.
        Assert.Equal((1, 1), (Count("effect: celebration effect"), Count("sound: victory")));
        Assert.False(UI.levelCompleteUI.activeSelf);
        Engine.Run(2.6f);
        Assert.True(UI.levelCompleteUI.activeSelf);
        Assert.Equal(Constant.GameState.levelComplete, Constant.instance.state);
        Assert.True(Object.FindObjectOfType<CameraFollow>().transform.position.x > 0);

        Game.Tap("retry");
        Engine.Run(0.1f);
        Game.Tap("start");
        // The opponent is placed ahead of the player at the finish, so this run must fail and play
        // the lose sound.
        Put(Opponent, 93);
        Put(Player, 90);
        Engine.Run(1);
        Assert.True(UI.levelFailedUI.activeSelf);
        Assert.False(UI.levelCompleteUI.activeSelf);
        Assert.Equal(1, Count("sound: lose"));
    }

    [Fact]
    public void LevelButtonsGoOnRetrySkipAndExit()
    {
        ToLevel();
        Game.Tap("skip");
        Engine.Run(0.1f);
        // With no skins saved, skip leaves the player on level 1.
        Assert.Equal((1, 1), (Scene, PlayerPrefs.GetInt("level1", 1)));

        Game.Tap("next");
        Engine.Run(0.1f);
        Assert.Equal((2, 2, 2), (Scene, PlayerPrefs.GetInt("level1", 0), PlayerPrefs.GetInt("levelnumber", 0)));
        Assert.Equal(("2", "3"), (UI.fromLevelTxt.text, UI.toLevelTxt.text));
        Game.Tap("next");
        Engine.Run(0.1f);
        Assert.Equal((3, 3), (PlayerPrefs.GetInt("level1", 0), PlayerPrefs.GetInt("levelnumber", 0)));
        // After the second next tap both saved values are 3, but the scene only has to be index 1
        // or 2.
        Assert.InRange(Scene, 1, 2);

        var before = UI;
        int scene = Scene;
        Game.Tap("retry");
        Engine.Run(0.1f);
        Assert.Equal(scene, Scene);
        // Retry reloads the same scene index. The old UIManager is destroyed, so its Unity bool
        // check gives false.
        Assert.False(before);
        // The number of ad requests counted across all the taps in this test so far.
        Assert.Equal(3, Count("ad: asked for, none shown"));

        // With one skin saved, skip uses it up (skincount goes to 0) and moves on to level 4.
        PlayerPrefs.SetInt("skincount", 1);
        Game.Tap("skip");
        Engine.Run(0.1f);
        Assert.Equal((0, 4), (PlayerPrefs.GetInt("skincount", 0), PlayerPrefs.GetInt("level1", 0)));
        Assert.Equal(Constant.GameState.levelSkipped, Constant.instance.state);

        Game.Tap("exit");
        Assert.True(Constant.instance.exitPanel.activeSelf);
        Game.Tap("yes");
        Assert.Equal(1, Count("quit"));
    }

    [Fact]
    public void TribalEnemyThrowsArrowsAndFallsOnceToElephantOrMoose()
    {
        Play();
        var enemy = Object.FindObjectOfType<TribalEnemy>();
        // The player is placed near the enemy as the elephant. The enemy's Animator is switched
        // off and its spine is above y = 1.
        Game.Tap("elephant");
        Put(Player, 16.9f);
        Engine.Run(0.5f);
        Assert.False(enemy.GetComponent<Animator>().enabled);
        Assert.True(enemy.spineRb.transform.position.y > 1);
        Game.Tap("moose");
        Engine.Run(0.5f);
        // The moose hit that follows does not add a second hit sound, so the enemy falls only
        // once.
        Assert.Equal(1, Count("sound: hit"));

        // Calls the enemy's throw methods directly instead of waiting for its animation to trigger
        // them.
        enemy.ActivateArrowInHand();
        Assert.True(enemy.arrowInHand.activeSelf);
        enemy.ThrowArrow();
        Assert.False(enemy.arrowInHand.activeSelf);
        var arrow = Object.FindObjectOfType<ArrowMovement>();
        Engine.Run(0.1f);
        Assert.True(arrow.transform.position.z < 10);
        // The arrow flies toward lower z and is destroyed within five seconds.
        Engine.Run(5);
        Assert.False(arrow);
    }

    [Fact]
    public void SoundManagerKeepsItsFirstInstanceAcrossScenes()
    {
        // The SoundManager made on the splash screen is still the instance after later scenes
        // load, and only one copy exists.
        SceneManager.LoadScene(0);
        Engine.Run(0.1f);
        var first = SoundManager.instance;
        Engine.Run(2.1f);
        Assert.Same(first, SoundManager.instance);
        Game.Tap("next");
        Engine.Run(0.1f);
        Assert.Equal(2, Scene);
        Assert.Same(first, SoundManager.instance);
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        first.PlayClip(first.victory);
        first.PlayClip(first.lose);
        Assert.Equal((1, 1), (Count("sound: victory"), Count("sound: lose")));
    }

    [Fact]
    public void SceneryFollowsBobsShrinksLoopsAndPools()
    {
        Play();
        var camera = Object.FindObjectOfType<CameraFollow>();
        var surface = Object.FindObjectOfType<WaterBob>().transform;
        float y = surface.position.y;
        Engine.Run(2);
        // The camera keeps to within 0.5 to 3.5 units of its offset behind the player. The water
        // surface moves up and down.
        Assert.InRange(Player.transform.position.z + camera.offset.z - camera.transform.position.z, 0.5f, 3.5f);
        Assert.NotEqual(y, surface.position.y);
        Assert.Equal(DepthTextureMode.Depth, camera.GetComponent<Camera>().depthTextureMode);

        var sparkle = Object.FindObjectOfType<ScaleDown>().transform;
        float scale = sparkle.localScale.x;
        Engine.Run(0.2f);
        // The sparkle shrinks and is destroyed, while at least one other ScaleDown object remains.
        Assert.InRange(sparkle.localScale.x, 0, scale - 0.1f);
        Engine.Run(2);
        Assert.False(sparkle);
        Assert.True(Object.FindObjectOfType<ScaleDown>());

        var pool = ObjectPooler.instance;
        // The pool holds three objects. Once all three are active, GetPooledObject returns null.
        Assert.Equal(3, pool.pooledObjects.Count);
        for (int i = 0; i < 3; i++) pool.GetPooledObject().SetActive(true);
        Assert.Null(pool.GetPooledObject());
    }
}
