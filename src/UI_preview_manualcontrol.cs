/*
 * Places a UI panel every frame, centred vertically, at an x position found by interpolating with
 * preview_state between just off the left edge and just off the right edge of the screen. The
 * margin grows with OptionsBoard.gui_size; any other size keeps the last values.
 */
using UnityEngine;

public class UI_preview_manualcontrol : MonoBehaviour {

	public float preview_state;

	float current_screen_width;

	float position_left;
	float position_right;

	public float current_x_position;

	void Start () {
	}

	void Update () {

		if (OptionsBoard.gui_size == 1){
		position_left = -400;
		position_right = Screen.width + 400; 
		}

		if (OptionsBoard.gui_size == 2){
		position_left = -500;
		position_right = Screen.width + 500; 
		}

		if (OptionsBoard.gui_size == 3){
		position_left = -600;
		position_right = Screen.width + 600; 
		}

		// Example: gui_size 1 on a 1920-wide screen gives -400 at 0, 960 at 0.5 and 2320 at 1;
		// Lerp clamps preview_state to the 0 to 1 range.
		current_x_position = Mathf.Lerp(position_left,position_right,preview_state);

		gameObject.GetComponent<RectTransform>().position = new Vector3(current_x_position,Screen.height/2,0);
	}
}
