using UnityEngine;

public class TakeAScreenShotOnDesktop : MonoBehaviour {

	private int screenshotCounter = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each left click saves a new numbered file, so older shots are not overwritten.
		if (Input.GetMouseButtonDown(0)) {
			Application.CaptureScreenshot("/Users/obsalio/Desktop/Screenshot_"+screenshotCounter+".png");
			screenshotCounter++;
		}
	}
}
