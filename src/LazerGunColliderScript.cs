/*
 * Passes any trigger contact with an object tagged Submarine to the GameSceneScript on
 * ScriptObject, which explodes the submarine.
 */
using UnityEngine;

public class LazerGunColliderScript : MonoBehaviour
{
	private GameObject TheGame;

	private void Start()
	{
		TheGame = GameObject.Find("ScriptObject");
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Submarine")
		{
			TheGame.GetComponent<GameSceneScript>().ExplodeSubmarine();
		}
	}
}
