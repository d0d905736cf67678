/*
 * Runs the main menu. On load it shows an interstitial ad on launches after the first, starts the
 * out transition, hides the buttons and dialogs, matches the mute buttons to AudioListener.volume
 * and shows the best score. After 1.25 s the logo and buttons pop in. While a dialog is open or
 * the scene is changing, the press handlers disable the menu buttons. Cancelling a dialog enables
 * them again, shrinks the dialog and replays the show animation after 0.35 s. Escape opens the
 * quit dialog unless it is already active.
 */
using UnityEngine;
using ChartboostSDK;

public class MainSceneScript : MonoBehaviour
{
	[SerializeField]private GameObject Logo;
	[SerializeField]private GameObject PlayButton;
	[SerializeField]private GameObject MuteOnButton;
	[SerializeField]private GameObject MuteOffButton;
	[SerializeField]private GameObject LeaderboardButton;
	[SerializeField]private GameObject RateMeButton;
	[SerializeField]private GameObject GoldCounterLabel;
	[SerializeField]private GameObject RateMeDialog;
	[SerializeField]private GameObject QuitDialog;
    [SerializeField]private GameObject TranistionObject;
    [SerializeField] private GameObject BestScoreHolder;
    [SerializeField] private GameObject BestScoreLabel;
	[SerializeField]private AudioClip StartGameSFX;

	private void Start()
	{
	    // No method here activates the leaderboard button again, so it stays inactive for the
	    // whole menu.
	    LeaderboardButton.SetActive(false);
        // The flag is written on the first run, so the interstitial shows only from the second
        // launch on.
        if (PlayerPrefs.GetString("isSecondStart") == "true")
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
        }
        else
        {
            Debug.Log("Start game for the first time: don't show interstitial");
            PlayerPrefs.SetString("isSecondStart", "true");
        }
        Application.targetFrameRate = 60;
        TranistionObject.GetComponent<TransitionScript>().OutTransition();
		// Buttons and dialogs start at near-zero scale. The best-score bar is flattened only in
		// height, so it opens vertically.
		PlayButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
		MuteOnButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
		MuteOffButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
		LeaderboardButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
		RateMeButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
		RateMeDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
		QuitDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
	    BestScoreHolder.transform.localScale = new Vector2(1f, 0.0001f);
		// Only a volume of exactly 1 counts as unmuted. Exactly one of the two mute buttons is
		// active at a time.
		if (AudioListener.volume == 1f)
		{
			MuteOnButton.SetActive(true);
			MuteOffButton.SetActive(false);
		}
		else
		{
			MuteOnButton.SetActive(false);
			MuteOffButton.SetActive(true);
		}
		Invoke("ShowMainMenuAnimation", 1.25f);

	    // GetInt returns 0 when no score is stored, so the bar stays hidden until a positive score
	    // has been saved.
	    int bestScore = PlayerPrefs.GetInt("BestScore");
	    if (bestScore > 0)
	    {
	        BestScoreHolder.SetActive(true);
	        BestScoreLabel.GetComponent<tk2dTextMesh>().text = "BEST SCORE " + bestScore;
	    }
	    else
	    {
	        BestScoreHolder.SetActive(false);
	    }
	}

	private void ShowMainMenuAnimation()
	{
		Logo.GetComponent<LogoScript>().AnimateLogo();
		// Stopping first lets this run again after a dialog closes without clashing with hide
		// tweens that are still running.
		iTween.Stop(PlayButton);
		iTween.Stop(MuteOnButton);
		iTween.Stop(MuteOffButton);
		iTween.Stop(LeaderboardButton);
		iTween.Stop(RateMeButton);
		iTween.ScaleTo(PlayButton, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.25f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		if (AudioListener.volume == 1f)
		{
			// Only the active mute button is reset and popped in; the other keeps its scale until
			// a mute press sets it to 1.
			MuteOnButton.transform.localScale = new Vector2(0.001f, 0.001f);
			iTween.ScaleTo(MuteOnButton, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"delay",
				0.35f,
				"time",
				0.25f,
				"easetype",
				"easeOutBack"
			}));
		}
		else
		{
			MuteOffButton.transform.localScale = new Vector2(0.001f, 0.001f);
			iTween.ScaleTo(MuteOffButton, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"delay",
				0.35f,
				"time",
				0.25f,
				"easetype",
				"easeOutBack"
			}));
		}
		iTween.ScaleTo(RateMeButton, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.35f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		iTween.ScaleTo(LeaderboardButton, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.45f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
        // Timings are play at 0.25 s, mute and rate at 0.35 s, leaderboard and best score at 0.45
        // s.
        iTween.ScaleTo(BestScoreHolder, iTween.Hash(new object[]
		{
		    "x",
		    1f,
		    "y",
		    1f,
		    "delay",
            0.45f,
		    "time",
		    0.25f,
		    "easetype",
		    "easeOutBack"
		}));
	}

	/// <summary>
	/// All hide tweens end by 0.45 s (leaderboard 0.2 + 0.25), so the dialogs, shown with a 0.65 s
	/// delay, appear after the menu is gone.
	/// </summary>
	private void HideMainMenuAnimation()
	{
		Logo.GetComponent<LogoScript>().ReverseLogoAnimation();
		iTween.Stop(PlayButton);
		iTween.Stop(MuteOnButton);
		iTween.Stop(MuteOffButton);
		iTween.Stop(LeaderboardButton);
  	    iTween.Stop(RateMeButton);
		iTween.ScaleTo(PlayButton, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0.1f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
		if (AudioListener.volume == 1f)
		{
			iTween.ScaleTo(MuteOnButton, iTween.Hash(new object[]
			{
				"x",
				0.0001f,
				"y",
				0.0001f,
				"time",
				0.25f,
				"easetype",
				"easeInBack"
			}));
		}
		else
		{
			iTween.ScaleTo(MuteOffButton, iTween.Hash(new object[]
			{
				"x",
				0.0001f,
				"y",
				0.0001f,
				"time",
				0.25f,
				"easetype",
				"easeInBack"
			}));
		}
		iTween.ScaleTo(LeaderboardButton, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0.2f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
		iTween.ScaleTo(RateMeButton, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
        // The best-score bar only collapses in height, back to the flat state it had in Start.
        iTween.ScaleTo(BestScoreHolder, iTween.Hash(new object[]
		{
		    "x",
		    1f,
		    "y",
		    0.0001f,
		    "time",
		    0.25f,
		    "easetype",
		    "easeInBack"
		}));
	}

	private void Update()
	{
		// The activeSelf check keeps a second Escape from reopening the dialog while it shows.
		// HideQuitDialog clears it after a cancel.
		if (Input.GetKeyDown(KeyCode.Escape) && !QuitDialog.activeSelf)
		{
			ShowQuitMenu();
		}
	}


	private void PlayButtonPress()
	{
		// Stopping the source first cuts any sound on it so the start sound plays alone.
		gameObject.GetComponent<AudioSource>().Stop();
	    gameObject.GetComponent<AudioSource>().PlayOneShot(StartGameSFX);
		// Every button is disabled so that further taps are ignored while the transition to
		// GameScene runs.
		PlayButton.GetComponent<tk2dButton>().enabled = false;
		LeaderboardButton.GetComponent<tk2dButton>().enabled = false;
		MuteOnButton.GetComponent<tk2dButton>().enabled = false;
		MuteOffButton.GetComponent<tk2dButton>().enabled = false;
		RateMeButton.GetComponent<tk2dButton>().enabled = false;
        TranistionObject.GetComponent<TransitionScript>().InTransition("GameScene");
	}

	private void MuteButtonOnPress()
	{
		// The muted button is set to full scale here because it may still be at the near-zero
		// scale from Start. AudioListener.volume mutes all audio globally.
		MuteOffButton.transform.localScale = new Vector2(1f, 1f);
		MuteOnButton.SetActive(false);
		MuteOffButton.SetActive(true);
		AudioListener.volume = 0f;
	}

	private void MuteButtonOffPress()
	{
		MuteOnButton.transform.localScale = new Vector2(1f, 1f);
		MuteOnButton.SetActive(true);
		MuteOffButton.SetActive(false);
		AudioListener.volume = 1f;
	}

	private void LeaderboardButtonPress()
	{
	    // Opens the leaderboard of whichever social platform is active.
	    Social.ShowLeaderboardUI();
	}

	private void RateMeButtonPress()
	{
		// Buttons are disabled and the menu hides first. The rate dialog pops in at 0.65 s, after
		// the hide tweens finish.
		PlayButton.GetComponent<tk2dButton>().enabled = false;
		LeaderboardButton.GetComponent<tk2dButton>().enabled = false;
		MuteOnButton.GetComponent<tk2dButton>().enabled = false;
		MuteOffButton.GetComponent<tk2dButton>().enabled = false;
		RateMeButton.GetComponent<tk2dButton>().enabled = false;
		HideMainMenuAnimation();
		RateMeDialog.SetActive(true);
		RateMeDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
		iTween.ScaleTo(RateMeDialog, iTween.Hash(new object[]
		    {
			    "x",
			    1f,
			    "y",
			    1f,
			    "delay",
			    0.65f,
			    "time",
			    0.25f,
			    "easetype",
			    "easeOutBack"
			}));
	}

	private void OkRateMeButtonPress()
	{
		// Opens the app's store page through a market URL; the dialog stays open.
		Application.OpenURL("market://details?id=com.telnolor.lrsubmarine");
	}

	private void CancelRateMeButtonPress()
	{
		PlayButton.GetComponent<tk2dButton>().enabled = true;
		LeaderboardButton.GetComponent<tk2dButton>().enabled = true;
		MuteOnButton.GetComponent<tk2dButton>().enabled = true;
		MuteOffButton.GetComponent<tk2dButton>().enabled = true;
		RateMeButton.GetComponent<tk2dButton>().enabled = true;
		// The rate dialog only shrinks and stays active at near-zero scale, unlike the quit
		// dialog.
		iTween.ScaleTo(RateMeDialog, iTween.Hash(new object[]
		    {
			    "x",
			    0.0001f,
			    "y",
			    0.0001f,
			    "time",
			    0.25f,
			    "easetype",
			    "easeInBack"
			}));
		// The menu returns after 0.35 s, once the 0.25 s dialog shrink is done.
		Invoke("ShowMainMenuAnimation", 0.35f);
	}

	private void ShowQuitMenu()
	{
		PlayButton.GetComponent<tk2dButton>().enabled = false;
		LeaderboardButton.GetComponent<tk2dButton>().enabled = false;
		MuteOnButton.GetComponent<tk2dButton>().enabled = false;
		MuteOffButton.GetComponent<tk2dButton>().enabled = false;
		RateMeButton.GetComponent<tk2dButton>().enabled = false;
		HideMainMenuAnimation();
		QuitDialog.SetActive(true);
		// Escape can arrive while the rate dialog is open, so it is deactivated and only the quit
		// dialog shows.
		RateMeDialog.SetActive(false);
		QuitDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
		iTween.ScaleTo(QuitDialog, iTween.Hash(new object[]
	    {
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.65f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
	}

	private void OkQuitButtonPress()
	{
		Application.Quit();
	}

	private void CancelQuitButtonPress()
	{
		PlayButton.GetComponent<tk2dButton>().enabled = true;
		LeaderboardButton.GetComponent<tk2dButton>().enabled = true;
		MuteOnButton.GetComponent<tk2dButton>().enabled = true;
		MuteOffButton.GetComponent<tk2dButton>().enabled = true;
		RateMeButton.GetComponent<tk2dButton>().enabled = true;
		iTween.ScaleTo(QuitDialog, iTween.Hash(new object[]
	    {
			"x",
			0.0001f,
			"y",
			0.0001f,
			"time",
			0.25f,
			"easetype",
			"easeInBack",
			// Hidden once shrunk, so that Escape can open it again.
			"oncomplete",
			"HideQuitDialog",
			"oncompletetarget",
			gameObject
		}));
		Invoke("ShowMainMenuAnimation", 0.35f);
	}

	private void HideQuitDialog()
	{
		QuitDialog.SetActive(false);
	}
}
