// The scene data, in code: the build list, each scene's objects and prefabs with blank art and silent clips,
// and serialized fields set as the inspector sets them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are layer numbers, and their masks are 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512.
    /// Mines sit on layer 8, which the dog's detector and the flag search, and soldiers sit on
    /// layer 9, which the explosion searches.
    /// </summary>
    const int Threats = 8, Soldiers = 9;

    public static void Register()
    {
        // Registration order fixes the build indices that SceneManager.LoadScene takes: Start Menu
        // 0, Level 1 to Level 6 get 1 to 6, Splash 7, Prototype 8 and Lose 9.
        Host.Scene("Start Menu", StartMenu);
        for (int level = 1; level <= 6; level++)
        {
            // The per-iteration copy gives each lambda its own value; capturing the shared loop
            // variable would give every level 7 by the time it is built. Level 1 gets 4 tiles and
            // Level 6 gets 9.
            int tiles = level + 3;
            Host.Scene("Level " + level, () => Level(tiles));
        }
        Host.Scene("Splash", Splash);
        Host.Scene("Prototype", Prototype);
        Host.Scene("Lose", Lose);
    }

    /// <summary>x and y are from the parent's position.</summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        // The parent is set while the new object still sits at the origin, and then the world
        // position is written, so x and y act as offsets. Make("Head", 0, .2f, soldier) with the
        // soldier at (-5, -6) puts the head at (-5, -5.8).
        go.transform.parent = parent ? parent.transform : null;
        go.transform.position = (parent ? parent.transform.position : new Vector3(0, 0, 0)) + new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Scene builders run while Host is building, so the new object starts pending. Taking it back
    /// out keeps it, and its children, which are not roots, from being made live, so only copies
    /// made from it enter the scene.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", int layer = 0) => Host.Prefab(Make(name, tag: tag, layer: layer));

    /// <summary>Adds a component and sets its fields, private or not, from name and value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        // During a build the object is not live yet, so no Awake runs here, and every field is set
        // before the whole scene is woken at the end of the load.
        T c = go.AddComponent<T>();
        // The fields alternate name and value. A misspelled name makes GetField return null and
        // the call throw, and a value of an unrelated type makes SetValue throw.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    static AudioClip Clip(string name, float length) => new AudioClip(name, length);

    static Text Label(string name, GameObject parent, string text = "") => Add<Text>(Make(name, parent: parent), "text", text);

    static GameObject Panel(string name, string text)
    {
        GameObject panel = Label(name, null, text).gameObject;
        // Panels start inactive, so they are not woken, not listed by Show and not matched by Find
        // until something activates them.
        panel.SetActive(false);
        return panel;
    }

    static Button MenuButton(string name, string label, out GameObject text)
    {
        GameObject button = Make(name);
        // The label is a child of the button object and is handed back separately so it can be
        // hidden on its own, as Back's label is below.
        text = Label(name + " Text", button, label).gameObject;
        return Add<Button>(button);
    }

    static GameObject Marker(string name, float timeout)
    {
        GameObject marker = Prefab(name);
        Add<SpriteRenderer>(marker);
        Add<TimedObjectDestructor>(marker, "objectTimeout", timeout);
        return marker;
    }

    static void StartMenu()
    {
        // The board is tagged Respawn, the tag the scoreboard script says scenes find it by. As a
        // prefab it is not in the scene, so only a live copy made from it can be found that way.
        GameObject board = Prefab("Scoreboard", "Respawn");
        // The three labels are children of the board, so copying the board copies them, and the
        // copied script's fields then point at the copied labels.
        Add<eternalElements>(board, "scoreText", Label("Score", board), "rankText", Label("Rank", board), "highScoreText", Label("High Score", board));
        GameObject music = Prefab("Music Player", "MusicControl");
        Add<AudioSource>(music);
        Add<musicController>(music, "titleMusic", Clip("Title Music", 3), "gameMusic", Clip("Game Music", 3));
        Button start = MenuButton("Start", "Start Game", out GameObject startText);
        Button how = MenuButton("How To Play", "How to Play", out GameObject howText);
        Button credits = MenuButton("Credits", "Credits", out GameObject creditsText);
        Button back = MenuButton("Back", "Back", out GameObject backText);
        // Back starts non-interactable with its label hidden, so a click line naming it does
        // nothing until something turns it on.
        back.interactable = false;
        backText.SetActive(false);
        // Every name here must match a field of titleInteraction. The board and the music player
        // go in as prefabs, not as live objects.
        var title = Add<titleInteraction>(Make("Title"), "startGame", start, "startText", startText, "howToPlay", how, "howText", howText,
            "credits", credits, "creditsText", creditsText, "backButton", back, "backText", backText,
            "charities", Panel("Charities", "Contributions go to charities that clear landmines and help their survivors"),
            "blurAnim", Add<Animator>(Make("Blur")), "clouds", Add<Renderer>(Make("Clouds")), "scrollSpeed", .5f, "eternalObject", board, "musicObject", music);
        start.onClick.AddListener(title.gameGo);
        how.onClick.AddListener(title.menuAppears);
        credits.onClick.AddListener(title.creditAppears);
        back.onClick.AddListener(title.menuCloses);
    }

    /// <summary>The dog of both games; the flag is the one its scene drops.</summary>
    static GameObject Dog(string tag, GameObject flag)
    {
        // The tag differs between the two games: the dog is tagged Player in the levels and Dog in
        // the prototype.
        GameObject dog = Make("Dog", 0, -8, tag: tag);
        Add<Rigidbody2D>(dog);
        Add<Animator>(dog);
        Add<AudioSource>(dog);
        Add<SpriteRenderer>(dog);
        Add<DogController>(dog, "moveSpeed", .1f, "walkSpeed", .1f, "runSpeed", .2f, "flagPrefab", flag, "theFlagAudioClip", Clip("Flag Drop", .5f), "soundFXVolume", 1f);
        // Only colliders on the Threats layer within 6 units are searched for, and the three
        // distances split that range at 2, 4 and 6. The three markers are prefabs that last half a
        // second per copy.
        Add<threatDetector>(dog, "threatOnly", (LayerMask)(1 << Threats), "detectionRadius", 6f, "distanceNear", 2f, "distanceMid", 4f, "distanceFar", 6f,
            "timeBetweenDetects", 1f, "chic1", Marker("Marker Far", .5f), "chic2", Marker("Marker Mid", .5f), "chic3", Marker("Marker Close", .5f), "disarmDistance", .5f);
        Add<dogAudio>(dog, "sniffs", new[] { Clip("Sniff", .3f) }, "growls", new[] { Clip("Growl", .3f) }, "soundTimerMin", 2f, "soundTimerMax", 4f);
        return dog;
    }

    static GameObject Scenery(string name, Color from, Color to)
    {
        GameObject scenery = Prefab(name);
        // The array holds the prefab's own renderer. When a copy is made, the copy's array points
        // at the copy's renderer instead.
        Add<objectDiversify>(scenery, "colorGradient", new Gradient { colors = new[] { from, to } }, "sprites", new[] { Add<SpriteRenderer>(scenery) });
        return scenery;
    }

    /// <summary>Levels 1 to 6 differ in the length of their route.</summary>
    static void Level(int tiles)
    {
        GameObject explosion = Prefab("Explosion");
        Add<AudioSource>(explosion);
        // Blast damage reaches only the Soldiers layer, within 5 units, and each explosion copy is
        // removed after 1 second.
        Add<explosionDamage>(explosion, "explosionRadius", 5f, "soldiersOnly", (LayerMask)(1 << Soldiers), "explosionSounds", new[] { Clip("Explosion", 1) });
        Add<TimedObjectDestructor>(explosion, "objectTimeout", 1f);
        GameObject crater = Prefab("Crater");
        Add<SpriteRenderer>(crater);
        GameObject mine = Prefab("Mine", "Threat", Threats);
        Add<Animator>(mine);
        Add<AudioSource>(mine);
        Add<CircleCollider2D>(mine, "isTrigger", true, "radius", .5f);
        Add<threatInteraction>(mine, "mineSprite", Add<SpriteRenderer>(mine), "colorGreen", new Color(0, 1, 0, 1), "colorRed", new Color(1, 0, 0, 1),
            "explosionObject", explosion, "explosionDivot", crater, "detonateTimerMin", 2f, "detonateTimerMax", 4f, "beeping", Clip("Beep", .5f));

        var route = new GameObject[tiles];
        for (int i = 0; i < tiles; i++)
            route[i] = Make("Tile " + i, i % 2 * 8, i * 10);
        GameObject control = Make("Level Control", tag: "LevelControl");
        // The bounds run from (-10,-10) to (18, tiles*10), 10 units past the route on each side.
        // In Level 1 the upper corner is (18, 40), against a last tile at (8, 30).
        Add<levelController>(control, "markerDL", Make("Bounds DL", -10, -10).transform, "markerUR", Make("Bounds UR", 18, tiles * 10).transform, "levelPath", route);
        Add<spawnThreats>(control, "mineThreat", mine, "mineDensityMin", 1, "mineDensityMax", 2);

        // The loss panel's own Text, which starts empty, is also passed in as triesText.
        GameObject lossPanel = Panel("Mission Failed", "");
        Add<gameController>(Make("Game Controller", tag: "GameController"), "winUI1", Panel("Mission Complete", "Mission complete"),
            "winUI2", Panel("Win Prompt", "Press Submit for the next mission"), "lossUI1", lossPanel,
            "lossUI2", Panel("Loss Prompt", "Press Submit to try again"), "triesText", lossPanel.GetComponent<Text>());

        // The troop is tagged Troop, the tag soldierHealth looks up to reach the waypointMove that
        // holds the soldier list.
        GameObject troop = Make("Troop", -4, -6, tag: "Troop");
        var soldiers = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Soldiers stand one unit apart, with the middle one 1.5 units back: (-5,-6),
            // (-4,-7.5) and (-3,-6). Layer 9 puts them in the explosion's reach, and as children
            // of the troop they move with it.
            GameObject soldier = Make("Soldier " + (i + 1), i - 1, i == 1 ? -1.5f : 0, troop, layer: Soldiers);
            Add<Rigidbody2D>(soldier);
            Add<CircleCollider2D>(soldier, "radius", .4f);
            Add<soldierHealth>(soldier, "startingHealth", 100f);
            Add<soldierRandomizer>(soldier, "spriteHead", Add<SpriteRenderer>(Make("Head", 0, .2f, soldier)), "spriteBody", Add<SpriteRenderer>(Make("Body", parent: soldier)),
                "spriteHandL", Add<SpriteRenderer>(Make("Hand L", -.3f, .1f, soldier)), "spriteHandR", Add<SpriteRenderer>(Make("Hand R", .3f, .1f, soldier)),
                "heads", new[] { new Sprite("Head 1"), new Sprite("Head 2") }, "bodies", new[] { new Sprite("Body 1"), new Sprite("Body 2") },
                "handsL", new[] { new Sprite("Hand L 1"), new Sprite("Hand L 2") }, "handsR", new[] { new Sprite("Hand R 1"), new Sprite("Hand R 2") });
            soldiers.Add(soldier);
        }
        // All three soldiers go in this one list, and a blasted soldier removes himself from it
        // through removeSoldier.
        Add<waypointMove>(troop, "moveSpeed", 1.5f, "allSoldiers", soldiers);

        GameObject flag = Prefab("Flag");
        Add<SpriteRenderer>(flag);
        Add<flagDisarm>(flag, "disarmRadius", 1.5f, "threatOnly", (LayerMask)(1 << Threats));
        Dog("Player", flag);
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        Add<Camera>(camera);
        Add<CameraFollow>(camera);
        var scenery = new[] { Scenery("Tree", new Color(.1f, .4f, .1f, 1), new Color(.4f, .7f, .2f, 1)), Scenery("Rock", new Color(.4f, .4f, .4f, 1), new Color(.6f, .5f, .4f, 1)) };
        // Every spot shares the two scenery prefabs and sits at x = -8, halfway between tiles:
        // spot 0 is at y 5 and spot 1 at y 15.
        for (int i = 0; i < tiles; i++)
            Add<makeLandscape>(Make("Scenery Spot " + i, -8, i * 10 + 5), "sceneryObjects", scenery);
    }

    static void Splash() =>
        Add<SplashController>(Make("Splash"), "theLevelManager", Add<LevelManager>(Make("Level Manager")), "splashTimer", 2.5f);

    /// <summary>A hidden marker that scrolls down, with the dog's alert zone and an inner circle.</summary>
    static GameObject Threat(string name, Color hidden, GameObject exclamation)
    {
        // Each prototype threat has a sprite whose colour has alpha 0, a 3-unit trigger around it
        // and a 1-unit trigger on its child, Actual Threat.
        GameObject threat = Prefab(name);
        Add<SpriteRenderer>(threat, "color", hidden);
        Add<ThreatMover>(threat);
        Add<ThreatPublisher>(threat, "exclamationPrefab", exclamation);
        Add<CircleCollider2D>(threat, "isTrigger", true, "radius", 3f);
        GameObject actual = Make("Actual Threat", parent: threat);
        Add<CircleCollider2D>(actual, "isTrigger", true, "radius", 1f);
        Add<ActualThreatController>(actual, "theDogAudioClip", Clip("Dog Alert", .5f), "theTroopAudioClip", Clip("Troop Hurt", .5f), "soundFXVolume", 1f);
        return threat;
    }

    static void Prototype()
    {
        LevelManager manager = Add<LevelManager>(Make("Level Manager"));
        Add<GameLevelParameters>(Make("Level Parameters"), "initialScrollSpeed", 2f);
        // Here the flag is tagged Flag and has a body and a collider, unlike the flag of the
        // levels.
        GameObject flag = Prefab("Flag", "Flag");
        Add<SpriteRenderer>(flag);
        Add<Rigidbody2D>(flag);
        Add<CircleCollider2D>(flag);
        GameObject dog = Dog("Dog", flag);
        Add<CircleCollider2D>(dog);
        // One exclamation prefab, lasting 1 second per copy, is shared by both threat prefabs.
        GameObject exclamation = Marker("Exclamation", 1);
        // The spawner gets five threats of each kind, with x bounds of -6 to 6 and y bounds of 10
        // to 60.
        Add<ThreatSpawner>(Make("Threat Spawner"), "theGasThreatPrefab", Threat("Gas Threat", new Color(.5f, 1, .5f, 0), exclamation),
            "theMineThreatPrefab", Threat("Mine Threat", new Color(1, .5f, 0, 0), exclamation), "numGasThreats", 5, "numMineThreats", 5,
            "xMin", -6f, "xMax", 6f, "yMin", 10f, "yMax", 60f);
        GameObject troops = Make("Troops");
        Add<TroopCollection>(troops, "theLevelManager", manager);
        for (int i = 0; i < 3; i++)
        {
            // The arguments are name, x, y, parent and tag, so the troops stand at x -2, 0 and 2,
            // 11 units below the origin, and each is tagged Troop.
            GameObject troop = Make("Troop " + (i + 1), i * 2 - 2, -11, troops, "Troop");
            Add<Rigidbody2D>(troop);
            Add<CircleCollider2D>(troop);
            Add<TroopController>(troop, "myDog", dog, "health", 10);
        }
    }

    static void Lose()
    {
        LevelManager manager = Add<LevelManager>(Make("Level Manager"));
        Label("You Lose", null, "All troops lost");
        Add<Button>(Make("Play Again")).onClick.AddListener(() => manager.LoadLevel("Prototype"));
        Add<Button>(Make("Quit")).onClick.AddListener(manager.QuitRequest);
    }
}
