/*
 * Trigger relay for a car. Touching "DynamicObstacle" halts cars through the static
 * CarMovementController.isMove until it leaves. Touching "Collider" adds 5 to the linked car's
 * local z.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour {

	public CarMovementController carMovement;

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name == "DynamicObstacle")
		{
			CarMovementController.isMove = false;
		}
		else if(other.gameObject.name == "Collider")
		{
			Vector3 tempPos = carMovement.gameObject.transform.localPosition;
			tempPos.z += 5f;
			carMovement.gameObject.transform.localPosition = tempPos;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.name == "DynamicObstacle")
		{
			CarMovementController.isMove = true;
		}
	}
}
