/*
 * Wakes any attached Rigidbody every physics step so it cannot stay asleep.
 */
using UnityEngine;

public class WakeUpRigidbody : MonoBehaviour {

	void Start () {
	
	}
	
	void FixedUpdate () {
        if(gameObject.GetComponent<Rigidbody>())
        {
            gameObject.GetComponent<Rigidbody>().WakeUp();
        }
	}
}
