/*
 * Pops the sign in from zero to full size over 0.5 s. It then punches the sign, holds it for 1.5
 * s, shrinks it over 0.15 s and destroys it.
 */
using UnityEngine;

public class WarningSignScript : MonoBehaviour {
					
	void Start () {
		gameObject.transform.localScale = new Vector2 (0.0f, 0.0f);
		iTween.ScaleTo(gameObject, iTween.Hash("x",1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ScaleOutSign"));
	}

	private void ScaleOutSign() {
		iTween.PunchScale (gameObject, iTween.Hash("x",0.25f, "y", 0.25f, "time", 0.35f));
		iTween.ScaleTo(gameObject, iTween.Hash("x",0f, "y", 0f, "delay", 1.5f, "time", 0.15f, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyMe"));
	}

	private void DestroyMe() {
		Destroy (gameObject);
	}
}
