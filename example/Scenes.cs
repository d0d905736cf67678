// The part the engine's scene files would play: builds each scene the scripts load, in code, with only
// the objects, names, tags, children and field values that the scripts find or read. There is no art:
// objects are bare, and sounds are blank clips named after their fields.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Engine.LoadScene removes the old root objects that are not kept before calling Build, so
/// everything made here lives until the next load. Scripts get their references from Add, which
/// sets fields by their string names.
/// </summary>
public static class Scenes
{
    /// <summary>Lane heights from the top lane (1) to the bottom lane (4).</summary>
    static readonly float[] Lanes = { 3f, 1f, -1f, -3f };

    /// <summary>The scripts scroll by step × speed × Time.deltaTime, so a scene gives step per second; each
    /// script's default is a per-frame amount, which the scene multiplies by the 60 frames a second the
    /// game runs at. With the defaults themselves the first spawns arrive after minutes, packed into a
    /// wall no run gets through.</summary>
    const float FramesPerSecond = 60f;

    /// <summary>
    /// Reached through Engine.SceneBuilder, both from the start and from a scene change made at the
    /// end of a frame. An unknown name throws, and nothing on the way back to the input loop
    /// catches it, so the program stops.
    /// </summary>
    public static void Build(string name)
    {
        Console.WriteLine("Scene: " + name);
        switch (name)
        {
            case "FirstScene":
                // A root object, so the next load removes it unless it has been marked with
                // DontDestroyOnLoad.
                var first = Make("FirstSceneObject");
                Add<FirstSceneScript>(first);
                Add<GameCenterHandler>(first);
                break;
            case "MainScene":
                MainScene();
                break;
            case "GameScene":
                GameScene();
                break;
            default:
                throw new ArgumentException("No scene named " + name);
        }
    }

    static void MainScene()
    {
        // Every menu button and dialog button names this object as its targetObject, so the
        // MainSceneScript added below sits on the object they point at.
        var menu = Make("MainSceneObject");
        Add<AudioSource>(menu);
        var logo = Make("Logo", null, 0f, 2.5f);
        var rainbow = Make("Rainbow", logo);
        Add<tk2dSpriteAnimator>(rainbow);
        // The Make calls in the argument list run left to right before Add. This order fixes how
        // the objects are ordered in Engine.Objects.
        Add<LogoScript>(logo, "Cloud", Make("Cloud", logo), "Rainbow", rainbow, "Submarine", Make("LogoSubmarine", logo),
            "Bubbles", Make("Bubbles", logo), "LittleLabel", Make("LittleLabel", logo),
            "RainbowLabel", Make("RainbowLabel", logo), "SubmarineLabel", Make("SubmarineLabel", logo));
        var rateMe = Dialog("RateMeDialog", menu, "OkRateMeButton", "OkRateMeButtonPress", "CancelRateMeButton", "CancelRateMeButtonPress");
        var quit = Dialog("QuitDialog", menu, "OkQuitButton", "OkQuitButtonPress", "CancelQuitButton", "CancelQuitButtonPress");
        var bestScoreHolder = Make("BestScoreHolder", null, 0f, -3f);
        // The keys must match MainSceneScript's field names exactly, spelling included, or Add
        // throws ArgumentException.
        Add<MainSceneScript>(menu,
            "Logo", logo,
            "PlayButton", Button("PlayButton", menu, "PlayButtonPress", null, 0f, -1f),
            "MuteOnButton", Button("MuteOnButton", menu, "MuteButtonOnPress", null, -7f, -4f),
            "MuteOffButton", Button("MuteOffButton", menu, "MuteButtonOffPress", null, -7f, -4f),
            "LeaderboardButton", Button("LeaderboardButton", menu, "LeaderboardButtonPress", null, 7f, -4f),
            "RateMeButton", Button("RateMeButton", menu, "RateMeButtonPress", null, 5f, -4f),
            "RateMeDialog", rateMe,
            "QuitDialog", quit,
            "TranistionObject", Transition(),
            "BestScoreHolder", bestScoreHolder,
            "BestScoreLabel", Label("BestScoreLabel", bestScoreHolder));
    }

    /// <summary>
    /// The buttons are children of the dialog but are aimed at target. The dialog is left inactive,
    /// so Find and the frame loop skip its buttons until it is activated.
    /// </summary>
    static GameObject Dialog(string name, GameObject target, string ok, string okMessage, string cancel, string cancelMessage)
    {
        var dialog = Make(name);
        Button(ok, target, okMessage, dialog, -2f, -1f);
        Button(cancel, target, cancelMessage, dialog, 2f, -1f);
        dialog.SetActive(false);
        return dialog;
    }

    static void GameScene()
    {
        // Prefabs wait under an inactive holder, where the loop neither runs nor finds them.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        // Engine.Clone puts each copy at the root and activates it, so copies of these prefabs run
        // and can be found, although the originals never do.
        var bubble = Make("Bubble", prefabs);
        Add<DestroyAfterTween>(bubble);
        var stroke = Make("Stroke", prefabs);
        Add<DestroyAfterTween>(stroke);
        // In the stub's trigger test, radius 0.3 is the half width and half height of a box, so
        // the box is 0.6 across at scale 1.
        var coin = Collider(Make("Coin", prefabs), 0.3f);
        // The step is -0.035 × 60 = -2.1 units a second, the same for coins, mines, power-ups,
        // canals and the tutorial panel.
        Add<CoinScript>(coin, "step", -0.035f * FramesPerSecond);
        Add<DestroyAfterTween>(coin);
        var mine = Collider(Make("Mine", prefabs, tag: "Mine"), 0.35f);
        Add<MineScript>(mine, "step", -0.035f * FramesPerSecond);
        Add<DestroyAfterTween>(mine);
        var powerUp = Collider(Make("PowerUp", prefabs), 0.35f);
        Add<tk2dSpriteAnimator>(powerUp);
        Add<PowerUpScript>(powerUp, "step", -0.035f * FramesPerSecond);
        Add<DestroyAfterTween>(powerUp);
        var torpedo = Collider(Make("Torpedo", prefabs), 0.3f);
        Add<TorpedoScript>(torpedo);
        var warningSign = Make("WarningSign", prefabs);
        Add<WarningSignScript>(warningSign);
        var particle = Make("ExplosionParticle", prefabs);
        Add<tk2dBaseSprite>(particle);
        Add<tk2dSpriteAnimator>(particle, "ClipLength", 0.5f);
        Add<DestroyParticleAfterEnd>(particle);

        var audioPlayer = Make("AudioPlayer");
        // The inner Add runs first and returns the new AudioSource, which is then stored in the
        // AudioPlayer field.
        Add<AudioPlayerScript>(audioPlayer, "AudioPlayer", Add<AudioSource>(audioPlayer));

        // The submarine starts in the top lane; the scene gives it its starting speed.
        var submarine = Collider(Make("Submarine", null, 0f, Lanes[0], "Submarine"), 0.4f);
        Add<tk2dSpriteAnimator>(submarine);
        var shine = Make("ShineSprite", submarine);
        Add<tk2dSpriteAnimator>(shine);
        var magniteIcon = Make("MagniteIcon", null, -2f, 4.5f);
        Add<SubmarineScript>(submarine,
            "CurrentSpeed", SubmarineScript.START_SPEED,
            "shineSprite", shine,
            "magniteCollider", Collider(Make("MagniteCollider", submarine), 3f),
            "bubbleShield", Make("BubbleShield", submarine),
            "BubblePrefab", bubble,
            "MagniteIcon", magniteIcon,
            "MagniteLabel", Label("MagniteLabel", magniteIcon, 0.8f, 0f),
            "DistanceLabel", Label("DistanceLabel", null, 2f, 4.5f),
            "LevelLabel", Label("LevelLabel", null, 5f, 4.5f));

        var camera = Make("Main Camera", null, 4f, 0f);
        Add<FollowObjectScript>(camera, "ObjectToFollow", submarine, "XOffset", 4f);
        Make("RightTopCorner", camera, 8.9f, 5f);

        // One canal to a lane 19 units ahead of the submarine, the yellow one in the second lane. The
        // out-ball gives its colour; the flat exit collider past it lets go of the submarine once it
        // is back at its own speed.
        string[] colours = { "yellow", "red", "green", "white" };
        // Canal i sits in lane (i + 1) mod 4. For i = 0 that is Lanes[1] = 1; i = 3 wraps to
        // Lanes[0] = 3, the top lane, with a white in-ball and a yellow out-ball.
        var canals = new GameObject[4];
        for (var i = 0; i < 4; i++)
        {
            var n = (i + 1).ToString();
            var canal = canals[i] = Make("Canal_" + n, null, 19f, Lanes[(i + 1) % 4]);
            var inBall = Collider(Make("InBall_" + n, canal, tag: "InColorBall"), 0.2f);
            Add<ColorBallScript>(inBall, "CurrentColor", colours[i]);
            var outBall = Collider(Make("OutBall_" + n, canal, 3f, 0f, "OutColorBall"), 0.2f);
            Add<ColorBallScript>(outBall, "CurrentColor", colours[(i + 1) % 4]);
            // With radius 0.8 and scale y 0.25, the box is 1.6 wide and 0.4 tall, centred at world
            // x 22.7 on the canal's lane.
            var exit = Collider(Make("ExitCollider_" + n, canal, 3.7f, 0f), 0.8f);
            exit.transform.localScale = new Vector2(1f, 0.25f);
            Add<ExitCanalColliderScript>(exit);
            var hint = Make("TapHereHint_" + n, canal);
            hint.SetActive(i == 0);
            Add<CanalScript>(canal, "InBall", inBall, "OutBall", outBall, "TapHereHint", hint, "step", -0.035f * FramesPerSecond);
        }

        // Laser guns wait inactive, each in its lane; the beam's collider is a flat box across the lane.
        var guns = new GameObject[4];
        for (var i = 0; i < 4; i++)
        {
            var n = (i + 1).ToString();
            // The guns keep the lane order: i = 0 is in the top lane at y 3, and all sit at x
            // 12.5, unlike the canals, which are shifted by one lane.
            var gun = guns[i] = Make("LazerGun_" + n, null, 12.5f, Lanes[i]);
            Add<tk2dBaseSprite>(gun, "color", new Color(0.8f, 0.2f, 0.2f));
            var sign = Make("RadioActiveSign_" + n, gun, 0.5f, 0f);
            Add<tk2dBaseSprite>(sign, "color", new Color(1f, 0.85f, 0f));
            var indicator = Make("LazerIndicator_" + n, gun, -0.5f, 0f);
            Add<tk2dBaseSprite>(indicator);
            var beam = Make("LazerBeam_" + n, gun, -7f, 0f);
            // The beam sits 7 units left of the gun, at world x 5.5. Radius 7 with scale y 0.05
            // makes a box 14 wide and 0.7 tall, from x -1.5 to 12.5.
            var beamCollider = Collider(Make("LazerBeamCollider_" + n, beam), 7f);
            beamCollider.transform.localScale = new Vector2(1f, 0.05f);
            Add<LazerGunColliderScript>(beamCollider);
            var top = Make("LazerTop_" + n, gun, -0.5f, 0.3f);
            // Each Add in the list returns its component, so sprite holds the beam's
            // tk2dBaseSprite and upSprite holds the top's.
            Add<LazerGunScript>(gun, "radioActiveSign", sign, "lazerIndicator", indicator,
                "sprite", Add<tk2dBaseSprite>(beam), "upSprite", Add<tk2dBaseSprite>(top));
            // Deactivated last, after every child and field exists. LazerGunScript is neither
            // started nor updated until a frame finds the gun active, and then Start runs before
            // its first Update.
            gun.SetActive(false);
        }

        // ScriptObject receives the messages of every GameScene button, including those on the
        // pause and game-over panels.
        var scriptObject = Make("ScriptObject");
        Add<AudioSource>(scriptObject);
        var pausePanel = Make("PausePanel");
        var gameOverPanel = Make("GameOverPanel");
        var goldenCoinIcon = Make("GoldenCoinIcon", null, -5f, 4.5f);
        var explosionCover = Make("ExplosionCoverSprite");
        Add<tk2dBaseSprite>(explosionCover, "color", new Color(1f, 1f, 1f, 0f));
        // The MainCamera entry adds a Camera to the camera object during the call. Transition
        // builds this scene's own transition tree, separate from the menu's.
        Add<GameSceneScript>(scriptObject,
            "TranistionObject", Transition(),
            "GoldenCoinIcon", goldenCoinIcon,
            "GoldCounterLabel", Label("GoldCounterLabel", goldenCoinIcon, 0.8f, 0f, "0"),
            "MainCamera", Add<Camera>(camera),
            "CoverSprite", Make("CoverSprite"),
            "PausePanel", pausePanel,
            "GameOverPanel", gameOverPanel,
            "CoinsGOLabel", Label("CoinsGOLabel", gameOverPanel, 0f, 1f),
            "DistanceGOLabel", Label("DistanceGOLabel", gameOverPanel, 0f, 0f),
            "TotalGOLabel", Label("TotalGOLabel", gameOverPanel, 0f, -1f),
            "BestScoreBadgeGO", Make("BestScoreBadge", gameOverPanel, 2f, 1f),
            "PauseButton", Button("PauseButton", scriptObject, "PauseButtonPress", null, -8.5f, 4.5f),
            "MuteOnButton", Button("MuteOnButton", scriptObject, "MuteButtonOnPress", null, -7.5f, 4.5f),
            "MuteOffButton", Button("MuteOffButton", scriptObject, "MuteButtonOffPress", null, -7.5f, 4.5f),
            "CoinPrefab", coin,
            "MinePrefab", mine,
            "PowerUpPrefab", powerUp,
            "TorpedoPrefab", torpedo,
            "WarningSignPrefab", warningSign,
            "ExplosionParticlePrefab", particle,
            "DangerArcadeLabel", ArcadeLabel("Danger", "DANGER", stroke),
            "LevelUpArcadeLabel", ArcadeLabel("LevelUp", "LEVEL UP", stroke),
            "GoodLuckArcadeLabel", ArcadeLabel("GoodLuck", "GOOD LUCK", stroke),
            "Canal_1", canals[0], "Canal_2", canals[1], "Canal_3", canals[2], "Canal_4", canals[3],
            "LazerGun_1", guns[0], "LazerGun_2", guns[1], "LazerGun_3", guns[2], "LazerGun_4", guns[3],
            "ExplosionCoverSprite", explosionCover);
        // These buttons are made after GameSceneScript is set up, so they are not among its
        // fields; they reach it only through targetObject.
        Button("ResumeButton", scriptObject, "ResumeButtonPress", pausePanel, -1f, 0f);
        Button("MenuButton", scriptObject, "MenuButtonPress", pausePanel, 1f, 0f);
        Button("ResetButton", scriptObject, "ResetButtonPress", gameOverPanel, -1f, -2.5f);
        Button("SaveButton", scriptObject, "SaveButtonPress", gameOverPanel, 1f, -2.5f);

        // Scenery: one piece of each kind, scrolling with the submarine's speed.
        var island = Make("Island", null, 3f, -4.5f);
        // The island scrolls at -0.045 × 60 = -2.7 units a second, faster than the -2.1 of the
        // spawned objects.
        Add<IslandScript>(island, "step", -0.045f * FramesPerSecond, "GroundBGPiece_01", Make("GroundBGPiece_01", island, -1f, 0f),
            "GroundBGPiece_02", Make("GroundBGPiece_02", island), "GroundBGPiece_03", Make("GroundBGPiece_03", island, 1f, 0f),
            "Crab_01", Make("Crab_01", island, -0.5f, 0.3f), "Crab_02", Make("Crab_02", island, 0.5f, 0.3f));
        Add<BackgroundRocksScript>(Make("BackgroundRocks", null, 6f, -2f), "step", -0.015f * FramesPerSecond);
        var topRocks = Make("TopRocks", null, 4f, 4.7f);
        Add<tk2dSpriteAnimator>(topRocks);
        Add<TopRocksScript>(topRocks, "step", -0.025f * FramesPerSecond);
        var grass = Make("FrontGrass", null, 2f, -4.7f);
        Add<tk2dSpriteAnimator>(grass);
        Add<tk2dBaseSprite>(grass);
        Add<FrontGrassScript>(grass, "step", -0.025f * FramesPerSecond);
        Add<JellyfishScript>(Make("Jellyfish", null, 5f, -6f));
        Add<TutorialPanelScript>(Make("TutorialPanel", null, 3f, 0f), "step", -0.035f * FramesPerSecond);
        Add<TakeAScreenShotOnDesktop>(Make("ScreenShotTaker"));
    }

    /// <summary>
    /// One stroke prefab is shared by all three banners. For "Danger" the objects are
    /// DangerArcadeLabel and its child DangerLabel, both at world (0, 1.5).
    /// </summary>
    static GameObject ArcadeLabel(string name, string text, GameObject stroke)
    {
        var banner = Make(name + "ArcadeLabel", null, 0f, 1.5f);
        Add<ArcadeLabelScript>(banner, "StrokePrefab", stroke, "ArcadeLabel", Label(name + "Label", banner, 0f, 0f, text));
        return banner;
    }

    /// <summary>
    /// Called once in each of MainScene and GameScene. The four bubbles sit 2 units apart from x -3
    /// to 3, and the panels sit 10 above and below.
    /// </summary>
    static GameObject Transition()
    {
        var transition = Make("Transition");
        Add<AudioSource>(transition);
        Add<TransitionScript>(transition,
            "TopPanel", Make("TopPanel", transition, 0f, 10f),
            "DownPanel", Make("DownPanel", transition, 0f, -10f),
            "BubbleTranistionYellow", Make("BubbleTranistionYellow", transition, -3f, 0f),
            "BubbleTranistionGreen", Make("BubbleTranistionGreen", transition, -1f, 0f),
            "BubbleTranistionRed", Make("BubbleTranistionRed", transition, 1f, 0f),
            "BubbleTranistionWhite", Make("BubbleTranistionWhite", transition, 3f, 0f));
        return transition;
    }

    /// <summary>
    /// The tag default matches GameObject's own. The parent is set before the position, so x and y
    /// are relative to the parent; with no parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    static GameObject Button(string name, GameObject target, string message, GameObject parent, float x, float y)
    {
        var button = Make(name, parent, x, y);
        Add<tk2dButton>(button, "targetObject", target, "messageName", message);
        return button;
    }

    /// <summary>
    /// The initial text goes into shownText and is empty unless a caller passes one, as
    /// GoldCounterLabel passes "0".
    /// </summary>
    static GameObject Label(string name, GameObject parent, float x = 0f, float y = 0f, string text = "")
    {
        var label = Make(name, parent, x, y);
        Add<tk2dTextMesh>(label, "shownText", text);
        return label;
    }

    static GameObject Collider(GameObject go, float radius)
    {
        Add<CircleCollider2D>(go, "radius", radius);
        return go;
    }

    /// <summary>Adds a script and sets its fields by name, as the engine does from its scene files;
    /// sound fields left empty get blank clips named after the field.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // Pairs run name then value, and an odd count throws IndexOutOfRangeException. A value of
        // the wrong type, such as a double for a float field, makes SetValue throw
        // ArgumentException. A private field declared in a base class of T is not found.
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var script = go.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
            (typeof(T).GetField((string)fields[i], any) ?? throw new ArgumentException(typeof(T).Name + " has no field " + fields[i]))
                .SetValue(script, fields[i + 1]);
        // Runs after the named fields, so a clip set by name is kept; only fields still null get a
        // blank clip.
        foreach (var field in typeof(T).GetFields(any))
            if (field.FieldType == typeof(AudioClip) && field.GetValue(script) == null)
                field.SetValue(script, new AudioClip { name = field.Name });
        return script;
    }
}
