// One test a job of shared/JOBS.md, played through example/'s scenes with typed lines, and the rules the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Starts the program on a scene with the typed lines; returns what it printed.</summary>
    static string Play(string scene, params string[] lines)
    {
        // The lines are joined with newlines and set as standard input, so the program reads them
        // as if they were typed.
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        return Printed(() => Program.Main(new[] { scene }));
    }

    /// <summary>
    /// Swaps Console.Out for a buffer and restores it in finally, so an action that throws still
    /// leaves later tests printing to the real console; Console and the game's static state are
    /// shared between tests, which is why the assembly turns off parallel test runs.
    /// </summary>
    static string Printed(Action act)
    {
        TextWriter before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }

    /// <summary>
    /// Feeds further lines to the program that Play has already started, one call each and in
    /// order.
    /// </summary>
    static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);
    static GameObject Find(string name) => Program.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    /// <summary>
    /// The scoreboard is the object tagged Respawn; the title test expects exactly one, even after
    /// the title scene loads again.
    /// </summary>
    static eternalElements Board => GameObject.FindGameObjectWithTag("Respawn").GetComponent<eternalElements>();
    static GameObject[] Mines => GameObject.FindGameObjectsWithTag("Threat");
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Steps one frame at a time until the named object exists or the frames run out; the result is
    /// null when the object never appears, so a caller that reads its transform fails there.
    /// </summary>
    static GameObject RunUntil(string name, int frames)
    {
        for (int i = 0; i < frames && !Find(name); i++)
            Run("1");
        return Find(name);
    }

    /// <summary>
    /// Deals 100 damage to each of the three soldiers; the loss tests expect this to bring up the
    /// Loss Prompt within 70 frames.
    /// </summary>
    static void KillConvoy()
    {
        foreach (string soldier in new[] { "Soldier 1", "Soldier 2", "Soldier 3" })
            Get<soldierHealth>(soldier).takeDamage(100);
    }

    static void StartGame(int seed)
    {
        // Seeding before Play makes the level's random layout repeat for each test; after Start,
        // 20 frames are what the start test needs to reach scene 1.
        UnityEngine.Random.InitState(seed);
        Play("Start Menu", "1", "click Start", "20");
    }

    [Fact]
    public void TitleMakesScoreboardAndMusicOnceScrollsCloudsAndLoopsMusic()
    {
        Play("Start Menu", "1");
        Assert.NotNull(Find("High Score"));
        Assert.Null(Find("Score"));
        Assert.Null(Find("Rank"));
        // After 160 frames the cloud material's offset must have moved right, and the title music
        // must still be sounding.
        Run("160");
        Assert.True(Get<Renderer>("Clouds").material.offset.x > 0);
        AudioSource music = Get<AudioSource>("Music Player(Clone)");
        Assert.True(music.isPlaying);
        Assert.Equal("Title Music", music.playing.name);
        // Reloading the title must not add a second scoreboard or music player to the ones kept
        // from the first load.
        SceneManager.LoadScene(0);
        Run("2");
        Assert.Single(GameObject.FindGameObjectsWithTag("Respawn"));
        Assert.Single(GameObject.FindGameObjectsWithTag("MusicControl"));
    }

    [Fact]
    public void TitlePanelsOpenAndClose()
    {
        Play("Start Menu", "1", "click How To Play", "1");
        Assert.False(Get<Button>("Start").interactable);
        Assert.Null(Find("Start Text"));
        Assert.True(Get<Button>("Back").interactable);
        Assert.Same(Find("Back"), Host.selected);
        Assert.Null(Find("High Score"));
        // Animator parameters are stored as objects, so the expected bool literals are compared as
        // objects too.
        Assert.Equal(true, Get<Animator>("Blur").parameters["isBlurry"]);
        Run("click Back", "1");
        Assert.True(Get<Button>("Start").interactable);
        Assert.Null(Find("Back Text"));
        Assert.Same(Find("Start"), Host.selected);
        Assert.NotNull(Find("High Score"));
        Assert.Equal(false, Get<Animator>("Blur").parameters["isBlurry"]);
        Run("click Credits", "1");
        Assert.NotNull(Find("Charities"));
        Assert.False(Get<Button>("Credits").interactable);
        Assert.Equal(true, Get<Animator>("Blur").parameters["isCredits"]);
    }

    [Fact]
    public void StartingAGameResetsTriesAndScoreAndLoadsTheFirstLevel()
    {
        Play("Start Menu", "1");
        // The score and tries are spoiled first, so that Start is seen to reset them to 0 points
        // and 2 tries.
        Board.updateScore(50);
        Board.triesRemaining = 0;
        Run("click Start");
        Assert.Equal("Game Music", Get<AudioSource>("Music Player(Clone)").playing.name);
        Assert.Equal(2, Board.triesRemaining);
        Run("20");
        Assert.Equal(1, Scene);
        Assert.Equal("Score: 0", Get<Text>("Score").text);
        Assert.NotNull(Find("Rank"));
        Assert.Null(Find("High Score"));
    }

    [Fact]
    public void LevelSetUpPlacesBoundsRouteMinesSoldiersAndScenery()
    {
        StartGame(1);
        var follow = Get<CameraFollow>("Main Camera");
        // The first level's camera bounds run from (-10, -10) at the lower left to (18, 40) at the
        // upper right.
        Assert.Equal(new[] { -10f, -10f, 18f, 40f }, new[] { follow.boundsDL.x, follow.boundsDL.y, follow.boundsUR.x, follow.boundsUR.y });
        GameObject[] route = Get<levelController>("Level Control").levelPath;
        Assert.Equal(route.Select(t => t.transform), Get<waypointMove>("Troop").waypoints);
        Assert.InRange(Mines.Length, 2, 4);
        // Each mine must lie within 4 units on both axes of some waypoint other than the first and
        // the last.
        Assert.All(Mines, m => Assert.Contains(route.Skip(1).Take(route.Length - 2),
            t => Mathf.Abs(m.transform.position.x - t.transform.position.x) <= 4 && Mathf.Abs(m.transform.position.y - t.transform.position.y) <= 4));
        // The first soldier must face the first waypoint: its up vector equals the unit direction
        // from the troop to that waypoint, to three decimals.
        Vector2 toFirst = ((Vector2)(route[0].transform.position - Find("Troop").transform.position)).normalized;
        Vector2 up = Find("Soldier 1").transform.up;
        Assert.Equal(toFirst.x, up.x, 3);
        Assert.Equal(toFirst.y, up.y, 3);
        Assert.NotNull(Get<SpriteRenderer>("Head").sprite);
        Assert.Null(Find("Scenery Spot 0"));
        // Scenery Spot 0 must be gone and exactly 4 objectDiversify objects must exist, none of
        // them with full red.
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<objectDiversify>().Length);
        Assert.All(UnityEngine.Object.FindObjectsOfType<objectDiversify>(), s => Assert.NotEqual(1f, s.GetComponent<SpriteRenderer>().color.r));
    }

    [Fact]
    public void MinesGrowByTwoATilePerDifficultyStep()
    {
        StartGame(1);
        Board.newGameNumber = 1;
        SceneManager.LoadScene(1);
        Run("1");
        // At difficulty 0 the first level has 2 to 4 mines; one step up it must have 6 to 8, a
        // rise of 4.
        Assert.InRange(Mines.Length, 6, 8);
    }

    [Fact]
    public void DogWalksSprintsFacesItsHeadingAndTheCameraFollowsWithinBounds()
    {
        StartGame(2);
        Transform dog = Find("Dog").transform;
        float x = dog.position.x;
        // Ten walking frames must move the dog 1 unit right, 0.1 a frame, and leave it facing +x.
        Run("10 Horizontal=1");
        Assert.Equal(x + 1, dog.position.x, 3);
        Assert.Equal(1f, dog.up.x, 3);
        Assert.Equal(1f, Get<Animator>("Dog").parameters["walkSpeed"]);
        Run("1");
        Assert.Equal(1f, dog.up.x, 3);
        // After one more frame the camera's x must match the dog's.
        Assert.Equal(dog.position.x, Find("Main Camera").transform.position.x, 3);
        Run("10 Horizontal=1 Sprint");
        // The sprint line must bring the dog 1.9 units past the end of the walk, with detection
        // switched off and the running flag set.
        Assert.Equal(x + 2.9f, dog.position.x, 3);
        Assert.False(Get<threatDetector>("Dog").detectEnabled);
        Assert.True(Get<dogAudio>("Dog").isRunning);
        Run("100 Horizontal=1 Sprint", "Vertical=-1");
        // The long sprint pushes the camera to 18, the first level's right bound, and the last
        // line, which has no Sprint, turns detection back on.
        Assert.Equal(18f, Find("Main Camera").transform.position.x, 3);
        Assert.True(Get<threatDetector>("Dog").detectEnabled);
    }

    [Fact]
    public void DetectorMarksEachBandTowardTheMineAndMarkersTimeOut()
    {
        StartGame(3);
        Mines[0].transform.position = new Vector3(100, 100, 0);
        Transform dog = Find("Dog").transform;
        // Each tuple holds the dog's distance left of a mine moved to (100, 100), the marker
        // expected and that marker's x: at 3 the dog stands at 97 and a Mid marker appears at
        // 97.5, while distances of .3 and 1.5 both bring Close markers, at 100 and 99. Each marker
        // must be gone 30 frames after it shows.
        foreach (var (distance, marker, at) in new[] { (.3f, "Marker Close(Clone)", 100f), (1.5f, "Marker Close(Clone)", 99f), (3f, "Marker Mid(Clone)", 97.5f), (5f, "Marker Far(Clone)", 95.5f) })
        {
            dog.position = new Vector3(100 - distance, 100, 0);
            Assert.Equal(at, RunUntil(marker, 60).transform.position.x, 3);
            Run("30");
            Assert.Null(Find(marker));
        }
        // At 7 units, beyond the Far band, no marker of any kind may appear within 60 frames.
        dog.position = new Vector3(93, 100, 0);
        Run("60");
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith("Marker"));
    }

    [Fact]
    public void FlagDisarmsMinesInItsRadiusOnlyAndADisarmedMineNeverExplodes()
    {
        StartGame(4);
        GameObject near = Mines[0], outside = Mines[1];
        near.transform.position = new Vector3(50, 50, 0);
        // This mine is 2.6 units from the near one, so a flag on the near mine must leave it
        // armed.
        outside.transform.position = new Vector3(52.6f, 50, 0);
        Find("Soldier 1").transform.position = outside.transform.position;
        // A soldier standing on the outside mine turns it red and sets it beeping.
        Run("2");
        Assert.Equal(new Color(1, 0, 0, 1), outside.GetComponent<SpriteRenderer>().color);
        Assert.Equal("Beep", outside.GetComponent<AudioSource>().playing.name);
        Find("Dog").transform.position = near.transform.position;
        Run("Flag", "1");
        Assert.NotNull(Find("Flag(Clone)"));
        Assert.Equal("Flag Drop", Get<AudioSource>("One shot audio").playing.name);
        Assert.False(near.GetComponent<threatInteraction>().isArmed);
        Assert.Equal(0, near.layer);
        Assert.Equal(new Color(0, 1, 0, 1), near.GetComponent<SpriteRenderer>().color);
        Assert.DoesNotContain(near, Get<threatDetector>("Dog").allThreats);
        Assert.True(outside.GetComponent<threatInteraction>().isArmed);
        Assert.Contains(outside, Get<threatDetector>("Dog").allThreats);
        Find("Dog").transform.position = outside.transform.position;
        // Flagging the beeping mine disarms it: 250 frames later it still exists, it is silent,
        // and no explosion has spawned.
        Run("Flag", "250");
        Assert.True(outside);
        Assert.False(outside.GetComponent<AudioSource>().isPlaying);
        Assert.Null(Find("Explosion(Clone)"));
    }

    [Fact]
    public void ASoldierSetsOffAMineWhoseBlastHurtsBy100Less2Point5ToTheDistance()
    {
        StartGame(5);
        GameObject mine = Mines[0];
        // A mine placed on Soldier 2 is set off: it turns red in one frame and must be destroyed
        // once the explosion spawns, within 250 frames.
        mine.transform.position = Find("Soldier 2").transform.position;
        Run("1");
        Assert.Equal(new Color(1, 0, 0, 1), mine.GetComponent<SpriteRenderer>().color);
        Vector2 blast = RunUntil("Explosion(Clone)", 250).transform.position;
        Assert.False(mine);
        Assert.NotNull(Find("Crater(Clone)"));
        var soldiers = new[] { "Soldier 1", "Soldier 2", "Soldier 3" }.Select(Get<soldierHealth>).ToArray();
        // The distances are taken at the blast, before the next frame, after which the damage is
        // checked.
        float[] distances = soldiers.Select(s => Vector2.Distance(blast, s.transform.position)).ToArray();
        Run("1");
        Assert.Equal("Explosion", Get<AudioSource>("Explosion(Clone)").playing.name);
        // Damage is 100 less 2.5 to the power of the distance, rounded and held to 0..100: at 2
        // units, 2.5^2 = 6.25 gives 94 damage and 6 health left; at 6 units, 2.5^6 ≈ 244 makes the
        // damage negative, so it is held at 0 and health stays 100.
        for (int i = 0; i < 3; i++)
            Assert.Equal(100 - Math.Clamp(Math.Round(100 - Math.Pow(2.5, distances[i])), 0, 100), soldiers[i].healthRemaining, 3);
    }

    [Fact]
    public void ConvoyPastTheLastWaypointScoresRoundedHealthTimesRankAndMovesOn()
    {
        StartGame(6);
        Array.ForEach(Mines, m => m.GetComponent<threatInteraction>().disarmThreat());
        // Soldier 1 rounds down to 40 and Soldier 2 dies, so with Soldier 3 at 100 the convoy
        // holds 140 health, and at rank 2 (difficulty 1) that gives the expected 280.
        Get<soldierHealth>("Soldier 1").healthRemaining = 40.4f;
        Get<soldierHealth>("Soldier 2").takeDamage(100);
        Board.newGameNumber = 1;
        Assert.NotNull(RunUntil("Win Prompt", 2000));
        Assert.NotNull(Find("Mission Complete"));
        Assert.Null(Find("Soldier 2"));
        Assert.Equal("Score: 280", Get<Text>("Score").text);
        Board.showHighScore();
        Assert.Equal("High Score: 280", Get<Text>("High Score").text);
        // Submit on the win prompt must move play from scene 1 to scene 2.
        Run("Submit", "1");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void AfterTheLastLevelDifficultyRisesAndLevelOneLoads()
    {
        StartGame(7);
        // Scene 6 is loaded as the last level; winning it must send play back to scene 1 with
        // difficulty 1 and rank 2.
        SceneManager.LoadScene(6);
        Run("1");
        Array.ForEach(Mines, m => m.GetComponent<threatInteraction>().disarmThreat());
        RunUntil("Win Prompt", 5000);
        Run("Submit", "1");
        Assert.Equal(1, Scene);
        Assert.Equal(1, Board.newGameNumber);
        Assert.Equal("Rank: 2", Get<Text>("Rank").text);
    }

    [Fact]
    public void LosingTheConvoyRetriesWhileTriesLastThenReturnsToTheTitle()
    {
        StartGame(8);
        KillConvoy();
        Assert.NotNull(RunUntil("Loss Prompt", 70));
        // The first loss shows 2 tries remaining; retrying reloads scene 1 and drops the tries to
        // 1.
        Assert.Equal("Tries remaining: 2", Get<Text>("Mission Failed").text);
        Run("Submit", "1");
        Assert.Equal(1, Scene);
        Assert.Equal(1, Board.triesRemaining);
        Assert.NotNull(Find("Soldier 1"));
        // With no tries left, a loss returns to the title, scene 0, with the title music playing.
        Board.triesRemaining = 0;
        KillConvoy();
        RunUntil("Loss Prompt", 70);
        Run("Submit", "1");
        Assert.Equal(0, Scene);
        Assert.Equal("Title Music", Get<AudioSource>("Music Player(Clone)").playing.name);
    }

    [Fact]
    public void PMutesAndUnmutesMusicAndTheDogSniffsOrGrowls()
    {
        StartGame(9);
        AudioSource music = Get<AudioSource>("Music Player(Clone)"), dog = Get<AudioSource>("Dog");
        // P sets the music volume to 0, and a second P sets it back to 1.
        Run("P", "1");
        Assert.Equal(0f, music.volume);
        Run("P");
        Assert.Equal(1f, music.volume);
        // The dog's idle sound, Sniff, must begin within 250 frames; while the dog sprints, Growl
        // must begin within 400.
        for (int i = 0; i < 250 && !dog.isPlaying; i++)
            Run("1");
        Assert.Equal("Sniff", dog.playing.name);
        Run("20");
        for (int i = 0; i < 400 && !dog.isPlaying; i++)
            Run("Sprint");
        Assert.Equal("Growl", dog.playing.name);
    }

    [Fact]
    public void SplashOpensTheTitleOrLogsWithoutALevelManager()
    {
        // With its level manager, the splash logs the load of Start Menu within 130 frames and
        // scene 0 becomes active.
        Assert.Contains("New Level load: Start Menu", Play("Splash", "130"));
        Assert.Equal(0, Scene);
        Play("Splash");
        // Without the level manager the splash logs the null reference, and the active index is
        // expected to be 7, not the title's 0.
        Get<SplashController>("Splash").theLevelManager = null;
        Assert.Contains("LevelManager reference set to null", Printed(() => Run("130")));
        Assert.Equal(7, Scene);
    }

    [Fact]
    public void ThreatsScrollAlertTheDogRevealAreFlaggedAndHurtTroops()
    {
        UnityEngine.Random.InitState(10);
        Play("Prototype", "1");
        Transform gas = Find("Gas Threat(Clone)").transform, dog = Find("Dog").transform;
        float y = gas.position.y;
        Run("10");
        // Gas threats scroll down at 2 units a second, so ten frames must move the threat by 20
        // times the frame time.
        Assert.Equal(y - 10 * 2 * Time.deltaTime, gas.position.y, 3);
        // Placed 3 units right of the dog, the threat raises an exclamation while staying
        // invisible at alpha 0; the exclamation must be gone after 55 frames.
        gas.position = dog.position + new Vector3(3, 0, 0);
        Run("1");
        Assert.NotNull(Find("Exclamation(Clone)"));
        Assert.Equal(0f, gas.GetComponent<SpriteRenderer>().color.a);
        Run("55");
        Assert.Null(Find("Exclamation(Clone)"));
        // On top of the dog the threat shows at full alpha, and a flag then destroys it.
        gas.position = dog.position;
        Run("1");
        Assert.Equal(1f, gas.GetComponent<SpriteRenderer>().color.a);
        Run("Flag", "1");
        Assert.False(gas);
        Transform mine = Find("Mine Threat(Clone)").transform;
        // A mine placed on Troop 1 brings its health to 5 and plays Troop Hurt.
        mine.position = Find("Troop 1").transform.position;
        Run("1");
        Assert.Equal(5, Get<TroopController>("Troop 1").health);
        Assert.Equal("Troop Hurt", Get<AudioSource>("One shot audio").playing.name);
        // With the hurt clip cleared on every threat, Troop 2 must still take the same damage.
        Array.ForEach(UnityEngine.Object.FindObjectsOfType<ActualThreatController>(), a => a.theTroopAudioClip = null);
        mine.position = Find("Troop 2").transform.position;
        Run("1");
        Assert.Equal(5, Get<TroopController>("Troop 2").health);
    }

    [Fact]
    public void TroopsKeepTheirOffsetToTheDogAndLosingThemAllOpensLose()
    {
        UnityEngine.Random.InitState(11);
        Play("Prototype", "1");
        // After walking right, the first troop must hold its place 2 units left of the dog.
        Run("10 Horizontal=1");
        Assert.Equal(Find("Dog").transform.position.x - 2, Find("Troop 1").transform.position.x, 3);
        // Losing one troop keeps scene 8; losing the last two opens scene 9, whose Play Again
        // button returns to scene 8.
        Get<TroopController>("Troop 1").takeDamage(10);
        Run("1");
        Assert.Null(Find("Troop 1"));
        Assert.Equal(8, Scene);
        Get<TroopController>("Troop 2").takeDamage(10);
        Get<TroopController>("Troop 3").takeDamage(10);
        Run("2");
        Assert.Equal(9, Scene);
        Run("click Play Again", "1");
        Assert.Equal(8, Scene);
        // The Lose scene's Quit button must set Host.quit.
        Play("Lose", "click Quit", "1");
        Assert.True(Host.quit);
    }
}
