/*
 * Drives the tutorial step number, which other scripts write into current_state. When the step
 * changes, FixedUpdate shows the tooltip and starts the animator of the objects named for the new
 * step, and retires those of the old step. On Level_1, Update also drops icons by making their
 * Rigidbodies non-kinematic, on clicks and at steps 4, 8 and 12.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial_Control : MonoBehaviour {

	/// <summary>
	/// Starts at 0, so the first change also hides the objects with suffix 0, if any exist.
	/// </summary>
	int old_state;
	public int current_state;
	public int final_state;

	void Start () {
	}

	void Update (){
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_1")){
		// Clicks count only while the menu is closed and the TutorialBoard is gone.
		if ((!GameObject.Find("Main Camera").GetComponent<InGameMenuControl>().menu_open)&&(!GameObject.Find("TutorialBoard"))){
		if (Input.GetButtonDown("Fire1")){
			GameObject.Find("TutIcon_LeftMouse").GetComponent<Rigidbody>().isKinematic = false;
			// Each return ends the frame's checks, so the step checks below wait for the next
			// frame.
			return;
		}
		if (Input.GetButtonDown("Fire2")){
			GameObject.Find("TutIcon_RightMouse").GetComponent<Rigidbody>().isKinematic = false;
			return;
		}
		}
		if (current_state == 4){
			GameObject.Find("TutIcon_Grab").GetComponent<Rigidbody>().isKinematic = false;
			return;
		}
		if (current_state == 8){
			GameObject.Find("TutIcon_Arrow").GetComponent<Rigidbody>().isKinematic = false;
			return;
		}
		if (current_state == 12){
			GameObject.Find("TutIcon_Finish").GetComponent<Rigidbody>().isKinematic = false;
			return;
		}
		}
	}
	void FixedUpdate () {
		if (current_state != old_state){
			// Example: going from step 3 to step 4 shows Tutorial4, hides Tutorial3, starts
			// TutorialObject4's animator and sets kill_me on TutorialObject3. Each lookup is
			// guarded, so missing numbers are skipped.
			if (GameObject.Find("Tutorial"+current_state.ToString())){
				GameObject.Find("Tutorial"+current_state.ToString()).GetComponent<Animator>().Play("TutorialTooltipShow");
			}
			if (GameObject.Find("Tutorial"+old_state.ToString())){
				GameObject.Find("Tutorial"+old_state.ToString()).GetComponent<Animator>().Play("TutorialTooltipHide");
			}
			if (GameObject.Find("TutorialObject"+current_state.ToString())){
				GameObject.Find("TutorialObject"+current_state.ToString()).GetComponent<Animator>().enabled = true;
			}
			if (GameObject.Find("TutorialObject"+old_state.ToString())){
				GameObject.Find("TutorialObject"+old_state.ToString()).GetComponent<TutorialObjectStopBlink>().kill_me = true;
			}
			old_state = current_state;
		}
	}
}
