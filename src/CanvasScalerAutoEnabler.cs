/*
 * Each fixed step makes this CanvasScaler's enabled state follow check_camera's Camera, writing
 * only when the two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerAutoEnabler : MonoBehaviour {

public Transform check_camera;

void FixedUpdate()
{
	if(gameObject.GetComponent <CanvasScaler>().enabled){
		if(check_camera.GetComponent <Camera>().enabled == false){
			gameObject.GetComponent <CanvasScaler>().enabled = false;
		}
	} else {
		if(check_camera.GetComponent <Camera>().enabled){
			gameObject.GetComponent <CanvasScaler>().enabled = true;
		}
	}
}
}
