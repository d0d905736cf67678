/*
 * Handles a ball's trigger at a canal entrance or exit, chosen by the object's tag. On entry, a
 * submarine with the same color makes the ball shrink away, tells the game script and submarine
 * that a canal was entered, stops movement and snaps the submarine to the ball's height, while a
 * different color reports a wrong canal. On exit, the submarine takes this ball's color, the ball
 * shrinks, and a first-canal ball starts the game.
 */
using UnityEngine;


public class ColorBallScript : MonoBehaviour {

	GameObject Submarine;
	GameObject TheGame;

	public string CurrentColor = "red";
	public bool isFirstCanal = true;

	// Use this for initialization
	void Start () {
		Submarine = GameObject.Find("Submarine");
		TheGame = GameObject.Find("ScriptObject");
	}
	

	void OnTriggerEnter2D (Collider2D other) {
		if (gameObject.tag == "InColorBall" && other.tag == "Submarine") {
			if (CurrentColor == Submarine.GetComponent<SubmarineScript>().CurrentColor) {
				// The collider is turned off so that a further overlap cannot run entry again.
				gameObject.GetComponent<CircleCollider2D>().enabled = false;
				iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.25f, "easetype", "easeInBack"));
				TheGame.GetComponent<GameSceneScript>().GetInCanal(gameObject.GetComponent<ColorBallScript>().isFirstCanal);
				Submarine.GetComponent<SubmarineScript>().EnterInCanal();
				Submarine.GetComponent<SubmarineScript>().CanIMove = false;
				// Only y changes, so the submarine lines up with the canal and keeps its x.
				Submarine.transform.position = new Vector2(Submarine.transform.position.x, gameObject.transform.position.y);
			}
			else {
				TheGame.GetComponent<GameSceneScript>().EnterInWrongCanal();
			}
		}
		else if (gameObject.tag == "OutColorBall" && other.tag == "Submarine") {
			Submarine.GetComponent<SubmarineScript>().ExitFromCanal(CurrentColor);
			gameObject.GetComponent<CircleCollider2D>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "delay", 0.15f, "time", 0.25f, "easetype", iTween.EaseType.easeInBack));
			if (gameObject.GetComponent<ColorBallScript>().isFirstCanal) {
				TheGame.GetComponent<GameSceneScript>().StartGame();
			}
		}
	}
}
