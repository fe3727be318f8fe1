/*
 * Tracks whether an object named Player is inside this trigger and holds its PlayerController,
 * clearing both when it leaves.
 */
using UnityEngine;

public class UppercutArea : MonoBehaviour {

	public PlayerController player;
	public bool isPlayerInArea = false;

	void OnTriggerEnter (Collider other)
	{
		if(other.name == "Player") 
		{
			isPlayerInArea = true;
			player = other.gameObject.GetComponent<PlayerController> ();
		}			
	}

	void OnTriggerExit (Collider other)
	{
		if(other.name == "Player") 
		{
			isPlayerInArea = false;
			player = null;
		}
	}
}
