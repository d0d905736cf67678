// Jobs 8 to 22: the run, through GameScene as the start builds it, played by touch and buttons.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// An empty seek list that names no object to steer toward, so RunUntil plays on without aiming
    /// for anything.
    /// </summary>
    static readonly string[] Nothing = { };

    static bool Exists(string name) => GameObject.Find(name) != null;

    static float X(string name) => Play.Get(name).transform.position.x;

    static float Y(string name) => Play.Get(name).transform.position.y;

    /// <summary>Plays on, steering toward what seek names (or not at all), until a hit shows the game-over panel.</summary>
    static void UntilGameOver(string[] seek = null) =>
        Assert.True(Play.RunUntil(() => Play.Get("GameOverPanel").activeSelf && Play.Get("GameOverPanel").transform.localScale.x == 1f, 60f, seek));

    [Fact]
    public void GameOpensWithHiddenPanelsTheSubmarineInTheTopLaneAndTheSceneryScrolling()
    {
        Play.Game();
        Assert.False(Play.Get("PausePanel").activeSelf);
        Assert.False(Play.Get("GameOverPanel").activeSelf);
        Assert.True(Play.Get("MuteOnButton").activeSelf);
        Assert.Equal(3f, Y("Submarine"));
        // The submarine does not start at full height, so its scale is still below or above 1 when
        // the scene opens.
        Assert.NotEqual(1f, Play.Get("Submarine").transform.localScale.y);
        Assert.True(Exists("Bubble"));
        var island = X("Island");
        Engine.Run(0.5f);
        Assert.True(X("Island") < island);
        // The camera keeps a fixed lead of 4 units ahead of the submarine on x.
        Assert.Equal(X("Submarine") + 4f, X("Main Camera"));
        Engine.Run(2.5f);
        // The island has scrolled left and then been placed again more than 10 units ahead of the
        // submarine.
        Assert.True(X("Island") > X("Submarine") + 10f);
        Assert.False(Exists("TutorialPanel"));
        Assert.Contains("Sound: BubblePopSFX", Play.Output);
    }

    [Fact]
    public void TouchMovesToTheLaneOfItsQuarterOfTheScreenAndNotAgainUntilArrived()
    {
        Play.Game();
        // Screen.height is 720, so each quarter is 180 pixels high. Touches at y 180 or below go
        // to lane -3, up to 360 go to lane -1, up to 540 go to lane 1, and above that go to lane
        // 3. The pairs test both sides of each border.
        var moves = new[] { (181f, -1f), (180f, -3f), (360f, -1f), (361f, 1f), (720f, 3f) };
        foreach (var (touchY, laneY) in moves)
        {
            Engine.Touch(640f, touchY);
            Engine.Frame();
            // This second touch is in the top quarter and would send the submarine to lane 3.
            // Because the lane still matches laneY after 0.45 s, the touch was ignored while the
            // submarine was moving.
            Engine.Touch(640f, 650f);
            Engine.Frame();
            Engine.Run(0.45f);
            Assert.Equal(laneY, Y("Submarine"));
        }
        // Only the five moves that were taken play the move sound; the five ignored touches play
        // nothing.
        Assert.Equal(5, Play.Count("Sound: Lazer_02_SFX"));
    }

    [Fact]
    public void TouchInTheTopLeftCornerOrAtTheBottomEdgeDoesNotMove()
    {
        Play.Game();
        // A touch at y 0, on the bottom edge, must not move the submarine.
        Engine.Touch(640f, 0f);
        Engine.Frame();
        // x 69 lies inside the ignored top-left corner. The later touch at x 70, just outside it,
        // does move the submarine back to the top lane.
        Engine.Touch(69f, 700f);
        Engine.Frame();
        Engine.Run(0.5f);
        Assert.Equal(3f, Y("Submarine"));
        Play.TouchLane(2);
        Engine.Run(0.5f);
        Engine.Touch(70f, 700f);
        Engine.Run(0.5f);
        Assert.Equal(3f, Y("Submarine"));
    }

    [Fact]
    public void FirstCanalOfTheSubmarinesColourWishesGoodLuckRecoloursItAndStartsTheRun()
    {
        Play.Game();
        Play.TouchLane(2);
        // Lane 2 holds the canal of the submarine's own colour at the start. Entering it shows the
        // good-luck label.
        Assert.True(Play.RunUntil(() => Play.Get("GoodLuckArcadeLabel").transform.localScale.y >= 1f, 6f));
        Assert.Contains("Sound: Enter_tube_SFX", Play.Output);
        Play.TouchLane(4);
        // The run counts as started once spawning is allowed and the level is 1.
        Assert.True(Play.RunUntil(() => Play.Submarine.CanISpawn && Play.Submarine.CurrentLevel == 1, 2f));
        Assert.Equal(1f, Y("Submarine"));
        Assert.Equal("red", Play.Submarine.CurrentColor);
        Assert.EndsWith(" m", Play.Text("DistanceLabel"));
        Assert.Equal("", Play.Text("LevelLabel"));
        Assert.True(Play.RunUntil(() => Exists("Coin"), 1.5f));
    }

    [Fact]
    public void CanalOfAnotherColourExplodesTheRunIntoTheGameOverPanel()
    {
        Play.Game();
        UntilGameOver();
        Assert.Equal(0f, Play.Submarine.CurrentSpeed);
        // With no coins taken, the gold line reads 0 hundreds.
        Assert.Equal("Gold - 0x100", Play.Text("CoinsGOLabel"));
        Assert.Equal("Distance - 0", Play.Text("DistanceGOLabel"));
        Assert.Contains("Sound: Explosion_SFX", Play.Output);
    }

    [Fact]
    public void AfterAStretchTheCanalsComeBackAndLeavingOneRaisesTheLevel()
    {
        Play.PastFirstCanal();
        // A canal more than 18 units ahead of the submarine means the canals have come round
        // again.
        Assert.True(Play.RunUntil(() => X("Canal_1") > X("Submarine") + 18f, 60f, Nothing));
        // The four canals fill four different lanes.
        var lanes = new[] { "Canal_1", "Canal_2", "Canal_3", "Canal_4" }.Select(Y).Distinct();
        Assert.Equal(4, lanes.Count());
        var speed = Play.Submarine.CurrentSpeed;
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 2, 10f, Nothing));
        Assert.Equal("LEVEL 2", Play.Text("LevelLabel"));
        Assert.True(Play.RunUntil(() => Play.Get("LevelUpArcadeLabel").transform.localScale.y >= 1f, 1f));
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentSpeed > speed, 2f));
    }

    [Fact]
    public void ThingsComeTwelveUnitsAheadAndGoSevenBehindAndTorpedoesComeFromLevelTwo()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Exists("Mine"), 3f));
        // The mine is first seen slightly short of 12 units, having already moved for part of a
        // frame.
        Assert.InRange(X("Mine"), 11.8f, 12f);
        // No active coin is ever found below x -7 within ten seconds, so coins are removed before
        // they get there.
        Assert.False(Play.RunUntil(() => Engine.Objects.Any(go => go.name == "Coin" && go.activeInHierarchy && go.transform.position.x < -7f), 10f, Nothing));
        Assert.False(Exists("Torpedo"));
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 2, 60f, Nothing));
        Assert.True(Play.RunUntil(() => Exists("Torpedo"), 10f, Nothing));
        // The warning sign is shown in the torpedo's own lane, between 5.5 and 6 units ahead.
        Assert.Equal(Y("Torpedo"), Y("WarningSign"));
        Assert.InRange(X("WarningSign"), 5.5f, 6f);
        Assert.Contains("Sound: Warning_SFX", Play.Output);
    }

    [Fact]
    public void TouchingACoinCountsItWithASoundAndShrinksItAway()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Play.Text("GoldCounterLabel") == "1", 15f, new[] { "Coin" }));
        Assert.Contains("Sound: Get_coin_SFX", Play.Output);
        // The coin that was taken is the single one whose collider has been turned off. Single
        // also fails if two coins were taken.
        var coin = Engine.Objects.Single(go => go.name == "Coin" && go.GetComponent<CircleCollider2D>().enabled == false);
        Engine.Run(0.2f);
        Assert.DoesNotContain(coin, Engine.Objects);
    }

    [Fact]
    public void MagnetCountsDownTenSecondsPullingCoinsThenTurnsOff()
    {
        Play.PastFirstCanal(seed: 3);
        Assert.True(Play.RunUntil(() => Play.Text("MagniteLabel") == "10 s" && Play.Submarine.CanISpawn, 120f, new[] { "PowerUp" }));
        Assert.True(Play.Get("MagniteCollider").activeSelf);
        Assert.True(Play.RunUntil(() => Play.Output.Contains("Sound: Lazer_03_SFX"), 9f, new[] { "Coin" }));
        Assert.True(Play.RunUntil(() => Play.Text("MagniteLabel") == "0 s", 30f, Nothing));
        Assert.True(Play.Get("MagniteCollider").activeSelf);
        Assert.True(Play.RunUntil(() => !Play.Get("MagniteCollider").activeSelf, 1.1f, Nothing));
    }

    [Fact]
    public void PowerUpsRecolourOrShieldAndAShieldedHitOnlyCostsTheShield()
    {
        Play.PastFirstCanal(seed: 5);
        var powerUps = new[] { "PowerUp" };
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentColor != "red", 120f, powerUps));
        Assert.Contains("Sound: Get_color_bubble_SX", Play.Output);
        Assert.True(Play.RunUntil(() => Play.Submarine.IHaveShield, 120f, powerUps));
        // Hitting a mine or beam while shielded removes only the shield and leaves the submarine
        // invisible.
        Assert.True(Play.RunUntil(() => !Play.Submarine.IHaveShield, 120f, new[] { "Mine", "LazerBeam" }));
        Assert.True(Play.Submarine.IsInvis);
        Assert.Contains("Sound: Shield_off_SFX", Play.Output);
        // Over the 2.1 s that follow, the hit never opens the game-over panel, and invisibility
        // ends between 1.5 s and 2.1 s.
        Engine.Run(1.5f);
        Assert.False(Play.Get("GameOverPanel").activeSelf);
        Engine.Run(0.6f);
        Assert.False(Play.Submarine.IsInvis);
    }

    [Fact]
    public void AHitBurstsParticlesStopsTheRunAndShowsTheScoreWhichBecomesTheBest()
    {
        Play.PastFirstCanal();
        var particles = new HashSet<GameObject>();
        var flash = 0f;
        Assert.True(Play.RunUntil(() =>
        {
            // Particles can show in different frames, so they are gathered in a set until 30
            // different ones have been seen.
            particles.UnionWith(Engine.Objects.Where(go => go.name == "ExplosionParticle" && go.activeInHierarchy));
            // The cover sprite's highest alpha is kept, because the flash fades before the loop
            // ends.
            flash = System.Math.Max(flash, Play.Get<tk2dBaseSprite>("ExplosionCoverSprite").color.a);
            return particles.Count == 30;
        }, 60f, new[] { "Mine", "LazerBeam" }));
        Assert.True(flash > 0.5f);
        Assert.Equal(0f, Play.Submarine.CurrentSpeed);
        Assert.True(Play.RunUntil(() => Play.Get("GameOverPanel").activeSelf, 1.5f));
        Engine.Run(0.5f);
        // By half a second after the panel shows, every burst particle has left the scene.
        Assert.Empty(particles.Intersect(Engine.Objects));
        var distance = (int)Play.Submarine.CurrentDistance;
        Assert.Equal("Distance - " + distance, Play.Text("DistanceGOLabel"));
        var total = int.Parse(Play.Text("TotalGOLabel").Substring("Total - ".Length));
        // The total is distance plus 100 per coin. For example, distance 250 and 3 coins give
        // total 550, and (550 - 250) / 100 = 3 shows as "Gold - 3x100".
        Assert.Equal(Play.Text("CoinsGOLabel"), "Gold - " + (total - distance) / 100 + "x100");
        Assert.Equal(total, PlayerPrefs.GetInt("BestScore"));
        Assert.True(Play.Get("BestScoreBadge").activeSelf);
        Assert.Contains("score submission failed", Play.Output);
        Assert.Equal(0f, Play.Get<tk2dBaseSprite>("ExplosionCoverSprite").color.a);
    }

    [Fact]
    public void ALowerTotalKeepsTheBestScoreAndHidesTheBadge()
    {
        // The high best score is stored before launching, and keepPreferences leaves it in place,
        // so this run's lower total cannot replace it.
        PlayerPrefs.SetInt("BestScore", 1000000);
        Play.Launch(keepPreferences: true);
        Engine.Run(3.5f);
        Play.Press("PlayButton");
        Engine.Run(1.5f);
        UntilGameOver();
        Assert.Equal(1000000, PlayerPrefs.GetInt("BestScore"));
        Assert.False(Play.Get("BestScoreBadge").activeSelf);
    }

    [Fact]
    public void BossSlowsTheRunAndItsLaserGunsFireUntilAllHaveHidden()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Play.Get("DangerArcadeLabel").transform.localScale.y >= 1f, 25f, Nothing));
        // Once the danger label shows, the boss brings the run to a full stop within 2 s.
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentSpeed == 0f, 2f, Nothing));
        Assert.True(Play.RunUntil(() => Exists("LazerGun_1"), 3.1f, Nothing));
        Assert.True(Play.RunUntil(() => !Exists("LazerGun_1"), 15f, Nothing));
        // The guns fire eight shots in all, and no beam hits the submarine here.
        Assert.Equal(8, Play.Count("Sound: Lazer_04_SFX"));
        Assert.False(Play.Get("GameOverPanel").activeSelf);
        Assert.True(Play.RunUntil(() => Play.Submarine.CanISpawn, 2f, Nothing));
        Assert.True(Play.Submarine.CurrentSpeed > 2f);
    }

    [Fact]
    public void AboveLevelThreeTorpedoesAlsoComeWhileStopped()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 3 && Exists("LazerGun_1"), 200f, Nothing));
        // At level 3 no torpedo comes during 12 s of the gun phase.
        Assert.False(Play.RunUntil(() => Exists("Torpedo"), 12f, Nothing));
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 4 && Exists("LazerGun_1"), 100f, Nothing));
        Assert.Equal(0f, Play.Submarine.CurrentSpeed);
        Assert.True(Play.RunUntil(() => Exists("Torpedo"), 1f, Nothing));
        // A torpedo sent while the run is stopped shows its warning closer, between 4 and 4.5
        // units ahead.
        Assert.InRange(X("WarningSign"), 4f, 4.5f);
        UntilGameOver(new[] { "LazerBeam" });
        // This waits on the game-over panel before the save is pressed.
        Engine.Run(15f);
        Play.Press("SaveButton");
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 5 && Play.Submarine.CurrentSpeed == 0f, 100f, Nothing));
        var warnings = Play.Count("Sound: Warning_SFX");
        Assert.False(Play.RunUntil(() => Play.Get("GameOverPanel").activeSelf, 6.6f, Nothing));
        // At level 5, only one warning comes in 6.6 s of stopped play after the save.
        Assert.Equal(1, Play.Count("Sound: Warning_SFX") - warnings);
    }

    [Fact]
    public void ABeamInTheSubmarinesLaneExplodesIt()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Exists("LazerGun_1"), 30f, new[] { "LazerBeam" }));
        UntilGameOver(new[] { "LazerBeam" });
        // Console.WriteLine can end lines with "\r\n", so carriage returns are removed before
        // checking that the explosion comes straight after the laser shot.
        Assert.Contains("Sound: Lazer_04_SFX\nSound: Explosion_SFX", Play.Output.Replace("\r", ""));
    }

    [Fact]
    public void SaveTakesDoublingCoinsAndGoesOnInvisible()
    {
        Play.PastFirstCanal();
        var hit = new[] { "Mine", "LazerBeam" };
        // The save price doubles with each use within one run: 5, then 10, then 20.
        foreach (var price in new[] { 5, 10, 20 })
        {
            UntilGameOver(hit);
            var gold = int.Parse(Play.Text("GoldCounterLabel"));
            Play.Press("SaveButton");
            Assert.Equal((gold - price).ToString(), Play.Text("GoldCounterLabel"));
            Assert.False(Play.Get("GameOverPanel").activeSelf);
            Assert.True(Play.Submarine.IsInvis);
            Assert.True(Play.RunUntil(() => Play.Submarine.CurrentSpeed > 1f && Play.Submarine.CanISpawn, 1.6f, Nothing));
            // After the save, coins are spawned again more than 11.5 units ahead of the submarine.
            Assert.True(Play.RunUntil(() => Engine.Objects.Any(go => go.name == "Coin" && go.transform.position.x > X("Submarine") + 11.5f), 1f, Nothing));
        }
    }

    [Fact]
    public void SaveAfterAWrongCanalKeepsOneTorpedoTimer()
    {
        Play.PastFirstCanal();
        Assert.True(Play.RunUntil(() => Play.Submarine.CurrentLevel == 2, 100f, Nothing));
        Assert.True(Play.RunUntil(() => X("Canal_1") > X("Submarine") + 18f, 60f, Nothing));
        Assert.True(Play.RunUntil(() => X("Canal_1") < X("Submarine") + 4f, 10f, Nothing));
        var wrong = new[] { 1, 2, 3, 4 }.First(n => Play.Get<ColorBallScript>("InBall_" + n).CurrentColor != Play.Submarine.CurrentColor);
        // This turns a canal's y into its lane number: y 3 gives 4 - 6/2 = 1, and y -3 gives 4 -
        // 0/2 = 4.
        Play.TouchLane((int)(4 - (Y("Canal_" + wrong) + 3f) / 2f));
        UntilGameOver();
        Play.Press("SaveButton");
        var warnings = Play.Count("Sound: Warning_SFX");
        Assert.False(Play.RunUntil(() => Play.Get("GameOverPanel").activeSelf, 8.5f, Nothing));
        // After the save, 8.5 s bring exactly two warnings.
        Assert.Equal(2, Play.Count("Sound: Warning_SFX") - warnings);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOnAndMenuLeaves()
    {
        Play.PastFirstCanal();
        Play.Press("PauseButton");
        // With timeScale 0, Time.deltaTime is 0, so tweens, animators and the distance all stand
        // still.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Get("PausePanel").activeSelf);
        Assert.False(Play.Get("PauseButton").activeSelf);
        var distance = Play.Text("DistanceLabel");
        Engine.Run(1f);
        Assert.Equal(distance, Play.Text("DistanceLabel"));
        Play.Press("ResumeButton");
        Engine.Run(0.5f);
        Assert.NotEqual(distance, Play.Text("DistanceLabel"));
        // Escape opens the pause panel as the pause button does.
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Play.Get("PausePanel").activeSelf);
        Play.Press("MenuButton");
        // Leaving to the menu restores normal time, so the scene change can finish.
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(1.4f);
        Assert.Contains("Scene: MainScene", Play.Output);
    }

    [Fact]
    public void ResetOnTheGameOverPanelGoesToTheMenu()
    {
        Play.Game();
        UntilGameOver();
        Play.Press("ResetButton");
        Engine.Run(1.4f);
        Assert.Contains("Scene: MainScene", Play.Output);
    }

    [Fact]
    public void EachEventPlaysItsOwnClipThroughTheAudioPlayer()
    {
        Play.PastFirstCanal();
        UntilGameOver(new[] { "LazerBeam" });
        var at = -1;
        // Each search starts after the previous match, so the clips must have played in this
        // order.
        foreach (var clip in new[] { "Lazer_02_SFX", "Enter_tube_SFX", "Level_up_SFX", "Danger_SFX", "Lazer_04_SFX", "Explosion_SFX", "Game_over_SFX" })
        {
            var next = Play.Output.IndexOf("Sound: " + clip, at + 1);
            Assert.True(next > at, clip);
            at = next;
        }
    }

    [Fact]
    public void EachClickSavesTheNextNumberedScreenshot()
    {
        Play.Game();
        Engine.Click();
        Engine.Frame();
        Engine.Click();
        Engine.Frame();
        Assert.Contains("Screenshot: /Users/obsalio/Desktop/Screenshot_1.png", Play.Output);
        Assert.Contains("Screenshot: /Users/obsalio/Desktop/Screenshot_2.png", Play.Output);
    }
}
