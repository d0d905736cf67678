/*
 * Loops this object forever: after a random wait of up to 10 seconds it jumps below the submarine,
 * rises linearly to y 6 near it, then waits again.
 */
using UnityEngine;

public class JellyfishScript : MonoBehaviour
{
	GameObject Submarine;
	[SerializeField]private float timeToMove = 5f;

	private void Start()
	{
		Submarine = GameObject.Find("Submarine");
		WaitAndLoopAgain();
	}

	private void LoopMe()
	{
		// Integer Range(0,10) gives 0 to 9, so the start is 1 to 10 units ahead of the submarine.
		gameObject.transform.position = new Vector2(Submarine.transform.position.x+(1+UnityEngine.Random.Range(0,10)),-6);
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		    {
			"y",
			6f,
			"x",
			Submarine.transform.position.x+UnityEngine.Random.Range(-5,5),
			"time",
			timeToMove,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"WaitAndLoopAgain"
		}));
	}

	private void WaitAndLoopAgain()
	{
		float time = UnityEngine.Random.Range(0f, 10f);
		Invoke("LoopMe", time);
	}

	private void Update()
	{
	}
}
