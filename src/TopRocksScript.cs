/*
 * Scrolls a rock strip left at a pace scaled by the submarine's speed. Once it falls more than 7
 * units behind, it jumps 15 units ahead of the submarine and plays a random state_1 to state_3
 * animation.
 */
using UnityEngine;

public class TopRocksScript : MonoBehaviour {

	private GameObject Submarine;
	public float step = -0.025f;
	void Start () {
		Submarine = GameObject.Find ("Submarine");
	}

	void Update () {
		transform.Translate (step * Submarine.GetComponent<SubmarineScript> ().CurrentSpeed * Time.deltaTime, 0, 0);
		if(gameObject.transform.position.x - Submarine.transform.position.x < -7)
		{
			gameObject.transform.position = new Vector2(Submarine.transform.position.x + 15f, gameObject.transform.position.y);
			int stateToSet = Random.Range(1,4);
			gameObject.GetComponent<tk2dSpriteAnimator>().Play("state_" + stateToSet);
		}
	}
}
