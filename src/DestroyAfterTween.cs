/*
 * Destroys its own game object whenever DestroyMe is called.
 */
using UnityEngine;

public class DestroyAfterTween : MonoBehaviour {

	public void DestroyMe() {
		Destroy(gameObject);
	}
}
