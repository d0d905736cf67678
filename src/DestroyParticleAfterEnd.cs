using UnityEngine;

public class DestroyParticleAfterEnd : MonoBehaviour {

	tk2dSpriteAnimator animator;

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.Play("idle");

	}
	
	// Update is called once per frame
	void Update () {
		// Once the "idle" clip ends, the effect object removes itself.
		if (!animator.IsPlaying("idle")) {
			Destroy(gameObject);
		}
	}
}
