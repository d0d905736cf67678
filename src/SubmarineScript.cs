/*
 * Drives the player's submarine. It holds the speed that the scrolling objects read, counts
 * distance on a repeating 0.1 s timer, and uses the same ticks to start boss fights and new canals
 * through the scene script. Every speed change runs through an iTween value tween that reports
 * into changeSpeed. SpeedBefore remembers the speed to return to after a canal, a boss fight or a
 * save. Pickups switch colour, raise a shield or start a ten-second magnet countdown, and losing
 * the shield gives two seconds of invisibility. Invoke and iTween reach their callbacks by string
 * name, so those methods must keep their names.
 */
using UnityEngine;

public class SubmarineScript : MonoBehaviour {

	private GameObject TheGame;

	private const float STEP_SPEED = 0.35f;
	private const float TUBE_SPEED = 3f;
	private const float MAX_SPEED = 3.75f;
	public float CurrentSpeed = 0; //[0-4]
	/// <summary>
	/// Speed to restore later. EnterInCanal and SlowDownAndBossFightBegan write it, and so does
	/// ExitFromCanal on level 0. SwitchToNormalMode, SwitchToAfterSaveMode and ExitFromCanal tween
	/// back to it.
	/// </summary>
	private float SpeedBefore;
	public const float START_SPEED = 1.8f;

	public int CurrentLevel = 0; 
	
	[SerializeField] private GameObject shineSprite;
	[SerializeField] private GameObject magniteCollider;
	[SerializeField] private GameObject bubbleShield;

	public bool CanISpawn = false;
	public bool CanIMove = true;
	public bool IHaveShield = false;
	public bool IsInvis = false;
	public GameObject BubblePrefab; 
	
	[SerializeField] private GameObject MagniteIcon;
	[SerializeField] private GameObject MagniteLabel;
	private int currentMagniteSeconds = 0;

	[SerializeField] private GameObject DistanceLabel;
	[SerializeField] private GameObject LevelLabel;
	
	public float CurrentDistance = 0;
	
	/// <summary>
	/// Ticks in each stretch. Every distance tick with non-zero speed counts PatternNumber down.
	/// The boss fight starts at half (300 to 150), and new canals are set up at 0.
	/// </summary>
	private const int PATTERN_CONST = 300;
	private const int PATTERN_STEP = 40;
	private int PatternNumber = PATTERN_CONST;
	private int BossNumber;

	public string CurrentColor = "yellow";

	private AudioPlayerScript AudioPlayer;

	void Start () {
		// Both collaborators are found by object name, so objects called "AudioPlayer" and
		// "ScriptObject" must exist when Start runs.
		AudioPlayer = GameObject.Find ("AudioPlayer").GetComponent<AudioPlayerScript>();
		TheGame = GameObject.Find ("ScriptObject");
		magniteCollider.SetActive (false);
		// The shield starts at zero scale and stays hidden until a pickup of the matching colour
		// grows it.
		bubbleShield.transform.localScale = new Vector2 (0, 0);

		iTween.ScaleTo (gameObject, iTween.Hash("x", 0.95f, "y", 1.025f, "time", 0.25f, "looptype", "pingpong"));
		iTween.RotateBy (bubbleShield.gameObject, iTween.Hash("z", -1f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

		// The bubble trail starts at once and fires every 0.15 s, whether or not distance is being
		// counted.
		InvokeRepeating ("CreateABubble", 0, 0.15f);

		PatternNumber = PATTERN_CONST;
		BossNumber = PatternNumber / 2;
	}

	void StartCountingMetres() {
		// While speed is exactly zero, the distance and the pattern countdown both pause. This is
		// what holds the cycle still once a boss fight has slowed the submarine to 0.
		if (CurrentSpeed == 0)
						return;

		// Each tick adds the speed to the distance. At START_SPEED that is 1.8 per 0.1 s tick,
		// about 18 m per second.
		CurrentDistance += 1 * CurrentSpeed;
		DistanceLabel.GetComponent<tk2dTextMesh> ().text = ((int)CurrentDistance).ToString () + " m";
		PatternNumber--;
		// Starting from 300, the boss triggers after 150 moving ticks, about 15 s of motion.
		if (PatternNumber == BossNumber)
			SwitchToBossMode ();

		if (PatternNumber == 0) 
			TheGame.GetComponent<GameSceneScript> ().SetupCanals ();

	}

	void CreateABubble(){
		// Below speed 1, Random.Range(1, 11) returns 1 to 10 and values 1 to 5 skip the tick.
		// About half the ticks then emit a bubble, and each one drifts for 5.5 s instead of 4.5 s.
		if(CurrentSpeed<1){
			int skip = Random.Range (1, 11);
			if(skip<6)
				return;

			GameObject newBubble = Instantiate (BubblePrefab);
			newBubble.transform.position = new Vector2(gameObject.transform.position.x - 0.25f, gameObject.transform.position.y - 0.2f);
			newBubble.transform.localScale = new Vector2(0.05f ,0.05f);
			
			//varified scaling
			float nextScale = Random.Range(0.35f, 0.75f);
			iTween.ScaleTo (newBubble, iTween.Hash("x", nextScale, "y", nextScale, "time", 5.5f, "easetype", iTween.EaseType.easeOutExpo));
			// On completion iTween sends DestroyMe to the bubble itself, so the bubble prefab must
			// handle a message of that name.
			iTween.MoveBy (newBubble, iTween.Hash("x", -5f, "y" ,Random.Range(-0.25f,0.25f), "time", 5.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete" ,"DestroyMe"));
		}
		else{
			GameObject newBubble = Instantiate (BubblePrefab);
			newBubble.transform.position = new Vector2(gameObject.transform.position.x - 0.25f, gameObject.transform.position.y - 0.2f);
			newBubble.transform.localScale = new Vector2(0.05f ,0.05f);
			
			//varified scaling
			float nextScale = Random.Range(0.35f, 0.75f);
			iTween.ScaleTo (newBubble, iTween.Hash("x", nextScale, "y", nextScale, "time", 4.5f, "easetype", iTween.EaseType.easeOutExpo));
			iTween.MoveBy (newBubble, iTween.Hash("x", -5f, "y" ,Random.Range(-0.25f,0.25f), "time", 4.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete" ,"DestroyMe"));

		}

	}

	void SwitchToBossMode() {
		CanISpawn = false;
		// Spawning stops at once, but the slowdown waits 8 / CurrentSpeed seconds, e.g. 4 s at
		// speed 2. The only caller has already returned on zero speed, so the divisor is non-zero
		// here.
		Invoke ("SlowDownAndBossFightBegan", 8.0f / CurrentSpeed);
	}

	void SlowDownAndBossFightBegan(){
		// Saves the speed before the fight so that SwitchToNormalMode can tween back to it.
		SpeedBefore = CurrentSpeed;
		iTween.ValueTo(gameObject, iTween.Hash("from", CurrentSpeed, "to", 0f, "time", 1.5f, "onupdate", "changeSpeed"));
		TheGame.GetComponent<GameSceneScript> ().BossFightBegan ();
	}

	public void SwitchToNormalMode(){
		iTween.ValueTo(gameObject, iTween.Hash("from", CurrentSpeed, "to", SpeedBefore, "time", 1.5f, "onupdate", "changeSpeed", "oncomplete", "ResumeSpawning"));
	}

	public void SwitchToDeadMode(){
		CurrentSpeed = 0;
		iTween.ValueTo(gameObject, iTween.Hash("from", CurrentSpeed, "to", 0f, "time", 0.5f, "onupdate", "changeSpeed"));
	}
	public void SwitchToAfterSaveMode(){
		// Restores the saved speed the same way as SwitchToNormalMode, and also grants two seconds
		// of invisibility.
		iTween.ValueTo(gameObject, iTween.Hash("from", CurrentSpeed, "to", SpeedBefore, "time", 1.5f, "onupdate", "changeSpeed", "oncomplete", "ResumeSpawning"));
		InvisibleEnable ();
	}

	void ResumeSpawning(){
		CanISpawn = true;
	}

	public void GetPowerUp(string powerUpType) {

		// Three cases. The magnet pickup; a bubble matching the current colour, which raises the
		// shield; and any other colour, which is adopted and drops the shield.
		if (powerUpType == "magnite") {
			AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.Lazer_01);
			magniteCollider.SetActive (true);
			iTween.PunchScale (MagniteIcon, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));
			iTween.PunchScale (MagniteLabel, iTween.Hash("x", 0.15f, "y", 0.15f, "time", 0.5f));
			currentMagniteSeconds = 10;
			UpdateMagniteCounter();
			// Cancelling first means a second magnet pickup resets the count to 10 instead of
			// running two repeating countdowns.
			CancelInvoke("CountMagniteCooldown");
			InvokeRepeating("CountMagniteCooldown", 1, 1);
		}
		else if (CurrentColor == powerUpType) {
			AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.ShiledUp);
			iTween.ScaleTo (bubbleShield, iTween.Hash("x", 1f, "y", 1f, "delay", 0f, "time", 0.25f,"easetype", iTween.EaseType.easeOutBack));
			IHaveShield = true;
		}
		else{
			AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.GetColorBubble);
			CurrentColor = powerUpType;
			gameObject.GetComponent<tk2dSpriteAnimator> ().Play (CurrentColor);
			iTween.ScaleTo (bubbleShield, iTween.Hash("x", 0f, "y", 0f, "delay", 0f, "time", 0.25f,"easetype", iTween.EaseType.easeOutBack));
			IHaveShield = false;
		}
		
		iTween.PunchScale (gameObject, iTween.Hash("x", 0.05f, "y", 0.15f, "time", 0.25f, "easetype", iTween.EaseType.easeInOutElastic));
		shineSprite.GetComponent<tk2dSpriteAnimator> ().Play ("shine");
	}

	public void GetCoin() {
		AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.GetCoin);
		shineSprite.GetComponent<tk2dSpriteAnimator> ().Play ("shine_fast");
	}

	public void RemoveShield() {
		AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.ShiledOff);
		iTween.ScaleTo (bubbleShield, iTween.Hash("x", 0.0f, "y", 0.0f, "delay", 0f, "time", 0.25f,"easetype", iTween.EaseType.easeOutBack));
		IHaveShield = false;
		// Losing the shield sets IsInvis for two seconds.
		InvisibleEnable ();
	}

	private void InvisibleEnable(){
		IsInvis = true;
		shineSprite.GetComponent<tk2dSpriteAnimator> ().Play ("invis");
		Invoke ("RemoveInvis", 2.0f);
	}
	
	private void RemoveInvis(){
		IsInvis = false;
		shineSprite.GetComponent<tk2dSpriteAnimator> ().Play ("shine");
	}

	public void EnterInCanal() {
		iTween.ScaleTo(bubbleShield, iTween.Hash("x",0f, "y", 0f, "delay", 0f, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
		IHaveShield = false;
		SpeedBefore = CurrentSpeed;
		// Eases to TUBE_SPEED over 0.35 s. ExitFromCanal later eases back to the speed saved on
		// the line above.
		iTween.ValueTo (gameObject, iTween.Hash("from", CurrentSpeed, "to", TUBE_SPEED, "time", STEP_SPEED, "onupdate", "changeSpeed"));
	
	}

	public void ExitFromCanal(string color) {
		AudioPlayer.PlaySFX (AudioPlayerScript.AudioSFX.LevelUp);
		CurrentColor = color;
		// On the first exit, SpeedBefore is forced to START_SPEED and the distance ticker starts.
		// Later exits only restore the speed saved on entry.
		if(CurrentLevel==0){
			SpeedBefore = START_SPEED;
			InvokeRepeating("StartCountingMetres", 0.1f, 0.1f);
		}
		iTween.ValueTo (gameObject, iTween.Hash("from", CurrentSpeed, "to", SpeedBefore, "time", STEP_SPEED, "onupdate", "changeSpeed"));
		// The colour animation and CanISpawn wait 0.5 s, so they come just after the 0.35 s speed
		// tween ends.
		Invoke("ColorAfterExitFromCanal", 0.5f);
	}

	/// <summary>
	/// Receives each interpolated value from the ValueTo tweens through their "onupdate" name.
	/// </summary>
	private void changeSpeed(float newValue){
		CurrentSpeed = newValue;
	}

	private void ColorAfterExitFromCanal(){
		CanISpawn = true;
		shineSprite.GetComponent<tk2dSpriteAnimator> ().Play ("shine_fast");
		gameObject.GetComponent<tk2dSpriteAnimator> ().Play (CurrentColor);
	}

	/// <summary>
	/// Runs once per second. It counts 10 down to 0 and updates the label at each step. On the tick
	/// after the label reads 0 s, it stops itself and switches the magnet collider off.
	/// </summary>
	private void CountMagniteCooldown() {
		if (currentMagniteSeconds > 0) {
			currentMagniteSeconds--;
			UpdateMagniteCounter ();
		} else {
			CancelInvoke ("CountMagniteCooldown");
			magniteCollider.SetActive (false);
		}
	}

	private void UpdateMagniteCounter() {
		if (currentMagniteSeconds <= 5) {
			iTween.PunchScale(MagniteLabel, iTween.Hash("x", 0.1f, "y", 0.1f, "time", STEP_SPEED));
			// From 5 s down the label turns red, with its green and blue both set to seconds/10.
			// For example, 3 s gives (1, 0.3, 0.3).
			MagniteLabel.GetComponent<tk2dTextMesh> ().color = new Color (1, currentMagniteSeconds / 10f , currentMagniteSeconds / 10f);
		}
		// At 10 and at 0 the colour is set back to white, which overrides the red set just above
		// when the count is 0.
		if (currentMagniteSeconds == 10 || currentMagniteSeconds == 0) {
			MagniteLabel.GetComponent<tk2dTextMesh> ().color = new Color (1, 1 , 1);
		
				}
		MagniteLabel.GetComponent<tk2dTextMesh> ().text = currentMagniteSeconds.ToString () + " s";
	}

	public void LevelUp(){
		CurrentLevel++;
		// Adds 0.35 while the speed is below MAX_SPEED, e.g. 1.8 becomes 2.15. At or above the
		// cap, the speed is set to 3.75.
		if (CurrentSpeed < MAX_SPEED) {
			CurrentSpeed += STEP_SPEED;
		} else {

			CurrentSpeed = MAX_SPEED;
		}
		// Each later stretch is 340 ticks, with the boss at 170.
		PatternNumber = PATTERN_CONST + PATTERN_STEP;
		BossNumber = PatternNumber / 2;
		// The level label is only rewritten from level 2 onward.
		if (CurrentLevel > 1) {
			LevelLabel.GetComponent<tk2dTextMesh>().text = "LEVEL "+ CurrentLevel.ToString();
			iTween.PunchScale(LevelLabel, iTween.Hash("x", 0.15f, "y", 0.15f, "time", STEP_SPEED));
		}
	}

	
}
