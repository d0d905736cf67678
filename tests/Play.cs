// Drives the start's scenes through the stand-in frame loop as a player would, and reads what the
// stand-ins print.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly float[] Lanes = { 3f, 1f, -1f, -3f };
    static StringWriter output = new StringWriter();

    public static string Output => output.ToString();

    /// <summary>Starts the program afresh with FirstScene; stored preferences go unless kept.</summary>
    public static void Launch(bool keepPreferences = false, int seed = 1)
    {
        Engine.Reset(seed);
        clock = 0f;
        if (!keepPreferences)
            File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        output = new StringWriter();
        Console.SetOut(output);
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene("FirstScene");
    }

    /// <summary>Launches and waits until the menu has grown in.</summary>
    public static void Menu()
    {
        Launch();
        Engine.Run(4.5f);
    }

    /// <summary>Presses Play and waits until GameScene is running.</summary>
    public static void Game(int seed = 1)
    {
        Launch(seed: seed);
        Engine.Run(3.5f);
        Press("PlayButton");
        Engine.Run(1.5f);
    }

    /// <summary>Plays from the menu through the first canal, the yellow one in the second lane.</summary>
    public static void PastFirstCanal(int seed = 1)
    {
        Game(seed);
        TouchLane(2);
        Engine.Run(6f);
    }

    public static GameObject Get(string name) =>
        Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? Engine.Objects.First(go => go.name == name);

    public static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();

    public static string Text(string name) => Get<tk2dTextMesh>(name).text;

    public static SubmarineScript Submarine => Get<SubmarineScript>("Submarine");

    public static int Count(string text) => Output.Split(text).Length - 1;

    public static void Press(string name) => Assert.True(GameObject.Find(name).GetComponent<tk2dButton>().Tap(), name + " took no tap");

    /// <summary>One touch for one frame in the middle of the lane's quarter of the screen, lane 1 at the top.</summary>
    public static void TouchLane(int lane)
    {
        Engine.Touch(640f, 720f - 180f * lane + 90f);
        Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds, for at most that many seconds; tells whether it held.</summary>
    public static bool RunUntil(Func<bool> condition, float seconds, string[] seek = null)
    {
        for (var frame = 0; frame < seconds * 60f; frame++)
        {
            if (condition())
                return true;
            if (seek != null)
                Steer(seek);
            Engine.Frame();
        }
        return condition();
    }

    static float clock;
    static readonly float[] outSince = { -1f, -1f, -1f, -1f };
    static readonly bool[] fired = new bool[4];

    /// <summary>Steers as a player would: toward the canal of the submarine's colour, else the nearest thing
    /// named in seek, else stays; away from a lane with a mine, torpedo, power-up or wrong canal just ahead,
    /// or a laser gun about to fire (unless seek names "LazerBeam"), crossing lanes with no mine, torpedo
    /// or wrong canal in the way.</summary>
    static void Steer(string[] seek)
    {
        clock += 1f / 60f;
        var position = Get("Submarine").transform.position;
        var lane = Array.FindIndex(Lanes, y => Math.Abs(y - position.y) < 0.01f);
        var speed = Submarine.CurrentSpeed * 2.1f;
        var clear = new[] { float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue };
        var clearToStay = (float[])clear.Clone();
        var target = -1;
        var targetDistance = float.MaxValue;
        for (var i = 0; i < 4; i++)
        {
            var gun = GameObject.Find("LazerGun_" + (i + 1));
            if (gun == null || gun.transform.localScale.x < 0.999f)
            {
                outSince[i] = -1f;
                fired[i] = false;
            }
            else if (outSince[i] < 0f)
                outSince[i] = clock;
            var firing = gun != null && Get("LazerBeam_" + (i + 1)).transform.localScale.x > 0.5f;
            fired[i] |= firing;
            if ((firing || outSince[i] >= 0f && !fired[i] && clock - outSince[i] > 0.3f) && !seek.Contains("LazerBeam"))
                clear[i] = 0f;
        }
        foreach (var go in Engine.Objects.Where(go => go.activeInHierarchy).ToArray())
        {
            var i = Array.FindIndex(Lanes, y => Math.Abs(y - go.transform.position.y) < 0.5f);
            var ahead = go.transform.position.x - position.x;
            if (i < 0 || ahead < -1f)
                continue;
            var canal = go.GetComponent<CanalScript>();
            if (canal != null && ahead < 12f && Get<ColorBallScript>("InBall_" + go.name.Substring(6)).CurrentColor == Submarine.CurrentColor)
                (target, targetDistance) = (i, -1f);
            else if (seek.Contains(go.name) && ahead > 0.8f && ahead < targetDistance)
                (target, targetDistance) = (i, ahead);
            else if (canal != null || go.name == "Mine" || go.name == "Torpedo")
                clear[i] = Math.Min(clear[i], go.name == "Torpedo" ? ahead / 3f : ahead);
            else if (go.name == "PowerUp")
                clearToStay[i] = Math.Min(clearToStay[i], ahead);
        }
        for (var i = 0; i < 4; i++)
            clearToStay[i] = Math.Min(clearToStay[i], clear[i]);
        if (lane < 0)
            return;
        var stay = 1f + speed * 0.9f;
        bool Reachable(int j) => Enumerable.Range(Math.Min(lane, j), Math.Abs(j - lane) + 1).All(k => k == lane || clear[k] > 1f + speed * 0.3f);
        var next = lane;
        if (target >= 0 && Reachable(target) && clearToStay[target] > Math.Min(targetDistance, stay))
            next = target;
        else if (clearToStay[lane] <= stay)
            next = Enumerable.Range(0, 4).Where(j => clear[j] > stay && Reachable(j))
                .OrderBy(j => clearToStay[j] <= stay).ThenBy(j => Math.Abs(j - lane)).DefaultIfEmpty(lane).First();
        if (next != lane)
            TouchLane(lane + Math.Sign(next - lane) + 1);
    }
}
