/*
 * Holds only the set_state number set in the Inspector; Start and Update are empty.
 */
using UnityEngine;

public class TutorialGrabDetection : MonoBehaviour {

	public int set_state;

	void Start () {
	}

	void Update () {
	}
}
