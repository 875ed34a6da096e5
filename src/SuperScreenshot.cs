/*
 * Component whose only method, FixedUpdate, has an empty body.
 */
using UnityEngine;

public class SuperScreenshot : MonoBehaviour {



	void FixedUpdate () {

	}
}
