/*
 * Moves a mine along x by step times the submarine's CurrentSpeed each second. It destroys the
 * mine once it is 7 units behind the submarine. On touching the submarine it triggers the
 * explosion and shrinks away.
 */
using UnityEngine;

public class MineScript : MonoBehaviour
{
	public float step = -0.035f;
	private GameObject Submarine;
	private GameObject TheGame;

	private void Start()
	{
		Submarine = GameObject.Find("Submarine");
		TheGame = GameObject.Find("ScriptObject");
	}

	private void Update()
	{
		transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);
		if (gameObject.transform.position.x - Submarine.transform.position.x < -7)
		{
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Submarine")
		{
		    TheGame.GetComponent<GameSceneScript>().ExplodeSubmarine();
			// The collider is turned off so the shrinking mine cannot trigger a second explosion.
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
	}
}
