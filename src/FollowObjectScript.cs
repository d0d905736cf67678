/*
 * Each frame, sets this object's x to the target's x plus XOffset and keeps its own y and z.
 */
using UnityEngine;

public class FollowObjectScript : MonoBehaviour {

	[SerializeField] private GameObject ObjectToFollow;
	[SerializeField] private float XOffset;
	
	void Start () {
	
	}

	void Update () {
		gameObject.transform.position = new Vector3(ObjectToFollow.transform.position.x + XOffset, gameObject.transform.position.y, gameObject.transform.position.z);
	}
}
