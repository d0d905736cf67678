// Jobs 1 to 7: the launch and the menu, through the scenes the start builds.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.Launch or Play.Menu, which reset the engine, capture console output
/// afresh and delete the stored preferences unless asked to keep them, so no test depends on
/// another.
/// </summary>
public class MenuTests
{
    [Fact]
    public void LaunchCachesTheAdTriesSignInAndLoadsTheMenuAfterOneAndAHalfSeconds()
    {
        Play.Launch();
        // 1.45 seconds is just short of the 1.5-second delay, so the menu scene must not be loaded
        // yet; the next 0.1 seconds crosses it.
        Engine.Run(1.45f);
        Assert.Contains("Ad: interstitial cached for Home Screen", Play.Output);
        Assert.Contains("Failed to authenticate", Play.Output);
        Assert.DoesNotContain("Scene: MainScene", Play.Output);
        Engine.Run(0.1f);
        Assert.Contains("Scene: MainScene", Play.Output);
    }

    [Fact]
    public void MenuOpensWithBubblePopsThenGrowsLogoAndButtonsWithoutAnAdOnTheFirstLaunch()
    {
        Play.Launch();
        Engine.Run(2f);
        // After two seconds the buttons still sit at their starting scale of 0.0001; Play.Menu
        // then relaunches and runs 4.5 seconds, long enough for every piece to grow to full scale.
        Assert.Equal(0.0001f, Play.Get("PlayButton").transform.localScale.x);
        Play.Menu();
        // Count tallies occurrences in the captured output, so exactly four pops must have played
        // since the relaunch.
        Assert.Equal(4, Play.Count("Sound: BubblePopSFX"));
        foreach (var name in new[] { "Cloud", "Rainbow", "LogoSubmarine", "Bubbles", "LittleLabel", "RainbowLabel", "SubmarineLabel", "PlayButton", "MuteOnButton", "RateMeButton" })
            Assert.Equal(1f, Play.Get(name).transform.localScale.y);
        Assert.False(Play.Get("MuteOffButton").activeSelf);
        Assert.DoesNotContain("interstitial shown", Play.Output);
        Assert.False(Play.Get("BestScoreHolder").activeSelf);
    }

    [Fact]
    public void FromTheSecondLaunchTheMenuShowsTheInterstitialAndTheStoredBestScore()
    {
        // Running the menu once and then relaunching with keepPreferences keeps the preferences
        // file, so this launch sees the earlier run and the best score of 1234.
        Play.Menu();
        PlayerPrefs.SetInt("BestScore", 1234);
        Play.Launch(keepPreferences: true);
        Engine.Run(4.5f);
        Assert.Contains("Ad: interstitial shown at Home Screen", Play.Output);
        Assert.True(Play.Get("BestScoreHolder").activeSelf);
        Assert.Equal(1f, Play.Get("BestScoreHolder").transform.localScale.y);
        Assert.Equal("BEST SCORE 1234", Play.Text("BestScoreLabel"));
    }

    [Fact]
    public void MuteSilencesTheGameAndCarriesOverIntoTheRun()
    {
        Play.Menu();
        // Muting sets the global listener volume to zero, so the start sound is missing from the
        // output when Play is pressed.
        Play.Press("MuteOnButton");
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(Play.Get("MuteOnButton").activeSelf);
        Play.Press("PlayButton");
        Assert.DoesNotContain("StartGameSFX", Play.Output);
        // 1.5 seconds is past the game scene's load time, so these checks show the mute state
        // carried into the run.
        Engine.Run(1.5f);
        Assert.True(Play.Get("MuteOffButton").activeSelf);
        Assert.False(Play.Get("MuteOnButton").activeSelf);
        Play.Press("MuteOffButton");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Play.Get("MuteOnButton").activeSelf);
        // TouchLane(2) touches y = 720 - 360 + 90 = 450, the second lane from the top; with sound
        // back on, the laser sound is printed.
        Play.TouchLane(2);
        Assert.Contains("Sound: Lazer_02_SFX", Play.Output);
    }

    [Fact]
    public void RateDialogOpensTheStoreAndCancelBringsTheMenuBack()
    {
        Play.Menu();
        Play.Press("RateMeButton");
        // Press would fail the test on a refused tap, so Tap is called directly to check that the
        // open dialog blocks the menu buttons.
        Assert.False(Play.Get<tk2dButton>("PlayButton").Tap());
        Engine.Run(1f);
        Assert.Equal(1f, Play.Get("RateMeDialog").transform.localScale.x);
        Assert.Equal(0.0001f, Play.Get("PlayButton").transform.localScale.x);
        Play.Press("OkRateMeButton");
        Assert.Contains("Open URL: market://details?id=com.telnolor.lrsubmarine", Play.Output);
        Play.Press("CancelRateMeButton");
        Engine.Run(1f);
        Assert.Equal(0.0001f, Play.Get("RateMeDialog").transform.localScale.x);
        Assert.Equal(1f, Play.Get("PlayButton").transform.localScale.x);
        Assert.True(Play.Get<tk2dButton>("PlayButton").enabled);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogOnceCancelBringsTheMenuBackAndOkQuits()
    {
        Play.Menu();
        Engine.Key(KeyCode.Escape);
        Engine.Run(1f);
        Assert.Equal(1f, Play.Get("QuitDialog").transform.localScale.x);
        Engine.Key(KeyCode.Escape);
        // One frame after a second Escape the dialog must still be fully open, not closed or
        // restarted.
        Engine.Frame();
        Assert.Equal(1f, Play.Get("QuitDialog").transform.localScale.x);
        Play.Press("CancelQuitButton");
        Engine.Run(1f);
        Assert.Equal(1f, Play.Get("PlayButton").transform.localScale.x);
        Engine.Key(KeyCode.Escape);
        Engine.Run(1f);
        Assert.Equal(1f, Play.Get("QuitDialog").transform.localScale.x);
        Play.Press("OkQuitButton");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LeaderboardButtonIsHiddenAndItsHandlerWouldOpenTheLeaderboard()
    {
        Play.Menu();
        Assert.Null(GameObject.Find("LeaderboardButton"));
        // The button is not in the scene, so its handler is reached by sending the message
        // straight to the scene object.
        Play.Get("MainSceneObject").SendMessage("LeaderboardButtonPress");
        Assert.Contains("Leaderboard: no game service here", Play.Output);
    }

    [Fact]
    public void PlayDisablesTheMenuAndLoadsTheGameAfterTheTransition()
    {
        Play.Menu();
        Play.Press("PlayButton");
        Assert.Contains("Sound: StartGameSFX", Play.Output);
        Assert.False(Play.Get<tk2dButton>("RateMeButton").Tap());
        // The game scene must appear after 1.3 but by 1.4 seconds, bracketing the transition time.
        Engine.Run(1.3f);
        Assert.DoesNotContain("Scene: GameScene", Play.Output);
        Engine.Run(0.1f);
        Assert.Contains("Scene: GameScene", Play.Output);
    }
}
