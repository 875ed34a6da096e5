/*
 * Links two objects through other_one. The first whose Rigidbody turns non-kinematic removes the
 * other's Rigidbody and manager, renames it classic_grab and removes its own manager, so only that
 * one keeps simulating.
 */
using UnityEngine;

public class Tutorial_2_falling_grab_manager : MonoBehaviour {

	public GameObject other_one;

	void Start () {
	}

	void FixedUpdate () {
		// The existence check matters because the partner may already have removed this Rigidbody.
		if ((this.gameObject.GetComponent<Rigidbody>())&&(!this.gameObject.GetComponent<Rigidbody>().isKinematic)){
			Destroy(other_one.GetComponent<Rigidbody>());
			Destroy(other_one.GetComponent<Tutorial_2_falling_grab_manager>());
			other_one.name = "classic_grab";
			Destroy(this,0);
		}
	}
}
