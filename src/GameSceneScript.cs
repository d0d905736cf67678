using UnityEngine;

/// <summary>
/// Drives one run: spawning by timer, four-lane touch control, the boss fight, explosions, pause,
/// mute, game over and paid continues. It expects scene objects named "AudioPlayer" and "Submarine"
/// to exist when Start runs.
/// </summary>
public class GameSceneScript : MonoBehaviour 
{
	//Transition object
	[SerializeField] GameObject TranistionObject;

	//GoldenCoinIcon
	[SerializeField] GameObject GoldenCoinIcon;
	[SerializeField] GameObject GoldCounterLabel;

	//Submarine
	GameObject Submarine;

	//Main Camera
	[SerializeField] Camera MainCamera;

	//CoverSprite. Needed to set the color of the scene to darker
	//when Pause Panel, Game Over Panel are on the sreen
	[SerializeField] GameObject CoverSprite;

	//PausePanel object. The Panel shows when user pressed the
	//pause button.
	[SerializeField] GameObject PausePanel;

	//Game Over Panel
	[SerializeField] GameObject GameOverPanel;
	[SerializeField] GameObject CoinsGOLabel;
	[SerializeField] GameObject DistanceGOLabel;
	[SerializeField] GameObject TotalGOLabel;
	[SerializeField] GameObject BestScoreBadgeGO;

	//UI buttons on the In-Game UI
	[SerializeField] GameObject PauseButton;
	[SerializeField] GameObject MuteOnButton;
	[SerializeField] GameObject MuteOffButton;

	//Properties
	bool isGamePaused = false;
	/// <summary>
	/// Set by either way of dying and by going to the menu; the spawners, Update and the boss
	/// handlers all return early while it is true. Only a paid continue clears it.
	/// </summary>
	bool isGameOver = false;

	//Prefab for the coin
	public GameObject CoinPrefab;

	//Prefab for mines
	public GameObject MinePrefab;

	//Prefab for the powerups
	public GameObject PowerUpPrefab;

	//Prefab for Torpedos
	public GameObject TorpedoPrefab;
	public GameObject WarningSignPrefab;

	//Prefab for the explosion particle
	public GameObject ExplosionParticlePrefab;

	//Arcade Labels
	[SerializeField] GameObject DangerArcadeLabel;
	[SerializeField] GameObject LevelUpArcadeLabel;
	[SerializeField] GameObject GoodLuckArcadeLabel;

	//PickUp Coin SFX
	[SerializeField] AudioClip PickUpCoinSFX;
	/// <summary>
	/// Coins collected in this run only. The game over screen counts each coin as 100 points.
	/// </summary>
	int PlayerCoins = 0;

	//Canal on the right. Canals for the boss fight at the end of the each segment.
	[SerializeField] GameObject Canal_1;
	[SerializeField] GameObject Canal_2;
	[SerializeField] GameObject Canal_3;
	[SerializeField] GameObject Canal_4;
	[SerializeField] GameObject LazerGun_1;
	[SerializeField] GameObject LazerGun_2;
	[SerializeField] GameObject LazerGun_3;
	[SerializeField] GameObject LazerGun_4;
	/// <summary>
	/// Lane the submarine is in or moving to: 1 is the top lane (y = 3) and 4 is the bottom lane (y
	/// = -3). It starts at 1, so the submarine must start in the top lane.
	/// </summary>
	int currentPosition = 1;
	/// <summary>
	/// Lazer guns still alive. Set to 4 when they appear; the boss fight ends when it reaches 0.
	/// </summary>
	int visibleLazerGuns = 0;

	//Explosion cover sprite. White sprite that covers whole screen. 
	[SerializeField] GameObject ExplosionCoverSprite;
	
	//Parameters for the 'Save Me!' function
	int needGoldToSaveGame = 5;
	/// <summary>
	/// Each continue multiplies the price: 5, then 10, then 20 coins.
	/// </summary>
	int saveMeMultiplier = 2;

	//FOR MOBILE TOUCH
	bool canITouchIt = true;

	//Audio Player
	AudioPlayerScript AudioPlayer;

	void Start () 
	{
		//AudioPlayer
		AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();

		//Scene Start Transition
		TranistionObject.GetComponent<TransitionScript>().OutTransition();

		//Get a Submarine object
		Submarine = GameObject.Find("Submarine");

		//Hide pause and game over dialogs
		PausePanel.SetActive(false);
		GameOverPanel.SetActive(false);

		//Hide unmute or mute button depents on audiolistener volume.
		if (AudioListener.volume == 1)
		{
			MuteOnButton.SetActive(true);
			MuteOffButton.SetActive(false);
		}
		else
		{
			MuteOnButton.SetActive(false);
			MuteOffButton.SetActive(true);
		}
	}

	public void StartGame()
	{
		//Start spawning coins
		InvokeRepeating("SpawnCoins", 0, 1);
		InvokeRepeating("SpawnPowerUp", 0, 2);
		InvokeRepeating("SpawnMines", 0, 2.5f);
	}

	//Timer for spawning underwater objects
	//Becomes smaller each level.
	void StartSpawn()
	{
		// A higher speed gives a shorter repeat interval. For example, at speed 2 coins come every
		// 1 second, power-ups every 1.5 and mines every 2. A speed of 0 would make the interval
		// infinite.
		InvokeRepeating("SpawnCoins", 0, 2 / Submarine.GetComponent<SubmarineScript>().CurrentSpeed);
		InvokeRepeating("SpawnPowerUp", 0, 3 / Submarine.GetComponent<SubmarineScript>().CurrentSpeed);
		InvokeRepeating("SpawnMines", 0, 4 / Submarine.GetComponent<SubmarineScript>().CurrentSpeed);
		// The torpedo interval shrinks by 0.15 seconds per level: at level 5 it is 4.5 - 0.75 =
		// 3.75 seconds. From level 29 on it stays at 0.15 seconds.
		InvokeRepeating("SpawnTorpedos", 0, Mathf.Max(0.15f, 4.5f - Submarine.GetComponent<SubmarineScript>().CurrentLevel * 0.15f));
	}
	
	/// <summary>
	/// Cancels every spawner by name, both the ones from StartGame and the ones from StartSpawn, a
	/// StartSpawn still to come after a save, and the boss torpedoes, which BossFightEnd skips once
	/// the game is over.
	/// Calling StartSpawn again without this first would add a second timer for each one.
	/// </summary>
	void StopSpawn()
	{
		CancelInvoke("StartSpawn");
		CancelInvoke("SpawnBossTorpedos");
		CancelInvoke("SpawnCoins");
		CancelInvoke("SpawnMines");
		CancelInvoke("SpawnPowerUp");
		CancelInvoke("SpawnTorpedos");
	}

	//Spawn a single torpedo in a random canal described at the 'Canals' area
	void SpawnTorpedos()
	{
		if (Submarine.GetComponent<SubmarineScript>().CanISpawn == false)
		{
			return;
		}

		// Level 1 never gets torpedoes.
		if (Submarine.GetComponent<SubmarineScript>().CurrentLevel == 1)
		{
			return;
		}

		if (isGameOver == true)
		{
			return;
		}

		float spawnYPos = 3;

		// Random.Range with int arguments leaves out the upper bound, so this picks 1 to 4, one
		// for each lane.
		int randomNum = Random.Range(1, 5);

		switch (randomNum)
		{
		case 1:
			spawnYPos = 3;
			break;
			
		case 2:
			spawnYPos = 1;
			break;
			
		case 3:
			spawnYPos = -1;
			break;
			
		case 4:
			spawnYPos = -3;
			break;
			
		default:
			break;
		}
		
		GameObject instTorpedo = GameObject.Instantiate(TorpedoPrefab);
		// The torpedo appears 12 units ahead of the submarine, and its warning sign appears
		// halfway, 6 units ahead, in the same lane.
		instTorpedo.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);

		GameObject instWarningSign = GameObject.Instantiate(WarningSignPrefab);
		instWarningSign.transform.position = new Vector2(Submarine.transform.position.x + 6f, spawnYPos);

		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Warning);
	}

	//Spawn coins in a random canal described at the 'Canals' area
	void SpawnCoins() 
	{
		if (Submarine.GetComponent<SubmarineScript>().CanISpawn == false)
		{
			return;
		}

		float spawnYPos = 3;
		
		int randomNum = Random.Range(1, 5);
		
		switch (randomNum)
		{
		case 1:
			spawnYPos = 3;
			break;
			
		case 2:
			spawnYPos = 1;
			break;
			
		case 3:
			spawnYPos = -1;
			break;
			
		case 4:
			spawnYPos = -3;
			break;
			
		default:
			break;
		}

		GameObject instCoin = GameObject.Instantiate(CoinPrefab);
		instCoin.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);
	}

	//Spawn mines in a random canal described at the 'Canals' area
	void SpawnMines() 
	{
		if (Submarine.GetComponent<SubmarineScript>().CanISpawn == false)
		{
			return;
		}

		float spawnYPos = 3;
		
		int randomNum = Random.Range(1, 5);
		
		switch (randomNum)
		{
		case 1:
			spawnYPos = 3;
			break;
			
		case 2:
			spawnYPos = 1;
			break;
			
		case 3:
			spawnYPos = -1;
			break;
			
		case 4:
			spawnYPos = -3;
			break;
			
		default:
			break;
		}
		
		GameObject instFirstMine = GameObject.Instantiate(MinePrefab);
		instFirstMine.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);

		//Sometimes spawn a second mine
		int randomChance = Random.Range(0, 4);
		if (randomChance == 0)
		{
			randomNum = Random.Range(1, 5);
			
			switch (randomNum)
			{
			case 1:
				spawnYPos = 3;
				break;
				
			case 2:
				spawnYPos = 1;
				break;
				
			case 3:
				spawnYPos = -1;
				break;
				
			case 4:
				spawnYPos = -3;
				break;
				
			default:
				break;
			}
			
			GameObject instMine = GameObject.Instantiate(MinePrefab);
			instMine.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);
		}
	}

	//Spawn powerup in a random canal described at the 'Canals' area
	void SpawnPowerUp() 
	{
		if (Submarine.GetComponent<SubmarineScript>().CanISpawn == false)
		{
			return;
		}

		float spawnYPos = 3;
		
		int randomNum = Random.Range(1, 5);
		
		switch (randomNum)
		{
		case 1:
			spawnYPos = 3;
			break;
			
		case 2:
			spawnYPos = 1;
			break;
			
		case 3:
			spawnYPos = -1;
			break;
			
		case 4:
			spawnYPos = -3;
			break;
			
		default:
			break;
		}
		
		GameObject instPowerUp = GameObject.Instantiate(PowerUpPrefab);
		instPowerUp.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);
	}
	
	void Update () 
	{
		//check if submarine not in dead mode
		if (Submarine.GetComponent<SubmarineScript>().CanIMove == false)
		{
			return;
		}

		//Check if the game is paused, if yes, 'ignore' updates
		if (isGamePaused == true)
		{
			return;
		}

		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		//If a player pressed 'Esc' then the game is paused. Works only for some browser, not for WebPlayer/Mobiles.
		if (Input.GetKeyDown(KeyCode.Escape) && (PausePanel.activeSelf == false))
		{
			PauseButtonPress();
		}

		//For mobile devices. if 'canITOuchIt' is !TRUE, then main device touch
		//loop will do nothing. it helps to prevent glitches
		if (canITouchIt == false)
		{
			return;
		}

		//Main device touch loop
		if (Input.touchCount > 0)
		{
			// Only the first touch is read. Each of the four blocks below checks one quarter of
			// the screen height. Touch y grows upward, so the bottom quarter selects lane 4 and
			// the top quarter selects lane 1.
			if (Input.GetTouch(0).phase == TouchPhase.Began || 
			    Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// A touch at exactly y = 0 fits none of the quarters and is ignored.
				if (Input.touches[0].position.y > 0)
				{
					if (Input.touches[0].position.y <= Screen.height / 4)
					{
						// A touch within 70 pixels of the top-left corner is left alone so it does
						// not move the submarine. This can only be met in the top quarter.
						if (Input.touches[0].position.y > Screen.height - 70)
						{
							if (Input.touches[0].position.x < 70)
							{
								return;
							}
						}
						if (currentPosition == 4)
						{
							return;
						}

						// At most one block can act in a frame, because canITouchIt goes false
						// straight away and later blocks cover other heights.
						MoveSubmarineToPos(4);
						currentPosition = 4;
						canITouchIt = false;
					}
				}
			}
		}

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began || 
			    Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if (Input.touches[0].position.y > Screen.height / 4)
				{
					if (Input.touches[0].position.y <= Screen.height * 2 / 4)
					{
						if (Input.touches[0].position.y > Screen.height - 70)
						{
							if (Input.touches[0].position.x < 70)
							{
								return;
							}
						}
						if (currentPosition == 3)
						{
							return;
						}
						
						MoveSubmarineToPos(3);
						currentPosition = 3;
						canITouchIt = false;
					}
				}
			}
		}

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began || 
			    Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if (Input.touches[0].position.y > Screen.height * 2 / 4)
				{
					if (Input.touches[0].position.y <= Screen.height * 3 / 4)
					{
						if (Input.touches[0].position.y > Screen.height - 70)
						{
							if (Input.touches[0].position.x < 70)
							{
								return;
							}
						}
						if (currentPosition == 2)
						{
							return;
						}
						
						MoveSubmarineToPos(2);
						currentPosition = 2;
						canITouchIt = false;
					}
				}
			}
		}

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began || 
			    Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if (Input.touches[0].position.y > Screen.height * 3 / 4)
				{
					if (Input.touches[0].position.y <= Screen.height * 4 / 4)
					{
						if (Input.touches[0].position.y > Screen.height - 70)
						{
							if (Input.touches[0].position.x < 70)
							{
								return;
							}
						}
						if (currentPosition == 1)
						{
							return;
						}
						
						MoveSubmarineToPos(1);
						currentPosition = 1;
						canITouchIt = false;
					}
				}
			}
		}
	}

	//Move the submarine to pos
	void MoveSubmarineToPos(int position)
	{
		float NeededYPos = 3;

		switch (position)
		{
		case 1:
			NeededYPos = 3;
			break;
		case 2:
			NeededYPos = 1;
			break;
		case 3:
			NeededYPos = -1;
			break;
		case 4:
			NeededYPos = -3;
			break;
		default:
			break;
		}
		
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Lazer_02);
		// This must run before currentPosition is updated, because the time depends on the
		// distance: moving from lane 1 to lane 4 takes 0.2 × 3 = 0.6 seconds. EnableTouchAgain
		// runs on this object when the tween finishes. Keeping the current x moves the submarine
		// only up or down.
		iTween.MoveTo(Submarine, iTween.Hash("x", Submarine.transform.position.x, "y", NeededYPos, "time", 0.2f * Mathf.Abs(position - currentPosition), 
		                                     "easetype", iTween.EaseType.easeOutBack, "oncomplete", "EnableTouchAgain",
		                                     "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Sent by iTween by name when a lane move finishes.
	/// </summary>
	void EnableTouchAgain()
	{
		canITouchIt = true;
	}

	//Calls when submarine exlede
	public void ExplodeSubmarine()
	{
		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		//If submarine using shield, destroy the shield.
		if (Submarine.GetComponent<SubmarineScript>().IHaveShield == true)
		{
			Submarine.GetComponent<SubmarineScript>().RemoveShield();
			return;
		}

		//If submarine using invisibility, ignore any explosions.
		if (Submarine.GetComponent<SubmarineScript>().IsInvis == true)
		{
			return;
		}

		//stop all the spawns
		StopSpawn();

		//adds explosion particles on the submarine
		for (int i = 0; i < 30; i++)
		{
			// 30 bursts, 25 ms apart, spread over about 0.75 seconds.
			Invoke("AddSingleExplosionParticle", i * 0.025f);
		}

		//blink sprite
		iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "from", new Color(1, 1, 1, 0.85f), "to", new Color(1, 1, 1, 0), 
		                                      "onupdate", "BlinkExplosionCoverSprite", "onupdatetarget", gameObject));
		isGameOver = true;

		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.ExplosionSFX);

		//remove pause button
		iTween.ScaleTo(PauseButton, iTween.Hash("x", 0.0001f, "y", 0.0001f, "time", 0.25f, "easetype", "easeInBack"));

		//Play 'Dead mode' for submarine
		//Partical system and animation
		Submarine.GetComponent<SubmarineScript>().SwitchToDeadMode();

		//Show game over dialog
		Invoke("ShowGameOverDialog", 1.5f);
	}

	//Blink the explosion sprite
	void BlinkExplosionCoverSprite(Color c)
	{
		ExplosionCoverSprite.GetComponent<tk2dBaseSprite>().color = c;
	}

	//Adds explosion particle
	void AddSingleExplosionParticle()
	{
		float pSize = 1;

		GameObject instParticle = GameObject.Instantiate(ExplosionParticlePrefab);
		instParticle.transform.position = new Vector2(Submarine.transform.position.x + Random.Range(-1.5f, 1.5f), 
		                                              Submarine.transform.position.y + Random.Range(-1.5f, 1.5f));
		instParticle.transform.localScale = new Vector2(0f, 0f);

		// The closer a particle is to the submarine horizontally, the warmer, more opaque and
		// larger it is: under 0.25 gives full size, under 0.85 gives 0.75, and beyond that 0.5.
		if (Mathf.Abs(instParticle.transform.position.x - Submarine.transform.position.x) < 0.25f)
		{
			instParticle.GetComponent<tk2dBaseSprite>().color = new Color(1, 0.9f, 0.7f, 0.85f);
			pSize = 1;
		}
		else if (Mathf.Abs(instParticle.transform.position.x - Submarine.transform.position.x) < 0.85f)
		{
			instParticle.GetComponent<tk2dBaseSprite>().color = new Color(1, 1, 0.9f, 0.65f);
			pSize = 0.75f;
		}
		else
		{
			instParticle.GetComponent<tk2dBaseSprite>().color = new Color(1, 1, 1, 0.45f);
			pSize = 0.5f;
		}

		// Turns the particle to face the submarine.
		instParticle.transform.rotation = Quaternion.LookRotation(Vector3.forward, Submarine.transform.position - instParticle.transform.position);

		// A negative target scale flips the sprite on both axes as it grows from 0.
		iTween.ScaleTo(instParticle, iTween.Hash("x", -pSize, "y", -pSize, "time", Random.Range(0.1f, 0.25f), 
		                                          "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Failing the canal choice ends the run without StopSpawn or dead mode. The speed drops to 0
	/// instead, which also stops the islands from scrolling.
	/// </summary>
	public void EnterInWrongCanal()
	{
		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		GetComponent<AudioSource>().volume = 0;
		PauseButton.transform.localScale = new Vector2(0f, 0f);

		isGameOver = true;

		//set speed = 0
		Submarine.GetComponent<SubmarineScript>().CurrentSpeed = 0f;
		
		//adds explosion particles on the submarine
		for (int i = 0; i < 30; i++)
		{
			Invoke("AddSingleExplosionParticle", i * 0.025f);
		}
		
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.ExplosionSFX);

		//Show game over dialog
		Invoke("ShowGameOverDialog", 1.5f);
	}

	//Shows a game over dialog
	void ShowGameOverDialog()
	{
		GetComponent<AudioSource>().volume = 0;
		
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.GameOver);

		CoverSprite.SetActive(true);
		GameOverPanel.SetActive(true);
		GameOverPanel.transform.localScale = new Vector2(0.0001f, 0.0001f);

		CoinsGOLabel.GetComponent<tk2dTextMesh>().text = "Gold - " + PlayerCoins.ToString() + "x100";
		DistanceGOLabel.GetComponent<tk2dTextMesh>().text = "Distance - " + ((int) Submarine.GetComponent<SubmarineScript>().CurrentDistance).ToString();

		// Total = coins × 100 + whole distance. For example, 12 coins and 345.7 distance give
		// 1545.
		int totalPoints = (int)(PlayerCoins * 100 + Submarine.GetComponent<SubmarineScript>().CurrentDistance);
		TotalGOLabel.GetComponent<tk2dTextMesh>().text = "Total - " + totalPoints.ToString();

		//Save the best score if needed
		int bestScore = PlayerPrefs.GetInt("BestScore");
		BestScoreBadgeGO.SetActive(false);
		if (bestScore < totalPoints)
		{
			bestScore = totalPoints;
			PlayerPrefs.SetInt("BestScore", bestScore);
			BestScoreBadgeGO.SetActive(true);

			//Post score to network
			Social.ReportScore(bestScore, "ls_main_leaderboard", SuccessCheck);
		}

		iTween.ScaleTo(GameOverPanel, iTween.Hash("x", 1f, "y", 1.0, "time", 0.25f, "easetype", "easeOutBack"));
	}

	//Debug method for the post score
	static void SuccessCheck( bool result ) 
	{
		if (result)
		{
			Debug.Log("score submission successful");
		}
		else
		{
			Debug.Log("score submission failed");
		}		
	}
	
	//Called when submarine collected a coin
	public void GetCoin()
	{
		PlayerCoins = PlayerCoins + 1;
		iTween.PunchScale(GoldenCoinIcon, iTween.Hash("x", 0.55f, "y", 0.55f, "time", 0.25f));
		GoldCounterLabel.GetComponent<tk2dTextMesh>().text = PlayerCoins.ToString();
	}

	//Called after submarine collected coin
	public void MagnitezeCoin()
	{
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Lazer_03);
	}

	//Called when submarine collected powerup
	public void GetPowerUp(string powerUpType)
	{
		Submarine.GetComponent<SubmarineScript>().GetPowerUp(powerUpType);
	}

	//Called after submarine changed diretion
	public void GetInCanal(bool isFirstCanal)
	{
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.EnterTube);
		
		if (isFirstCanal == true)
		{
			GoodLuckArcadeLabel.GetComponent<ArcadeLabelScript>().Animate();
		}
		else
		{
			LevelUpArcadeLabel.GetComponent<ArcadeLabelScript>().Animate();
		}
	}

	//Called when submarine enter the right canal to continue.
	public void SetupCanals()
	{
		Canal_1.GetComponent<CanalScript>().ResetCanal();
		Canal_2.GetComponent<CanalScript>().ResetCanal();
		Canal_3.GetComponent<CanalScript>().ResetCanal();
		Canal_4.GetComponent<CanalScript>().ResetCanal();

		// Spawning stops while the canals come up. This method does not set it back.
		Submarine.GetComponent<SubmarineScript>().CanISpawn = false;
		
		int randomNum = Random.Range(1, 5);
		
		switch (randomNum)
		{
		case 1:
			// Exactly one of these four layouts is picked. Each places every canal in its own
			// lane, 19 units ahead of the submarine.
			Canal_1.transform.position = new Vector2(Submarine.transform.position.x + 19, -3);
			Canal_2.transform.position = new Vector2(Submarine.transform.position.x + 19, -1);
			Canal_3.transform.position = new Vector2(Submarine.transform.position.x + 19, 1);
			Canal_4.transform.position = new Vector2(Submarine.transform.position.x + 19, 3);
			break;
			
		case 2:
			Canal_1.transform.position = new Vector2(Submarine.transform.position.x + 19, -1);
			Canal_2.transform.position = new Vector2(Submarine.transform.position.x + 19, 1);
			Canal_3.transform.position = new Vector2(Submarine.transform.position.x + 19, 3);
			Canal_4.transform.position = new Vector2(Submarine.transform.position.x + 19, -3);
			break;
			
		case 3:
			Canal_1.transform.position = new Vector2(Submarine.transform.position.x + 19, 1);
			Canal_2.transform.position = new Vector2(Submarine.transform.position.x + 19, -3);
			Canal_3.transform.position = new Vector2(Submarine.transform.position.x + 19, 3);
			Canal_4.transform.position = new Vector2(Submarine.transform.position.x + 19, -1);
			break;
			
		case 4:
			Canal_1.transform.position = new Vector2(Submarine.transform.position.x + 19, 3);
			Canal_2.transform.position = new Vector2(Submarine.transform.position.x + 19, 1);
			Canal_3.transform.position = new Vector2(Submarine.transform.position.x + 19, -1);
			Canal_4.transform.position = new Vector2(Submarine.transform.position.x + 19, -3);
			break;
			
		default:
			break;
		}

		StopSpawn();
		// Restarting the timers uses the current speed and level for the new intervals.
		StartSpawn();
	}

	//Big fight begans!
	public void BossFightBegan()
	{
		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Danger);

		DangerArcadeLabel.GetComponent<ArcadeLabelScript>().Animate();
		//submarine will slow down in a script at the Submarine object. 
		//After then it show the lazer guns
		Invoke("ShowUpLazerGuns", 3f);
	}

	//show the lazer guns in the boss fight
	void ShowUpLazerGuns()
	{
		LazerGun_1.SetActive(true);
		LazerGun_2.SetActive(true);
		LazerGun_3.SetActive(true);
		LazerGun_4.SetActive(true);

		//RANDOMIZE!
		int randomShowUp = Random.Range(1, 6);

		int shootCount = Submarine.GetComponent<SubmarineScript>().CurrentLevel;

		visibleLazerGuns = 4;

		switch (randomShowUp)
		{
		case 1:
			LazerGun_1.GetComponent<LazerGunScript>().ShowUp(1, shootCount);
			LazerGun_2.GetComponent<LazerGunScript>().ShowUp(2, shootCount);
			LazerGun_3.GetComponent<LazerGunScript>().ShowUp(3, shootCount);
			LazerGun_4.GetComponent<LazerGunScript>().ShowUp(4, shootCount);
			break;
			
		case 2:
			LazerGun_1.GetComponent<LazerGunScript>().ShowUp(2, shootCount);
			LazerGun_2.GetComponent<LazerGunScript>().ShowUp(1, shootCount);
			LazerGun_3.GetComponent<LazerGunScript>().ShowUp(4, shootCount);
			LazerGun_4.GetComponent<LazerGunScript>().ShowUp(3, shootCount);
			break;
			
		case 3:
			LazerGun_1.GetComponent<LazerGunScript>().ShowUp(4, shootCount);
			LazerGun_2.GetComponent<LazerGunScript>().ShowUp(3, shootCount);
			LazerGun_3.GetComponent<LazerGunScript>().ShowUp(1, shootCount);
			LazerGun_4.GetComponent<LazerGunScript>().ShowUp(2, shootCount);
			break;
			
		case 4:
			LazerGun_1.GetComponent<LazerGunScript>().ShowUp(2, shootCount);
			LazerGun_2.GetComponent<LazerGunScript>().ShowUp(4, shootCount);
			LazerGun_3.GetComponent<LazerGunScript>().ShowUp(3, shootCount);
			LazerGun_4.GetComponent<LazerGunScript>().ShowUp(1, shootCount);
			break;
			
		case 5:
			LazerGun_1.GetComponent<LazerGunScript>().ShowUp(3, shootCount);
			LazerGun_2.GetComponent<LazerGunScript>().ShowUp(1, shootCount);
			LazerGun_3.GetComponent<LazerGunScript>().ShowUp(2, shootCount);
			LazerGun_4.GetComponent<LazerGunScript>().ShowUp(4, shootCount);
			break;
			
		default:
			break;
		}

		if (Submarine.GetComponent<SubmarineScript>().CurrentLevel > 3)
		{
			// Boss torpedoes start only above level 3. At level 4 the interval is 6 - 0.6 = 5.4
			// seconds; from level 39 on it stays at 0.15 seconds.
			InvokeRepeating("SpawnBossTorpedos", 0, Mathf.Max(0.15f, 6 - Submarine.GetComponent<SubmarineScript>().CurrentLevel * 0.15f));
		}

		//submarine control goes to lazer gun script
	}

	//called by the hide after a laze gun destroyed.
	public void HideALazerGun()
	{
		// Extra calls after it reaches 0 push the count below 0, and BossFightEnd is not called
		// again.
		visibleLazerGuns = visibleLazerGuns - 1;

		if (visibleLazerGuns == 0)
		{
			BossFightEnd();
		}
	}

	//called when lazer guns gone.
	void BossFightEnd()
	{
		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		LazerGun_1.SetActive(false);
		LazerGun_2.SetActive(false);
		LazerGun_3.SetActive(false);
		LazerGun_4.SetActive(false);

		CancelInvoke("SpawnBossTorpedos");

		Submarine.GetComponent<SubmarineScript>().SwitchToNormalMode();
	}
	
	void SpawnBossTorpedos()
	{
		// Boss torpedoes are fired only while the submarine has stopped for the boss fight.
		if (Submarine.GetComponent<SubmarineScript>().CurrentSpeed > 0)
		{
			return;
		}

		//Check if the game is over, if yes, 'ignore' updates
		if (isGameOver == true)
		{
			return;
		}

		float spawnYPos = 3;
		
		int randomNum = Random.Range(1, 5);
		
		switch (randomNum)
		{
		case 1:
			spawnYPos = 3;
			break;
			
		case 2:
			spawnYPos = 1;
			break;
			
		case 3:
			spawnYPos = -1;
			break;
			
		case 4:
			spawnYPos = -3;
			break;
			
		default:
			break;
		}
		
		GameObject instTorpedo = GameObject.Instantiate(TorpedoPrefab);
		instTorpedo.transform.position = new Vector2(Submarine.transform.position.x + 12f, spawnYPos);
		
		GameObject instWarningSign = GameObject.Instantiate(WarningSignPrefab);
		// During the boss fight the warning sign appears closer, 4.5 units ahead instead of 6.
		instWarningSign.transform.position = new Vector2(Submarine.transform.position.x + 4.5f, spawnYPos);
		
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Warning);
	}

	//Show Pause Panel dialog
	void PauseButtonPress()
	{
		AudioPlayer.PauseAudioPlayer();
		GetComponent<AudioSource>().volume = 0;

		// A timeScale of 0 stops Invoke timers and scaled Update movement until the game is
		// resumed.
		Time.timeScale = 0;
		isGamePaused = true;
		CoverSprite.SetActive(true);
		PausePanel.SetActive(true);
		PauseButton.SetActive(false);
	}

	//hide Pause Panel dialog 
	void ResumeButtonPress()
	{
		AudioPlayer.ResumeAudioPlayer();
		GetComponent<AudioSource>().volume = 1;

		Time.timeScale = 1;
		isGamePaused = false;
		CoverSprite.SetActive(false);
		PausePanel.SetActive(false);
		PauseButton.SetActive(true);
	}

	//transition after pressing Reset Button at the Game Over dialog
	void ResetButtonPress()
	{
		Time.timeScale = 1;
		TranistionObject.GetComponent<TransitionScript>().InTransition("MainScene");
		GameOverPanel.SetActive(false);
	}

	//Save score and continue for x2 price
	void SaveButtonPress()
	{
		GetComponent<AudioSource>().volume = 1;

		// No coin check is done here. The balance drops by the current price and the next continue
		// costs twice as much.
		PlayerCoins = PlayerCoins - needGoldToSaveGame;
		GoldCounterLabel.GetComponent<tk2dTextMesh>().text = PlayerCoins.ToString();
		needGoldToSaveGame = needGoldToSaveGame * saveMeMultiplier;
		Submarine.GetComponent<SubmarineScript>().SwitchToAfterSaveMode();
		GameOverPanel.SetActive(false);
		CoverSprite.SetActive(false);
		isGameOver = false;
		iTween.ScaleTo(PauseButton, iTween.Hash("x", 1f, "y", 1f, "delay", 0.25f, "time", 0.25f, "easetype", "easeOutBack"));

		// A wrong canal leaves the spawners running. The new ones start once the speed is back,
		// after 1.5 s, since their intervals come from it.
		StopSpawn();
		Invoke("StartSpawn", 1.5f);
	}

	//go to menu button, pressed at the Pause Panel
	void MenuButtonPress()
	{
		Time.timeScale = 1;
		// Marks the run as over so the spawners and Update stay quiet during the scene change.
		isGameOver = true;
		Submarine.GetComponent<SubmarineScript>().CurrentSpeed = 0f;
		PausePanel.SetActive(false);
		TranistionObject.GetComponent<TransitionScript>().InTransition("MainScene");
	}

	//switch to the mute button when pressed this button
	void MuteButtonOnPress()
	{
		// Resets the scale before showing the button.
		MuteOffButton.transform.localScale = new Vector2(1, 1);
		MuteOnButton.SetActive(false);
		MuteOffButton.SetActive(true);
		AudioListener.volume = 0f;
	}

	//return to unmute button from mute state
	void MuteButtonOffPress()
	{
		MuteOnButton.transform.localScale = new Vector2(1, 1);
		MuteOnButton.SetActive(true);
		MuteOffButton.SetActive(false);
		AudioListener.volume = 1;
	}
}
