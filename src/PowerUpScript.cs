/*
 * Moves a power-up like a mine and passes its type to GameSceneScript.GetPowerUp when the
 * submarine touches it. Random power-ups pick one of five types and pulse endlessly. Non-random
 * ones are white and do not pulse. Touching a mine removes a power-up at once.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour
{
    private GameObject Submarine;
    private GameObject TheGame;
    public float step = -0.035f;

    private string powerUpType = "white";
    public bool isRandomPowerUp = true;

	private void Start()
	{
		Submarine = GameObject.Find("Submarine");
		TheGame = GameObject.Find("ScriptObject");
	    // powerUpType defaults to white, so non-random power-ups only play that clip, with no
	    // pulse.
	    if (isRandomPowerUp)
	    {
            SetupPowerUp();
	    }
	    else
	    {
	        powerUpType = "white";
            gameObject.GetComponent<tk2dSpriteAnimator>().Play(powerUpType);
	    }
	}

    private void SetupPowerUp()
    {
        // Range(1, 6) excludes 6, so each of the five types has a one-in-five chance. The type
        // string is both the clip name and the GetPowerUp argument.
        int num = UnityEngine.Random.Range(1, 6);
        switch (num)
        {
            case 1:
                powerUpType = "magnite";
                break;
            case 2:
                powerUpType = "red";
                break;
            case 3:
                powerUpType = "green";
                break;
            case 4:
                powerUpType = "yellow";
                break;
            case 5:
                powerUpType = "white";
                break;

        }
        // The ping-pong pulse runs until iTween.Stop is called on this object.
        iTween.ScaleTo(gameObject, iTween.Hash(new object[]
        {
            "x",
            1.1f,
            "y",
            1.1f,
            "time",
            0.25f,
            "easetype",
            "easeOutBack",
            "looptype",
            iTween.LoopType.pingPong
        }));
        gameObject.GetComponent<tk2dSpriteAnimator>().Play(powerUpType);
    }

	private void Update()
	{
		transform.Translate(step*Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);
		if (gameObject.transform.position.x - Submarine.transform.position.x < -7)
		{
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Submarine")
		{
            TheGame.GetComponent<GameSceneScript>().GetPowerUp(powerUpType);

            // The pulse is stopped first so the looping scale-up does not fight the shrink.
            iTween.Stop(gameObject);
			// Disabling the collider keeps the shrinking power-up from being collected twice.
			gameObject.GetComponent<CircleCollider2D>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				0f,
				"time",
				0.1f,
				"easetype",
				iTween.EaseType.linear,
				"oncomplete",
				"DestroyMe"
			}));
		}
		if (other.tag == "Mine")
		{
			// A power-up touching a mine is removed straight away, and nothing is reported to the
			// game scene.
			Destroy(gameObject);
		}
	}
}
