/*
 * Moves a torpedo 20 units left and destroys it when the move ends. Touching the submarine
 * explodes it and removes the torpedo.
 */
using UnityEngine;

public class TorpedoScript : MonoBehaviour {
	
	private GameObject TheGame;
	private GameObject Submarine;
	private const float TORPEDO_TIME = 5.5f;

	void Start () {
		TheGame = GameObject.Find ("ScriptObject");
		Submarine = GameObject.Find ("Submarine");
		float timeToSet = TORPEDO_TIME;
		
		// Above speed 1, the trip takes 5.5 / speed seconds after a 1 s delay, e.g. 2 s at speed
		// 2.75. Otherwise it takes a fixed 3.5 s with no delay.
		if (Submarine.GetComponent<SubmarineScript> ().CurrentSpeed > 1) {
			timeToSet = TORPEDO_TIME / Submarine.GetComponent<SubmarineScript> ().CurrentSpeed;
			iTween.MoveBy (gameObject, iTween.Hash ("x", -20f, "delay", 1f, "time", timeToSet, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyMe"));
		} else {
			timeToSet = 3.5f;
			iTween.MoveBy (gameObject, iTween.Hash ("x", -20f, "time", timeToSet, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyMe"));
				}
	}

	void Update () {

	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Submarine") {
			TheGame.GetComponent<GameSceneScript>().ExplodeSubmarine();
			// Disabling the collider keeps a single torpedo from reporting the hit more than once
			// while it shrinks.
			gameObject.GetComponent<CircleCollider2D>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x",0f, "y", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyMe"));
		}
	}

	void DestroyMe() {
		Destroy(gameObject);
	}
}
