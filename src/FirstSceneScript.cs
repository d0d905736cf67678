using UnityEngine;

public class FirstSceneScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Kept across scene loads so the interstitial cached below survives the switch.
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;
		// After 1.5 seconds the main scene opens, giving the ad cache a head start.
		Invoke("GoToMainScene", 1.5f);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	void GoToMainScene() {
		Application.LoadLevel("MainScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
