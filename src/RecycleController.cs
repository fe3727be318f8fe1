/*
 * When a collider leaves this trigger, hides dynamic objects (the parent of SpecialObstacle ones)
 * or clears the car flag for obstacles, but does nothing while the player is bumping.
 */
using UnityEngine;

public class RecycleController : MonoBehaviour {
	
	void OnTriggerExit( Collider other  ){
		if (!PlayerController.instance.isBump) {
			if (other.gameObject.name.Contains("Dynamic")) {
				if (other.tag == "SpecialObstacle") {
					other.transform.parent.gameObject.SetActive(false);
				} else {
					other.gameObject.SetActive(false);
				}
			} else if (other.gameObject.name.Contains("Obstacle")) {
				StageGenerator.instance.isCar = false;
			}
		}
    }
}
