using UnityEngine;

public class ExitCanalColliderScript : MonoBehaviour {
	
	GameObject Submarine;
	
	
	// Use this for initialization
	void Start () {
		Submarine = GameObject.Find("Submarine");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.tag == "Submarine") {
			// Leaving the exit collider frees the craft again and raises the level once per pass.
			Submarine.GetComponent<SubmarineScript>().CanIMove = true;
			Submarine.GetComponent<SubmarineScript>().LevelUp();
		}
	}
}
