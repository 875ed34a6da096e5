/*
 * Keeps only the prompt matching the input at scene start: the controller button if any joystick
 * is listed, otherwise the mouse one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerMoseButtonHide : MonoBehaviour {

	public Transform controller_button;
	public Transform mouse_button;

	void Start () {
		if(Input.GetJoystickNames().Length != 0){
			Destroy(mouse_button.gameObject, 0);
		}
		else{
			Destroy(controller_button.gameObject, 0);
		}
	}

	void Update () {
	
	}
}
