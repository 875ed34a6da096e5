/*
 * On the first collision with a Player-tagged object, makes this Rigidbody non-kinematic so
 * physics moves it, optionally turns on its Animator, and removes this component so it happens
 * only once.
 */
using UnityEngine;

public class UnfreezeOnClimberTouch : MonoBehaviour {

	public bool turn_animator_on;

	void Start () {
	}

	void Update () {
	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Player"){
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			if (turn_animator_on){
			gameObject.GetComponent<Animator>().enabled = true;
			}
			Destroy(this,0);
		}
	}
}
