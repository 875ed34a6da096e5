using UnityEngine;

/// <summary>
/// On each real hand (H1, H2): remembers the hold tagged "GrabEnvironment" that is inside the hand's
/// trigger, for Movement and MovementCoop to grab on release.
/// </summary>
public class CheckGrab : MonoBehaviour {

	public bool detected;
	public GameObject detected_object;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "GrabEnvironment"){
			detected = true;
			detected_object = other.gameObject;
		}
	}

	// Movement clears detected when a hand is lifted, so a hold the hand still touches is found
	// again here.
	void OnTriggerStay (Collider other) {
		if (other.tag == "GrabEnvironment"){
			detected = true;
			detected_object = other.gameObject;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject == detected_object){
			detected = false;
			detected_object = null;
		}
	}
}
