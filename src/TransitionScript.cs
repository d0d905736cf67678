/*
 * Plays a scene transition with two panels and four coloured bubbles. InTransition slides the
 * panels in, grows the bubbles one after another from yellow to white, each with a pop sound, and
 * loads the named scene after 1.35 s. OutTransition runs the reverse: it pops the bubbles from
 * white to yellow and then slides the panels apart. All timing comes from iTween delays matched by
 * Invoke calls at the same offsets.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour {

	[SerializeField] private GameObject TopPanel;
	[SerializeField] private GameObject DownPanel;

	[SerializeField] private GameObject BubbleTranistionYellow;
	[SerializeField] private GameObject BubbleTranistionGreen;
	[SerializeField] private GameObject BubbleTranistionRed;
	[SerializeField] private GameObject BubbleTranistionWhite;

	
	/// <summary>
	/// Set by InTransition and read by GoToScene, so GoToScene only works after InTransition has
	/// run.
	/// </summary>
	private string currentScene;

	[SerializeField] private AudioClip TransisionSlideSFX;
	[SerializeField] private AudioClip BubblePopSFX;

	void Start () {
	
	}
	


	public void OutTransition (){

		//return bubbles on default scale
		BubbleTranistionYellow.transform.localScale = new Vector2(1.0f, 1.0f);
		BubbleTranistionGreen.transform.localScale = new Vector2(1.0f, 1.0f);
		BubbleTranistionRed.transform.localScale = new Vector2(1.0f, 1.0f);
		BubbleTranistionWhite.transform.localScale = new Vector2(1.0f, 1.0f);

		//play bubbles go out
		iTween.ScaleTo (BubbleTranistionWhite, iTween.Hash("x",0.0f, "y", 0.0f, "delay", 0.35f, "time", 0.25f,"easetype", "easeInBack"));
		Invoke ("PlayBubblePopSFX", 0.35f);
		iTween.ScaleTo (BubbleTranistionRed, iTween.Hash("x",0.0f, "y", 0.0f, "delay", 0.50f, "time", 0.25f,"easetype", "easeInBack"));
		Invoke ("PlayBubblePopSFX", 0.50f);
		iTween.ScaleTo (BubbleTranistionGreen, iTween.Hash("x",0.0f, "y", 0.0f, "delay", 0.65f, "time", 0.25f,"easetype", "easeInBack"));
		Invoke ("PlayBubblePopSFX", 0.65f);
		iTween.ScaleTo (BubbleTranistionYellow, iTween.Hash("x",0.0f, "y", 0.0f, "delay", 0.8f, "time", 0.25f,"easetype", "easeInBack"));
		Invoke ("PlayBubblePopSFX", 0.8f);

		//play slide up and down
		TopPanel.transform.position = new Vector2(TopPanel.transform.position.x, 0);
		DownPanel.transform.position = new Vector2(TopPanel.transform.position.x, 0);
		// The panels start moving apart at 1.1 s, after the last bubble has finished shrinking
		// (0.8 + 0.25 s).
		iTween.MoveTo (TopPanel,iTween.Hash("y", 10, "time", 0.35f, "delay", 1.1f, "easetype", "easeInSine"));
		iTween.MoveTo (DownPanel, iTween.Hash("y", -10, "time", 0.35f, "delay", 1.1f, "easetype", "easeInSine"));
		Invoke ("PlaySlideOutSFX", 1.15f);
	}

	
	void PlaySlideOutSFX() {
		GetComponent<AudioSource>().PlayOneShot(TransisionSlideSFX);
	}
	
	void PlayBubblePopSFX() {
		GetComponent<AudioSource>().PlayOneShot(BubblePopSFX);
	}

	public void InTransition(string scene) {
		GetComponent<AudioSource>().PlayOneShot(TransisionSlideSFX);
		currentScene = scene;
		iTween.MoveTo (TopPanel,iTween.Hash("y", 0, "time", 0.35f, "easetype", "easeInSine"));
		iTween.MoveTo (DownPanel, iTween.Hash("y", 0, "time", 0.35f, "easetype", "easeInSine"));
			
		// Bubbles grow at 0.4, 0.55, 0.7 and 0.85 s. The last one finishes at 1.1 s, before the
		// scene loads at 1.35 s.
		iTween.ScaleTo (BubbleTranistionYellow, iTween.Hash("x",1.0f, "y", 1.0f, "delay", 0.4f, "time", 0.25f,"easetype", "easeOutBack"));
		Invoke ("PlayBubblePopSFX", 0.4f);
		iTween.ScaleTo (BubbleTranistionGreen, iTween.Hash("x",1.0f, "y", 1.0f, "delay", 0.55f, "time", 0.25f,"easetype", "easeOutBack"));
		Invoke ("PlayBubblePopSFX", 0.55f);
		iTween.ScaleTo (BubbleTranistionRed, iTween.Hash("x",1.0f, "y", 1.0f, "delay", 0.7f, "time", 0.25f,"easetype", "easeOutBack"));
		Invoke ("PlayBubblePopSFX", 0.7f);
		iTween.ScaleTo (BubbleTranistionWhite, iTween.Hash("x",1.0f, "y", 1.0f, "delay", 0.85f, "time", 0.25f,"easetype", "easeOutBack"));
		Invoke ("PlayBubblePopSFX", 0.85f);

		//set at defaul positions
		TopPanel.transform.position = new Vector2(TopPanel.transform.position.x, 8);
		DownPanel.transform.position = new Vector2(TopPanel.transform.position.x, -8);
		Invoke ("GoToScene", 1.35f);

	}

	void GoToScene(){
		// Loads the scene by the name passed to InTransition.
		Application.LoadLevel (currentScene);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
