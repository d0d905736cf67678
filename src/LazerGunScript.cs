/*
 * Animates a gun that grows in at the right edge, flashes, fires a beam and repeats. ShowUp sets
 * how many extra shots remain and the firing interval, then scales the gun in. Each ShootOnce
 * fades the sign and body from white back to their start colours, schedules FadeInLazer after
 * shootRate seconds, and scales the gun out. The scale-out chains to MakeAShoot while shootCounter
 * is above zero, or else to SendHideUpCallToGameScene. FadeInLazer shows the beam at full alpha,
 * which Update then fades out frame by frame.
 */
using UnityEngine;

public class LazerGunScript : MonoBehaviour
{
	[SerializeField]private GameObject radioActiveSign;
	[SerializeField]private GameObject lazerIndicator;
	private Color startRadioActiveColor;
	private Color startBodyColor;
	[SerializeField]private tk2dBaseSprite sprite;
	private Color color;
	[SerializeField]private tk2dBaseSprite upSprite;
	private Color upSpriteColor;
	private float alpha;
	private GameObject RightTopCorner;
	private GameObject TheGame;
	private int shootCounter;
	private AudioPlayerScript AudioPlayer;
	private float shootRate = 1f;

	private void Start()
	{
	    AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
		TheGame = GameObject.Find("ScriptObject");
		RightTopCorner = GameObject.Find("RightTopCorner");
		// The start colours are captured before both sprites are painted white below, so ShootOnce
		// can tween back to them.
		startRadioActiveColor = radioActiveSign.GetComponent<tk2dBaseSprite>().color;
		startBodyColor = gameObject.GetComponent<tk2dBaseSprite>().color;
		sprite.gameObject.transform.localScale = new Vector2(0f, 0f);
		radioActiveSign.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		lazerIndicator.SetActive(false);
		gameObject.transform.position = new Vector2(RightTopCorner.transform.position.x - 0.35f, gameObject.transform.position.y);
		// alpha is still 0 here, so the beam sprites keep their colour but start fully
		// transparent.
		if (sprite != null)
		{
			color = sprite.color;
			color = new Color(color.r, color.g, color.b, alpha);
			sprite.color = color;
		}
		if (upSprite != null)
		{
			upSpriteColor = upSprite.color;
			upSpriteColor = new Color(upSpriteColor.r, upSpriteColor.g, upSpriteColor.b, alpha);
			upSprite.color = upSpriteColor;
		}
		iTween.RotateBy(radioActiveSign, iTween.Hash(new object[]
		{
			"z",
			-1f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"looptype",
			iTween.LoopType.loop
		}));
	}

	public void ShowUp(int sNumber, int sCount)
	{
	    // sCount is the number of shots after the first, capped at 2. With 2, ShootOnce runs three
	    // times (counter 2, 1, 0) before the gun retracts for good.
	    shootCounter = sCount;
		if (shootCounter>2)
		{
			shootCounter=2;
		}
	    // Later guns fire faster: sNumber 3 gives 1.5 - 0.3 = 1.2 s, and from sNumber 10 on the
	    // rate stays at the 0.5 s floor.
	    shootRate = 1.5f - 0.1f*sNumber;
		if (shootRate<.5f)
		{
			shootRate=.5f;
		}
		// Width 0 with full height, so the gun grows in sideways; the delay of sNumber seconds
		// staggers several guns.
		gameObject.transform.localScale = new Vector2(0f,1f);
		iTween.ScaleTo(gameObject, iTween.Hash(new object[]
		{
			"x", 1f,
			"delay",(float)sNumber,
			"time" ,0.25f,
			"easetype" ,iTween.EaseType.easeOutBack,
			"oncomplete" ,"ShootOnce"
		}));
	}

	/// <summary>
	/// onupdate callback for the first ValueTo in ShootOnce. It also tints the indicator so that it
	/// flashes with the sign.
	/// </summary>
	private void setRadioActiveSignColor(Color c)
	{
		radioActiveSign.GetComponent<tk2dBaseSprite>().color = c;
		lazerIndicator.GetComponent<tk2dBaseSprite>().color = c;
	}

	private void setBodyColor(Color c)
	{
		gameObject.GetComponent<tk2dBaseSprite>().color = c;
	}

	private void bounceRadioActiveSign()
	{
		iTween.PunchScale(radioActiveSign, iTween.Hash(new object[]
		{
			"x",
			.5f,
			"y",
			.5f,
			"time",
			.35f
		}));
	}
	public void ShootOnce()
	{
		
		// The sign goes from white to its start colour between 0.25 s and 0.6 s and then punches.
		// The body goes the same way between 0.35 s and 0.6 s.
		iTween.ValueTo(gameObject, iTween.Hash(new object[]
		{
			"delay",
			.25f,
			"time",
			.35f,
			"from",
			new Color(1f, 1f, 1f, 1f),
			"to",
			new Color(startRadioActiveColor.r, startRadioActiveColor.g, startRadioActiveColor.b, 1),
			"onupdate",
			"setRadioActiveSignColor",
			"onupdatetarget",
			gameObject,
			"oncomplete",
			"bounceRadioActiveSign"
		}));
		iTween.ValueTo(gameObject, iTween.Hash(new object[]
		{
			"delay",
			.35f,
			"time",
			.25f,
			"from",
			new Color(1f, 1f, 1f, 1f),
			"to",
			new Color(startBodyColor.r, startBodyColor.g, startBodyColor.b, 1),
			"onupdate",
			"setBodyColor",
			"onupdatetarget",
			gameObject
		}));

		// The beam fires shootRate seconds after the flash starts, and the gun scales out after 1
		// + shootRate seconds. For sNumber 3 that is 1.2 s and 2.2 s.
		Invoke("FadeInLazer", shootRate);

		// At 0 no repeats remain, so the gun retracts and tells the game scene. Otherwise it
		// retracts and MakeAShoot brings it back.
		if (shootCounter ==0)
		{
			iTween.ScaleTo(gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"delay",
				1+shootRate,
				"time",
				.25f,
				"easetype",
			    iTween.EaseType.easeInBack,
				"oncomplete",
				"SendHideUpCallToGameScene"
			}));
		}
		else
		{
			iTween.ScaleTo(gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"delay",
				1+shootRate,
				"time",
				.25f,
				"easetype",
				iTween.EaseType.easeInBack,
				"oncomplete",
				"MakeAShoot"
			}));
		}
	}

	public void MakeAShoot()
	{
		// Sign and body are reset to white so the next ShootOnce flash starts from white. One
		// repeat is used up before the gun scales back in.
		radioActiveSign.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		shootCounter -= 1;
		iTween.ScaleTo(gameObject, iTween.Hash(new object[]
		{
			"x",
			1f,
			"delay",
			1+shootRate,
			"time",
			.25f,
			"easetype",
			iTween.EaseType.easeOutBack,
			"oncomplete",
			"ShootOnce"
		}));
	}

	private void SendHideUpCallToGameScene()
	{
		radioActiveSign.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		// Colours are reset before the game scene is told that this gun is done.
		TheGame.GetComponent<GameSceneScript>().HideALazerGun();
	}

	private void Update()
	{
		// alpha drops 0.05 per frame, so the beam fades out over about 20 frames after FadeInLazer
		// sets it to 1.
		if (sprite != null && alpha > 0f)
		{
		    alpha -= 0.05f;
		    color = new Color(color.r, color.g, color.b, alpha);
			sprite.color = color;
		    upSpriteColor = new Color(upSpriteColor.r, upSpriteColor.g, upSpriteColor.b, alpha);
			upSprite.color = upSpriteColor;
		}
	}

	public void FadeInLazer()
	{
	    AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Lazer_04);
		sprite.gameObject.transform.localScale = new Vector2(1f, 1f);
		alpha = 1f;
		// Only the cached colours change here; Update writes them to both sprites on the next
		// frame.
		color = new Color(color.r, color.g, color.b, alpha);
		upSpriteColor = new Color(upSpriteColor.r, upSpriteColor.g, upSpriteColor.b, alpha);


		iTween.PunchScale(gameObject, iTween.Hash(new object[]
	    {
		"x",
		1.05f,
		"time",
		.25f,
		"oncomplete",
		"scaleDownLazerCollider"
		}));
	}

	private void scaleDownLazerCollider()
	{
		// Shrinks the beam object back to zero scale after the punch, as it was in Start, until
		// the next FadeInLazer.
		sprite.gameObject.transform.localScale = new Vector2(0f, 0f);
	}
}
