/*
 * Scrolls the tutorial panel left with the submarine's speed and destroys it once it is more than
 * 7 units behind.
 */
using UnityEngine;

public class TutorialPanelScript : MonoBehaviour {

	private GameObject Submarine;
	public float step = -0.035f;

	void Start () {
		Submarine = GameObject.Find ("Submarine");
	}

	void Update () {
		transform.Translate (step * Submarine.GetComponent<SubmarineScript> ().CurrentSpeed * Time.deltaTime, 0, 0);
		if(gameObject.transform.position.x - Submarine.transform.position.x < -7)
		{
			Destroy(gameObject);
		}
	}
}
