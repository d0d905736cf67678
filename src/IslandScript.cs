using UnityEngine;

/// <summary>
/// One seabed decoration piece. It scrolls left with the submarine's speed and is moved back in
/// front of it once it is left behind.
/// </summary>
public class IslandScript : MonoBehaviour 
{
	//pieces of the background for the scrolling
	[SerializeField] GameObject GroundBGPiece_01;
	[SerializeField] GameObject GroundBGPiece_02;
	[SerializeField] GameObject GroundBGPiece_03;

	[SerializeField] GameObject Crab_01;
	[SerializeField] GameObject Crab_02;

	//Submarine
	GameObject Submarine;

	//Scroll step
	public float step = -0.045f;

	void Start () 
	{
		//Randomize the look
		SetupIsland();

		//Get a Submarine object
		Submarine = GameObject.Find("Submarine");
	}

	//Setup crabs
	public void SetupIsland()
	{
		// Each crab is shown with a 1 in 2 chance (0 or 1; the upper bound is left out).
		int ifDraw = Random.Range(0, 2);
		
		if (ifDraw > 0)
		{
			Crab_01.SetActive(true);
		}
		else
		{
			Crab_01.SetActive(false);
		}

		ifDraw = Random.Range(0, 2);
		
		if (ifDraw > 0)
		{
			Crab_02.SetActive(true);
		}
		else
		{
			Crab_02.SetActive(false);
		}
	}
	
	void Update () 
	{
		//Move an Island
		transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);

		//Move the Island to the right if it is not visible anymore
		if (gameObject.transform.position.x - Submarine.transform.position.x < -7)
		{
			gameObject.transform.position = new Vector2(Submarine.transform.position.x + 21, gameObject.transform.position.y);
			SetupIsland();
		}
	}
}
