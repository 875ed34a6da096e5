using UnityEngine;

public class StopCameraOnTouch : MonoBehaviour {

	private bool camera_movement_enabled;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		// The flag makes this fire once. Later player touches leave the camera as it is.
		if (other.tag == "Player" && !camera_movement_enabled){
			camera_movement_enabled = true;
			GameObject.Find ("Main Camera").GetComponent<SmoothFollowScript>().enabled = false;
		}
	}	
}
