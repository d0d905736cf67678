/*
 * Scrolls a grass sprite by step times the submarine's speed and recycles it ahead with a new
 * look.
 */
using UnityEngine;

public class FrontGrassScript : MonoBehaviour {

    GameObject Submarine;

    public float step = -0.025f;

    // Use this for initialization
    void Start () {
	    Submarine = GameObject.Find("Submarine");

		SetupGrass();
	}

	void SetupGrass() {
		// The integer Range leaves out its maximum, so this picks state_1 to state_3.
		int state_num = Random.Range(1, 4);
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("state_" + state_num);

		// Each channel is 100 to 249 over 255, about 0.39 to 0.98, so the grass is never dark.
		float r = (100f + Random.Range(0, 150)) / 255f;
        float g = (100f + Random.Range(0, 150)) / 255f;
        float b = (100f + Random.Range(0, 150)) / 255f;
        gameObject.GetComponent<tk2dBaseSprite>().color = new Color(r, g, b);
	}

	// Update is called once per frame
	void Update () {
        transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0f, 0f);

	    // At more than 7 units behind the submarine, the grass jumps to 14 units ahead.
	    if (gameObject.transform.position.x - Submarine.transform.position.x < -7f) {
	    	gameObject.transform.position = new Vector2(Submarine.transform.position.x + 14f, gameObject.transform.position.y);
			SetupGrass();
        }
	}
}
