/*
 * Shows a one-time tutorial board on Level_1, Level_2 and Level_3 and remembers in PlayerPrefs
 * that it was seen. On Level_1 it chooses the mouse or the gamepad version by whether any joystick
 * names are reported, and removes the other version's icons. OK or Cancel starts the proceed
 * animation. FixedUpdate waits for CareerUIProceeded, then sets that level's flag and destroys the
 * board. A board whose flag is already set destroys itself in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour {

	public Transform gamepad_1;
	public Transform gamepad_2;
	public Transform mouse_1;
	public Transform mouse_2;
	/// <summary>
	/// Remembers which Level_1 version was shown, so FixedUpdate saves the matching flag.
	/// </summary>
	bool is_mouse = true;

	void Start () {
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_1")){
			if (Input.GetJoystickNames().Length == 0){
				is_mouse = true;
				DestroyObject(gamepad_1.gameObject,0);
				DestroyObject(gamepad_2.gameObject,0);
				// GetInt gives 0 for a missing key, so the board shows on the first run.
				if (PlayerPrefs.GetInt("tutorial_mouse_message_played") == 0){
					gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
					// The board carries texts for both versions; only the matching pair is turned
					// on.
					gameObject.transform.Find("TutorialBoard-Text1_Shadow").GetComponent<Text>().enabled = true;
					gameObject.transform.Find("TutorialBoard-Text1").GetComponent<Text>().enabled = true;
				} else {
					Destroy(gameObject,0);
				}
			} else {
				is_mouse = false;
				DestroyObject(mouse_1.gameObject,0);
				DestroyObject(mouse_2.gameObject,0);
				if (PlayerPrefs.GetInt("tutorial_joystick_message_played") == 0){
					gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
					gameObject.transform.Find("TutorialBoard-Text2_Shadow").GetComponent<Text>().enabled = true;
					gameObject.transform.Find("TutorialBoard-Text2").GetComponent<Text>().enabled = true;
				} else {
					Destroy(gameObject,0);
				}
			}
		}
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_2")){
			if (PlayerPrefs.GetInt("tutorial_stage2_message_played") == 0){
				gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
			} else {
				Destroy(gameObject,0);
			}
		}
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_3")){
			if (PlayerPrefs.GetInt("tutorial_stage3_message_played") == 0){
				gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
			} else {
				Destroy(gameObject,0);
			}
		}		
	}

	public void PressedOK(){
		gameObject.GetComponent<Animator>().Play("CareerUIProceed");
		if (ControllerControlClass.controller_mode){
		// Clears the controller selection so no button stays focused while the board leaves.
		EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
		}
	}

	void FixedUpdate () {
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_1")){
			if (is_mouse == true){
				// The flag is saved only when the animation reaches its end state, so leaving the
				// level before that shows the board again next time.
				if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
					PlayerPrefs.SetInt("tutorial_mouse_message_played",1);
					Destroy(gameObject,0);
				}
			} else {
				if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
					PlayerPrefs.SetInt("tutorial_joystick_message_played",1);
					Destroy(gameObject,0);
				}
			}
		}
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_2")){
			if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
				PlayerPrefs.SetInt("tutorial_stage2_message_played",1);
				Destroy(gameObject,0);
			}
		}
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_3")){
			if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
				PlayerPrefs.SetInt("tutorial_stage3_message_played",1);
				Destroy(gameObject,0);
			}
		}
	}
	void Update () {
		if (Input.GetButtonDown("Cancel")){
			// Cancel counts only while the board is fully shown, so presses during other animation
			// states do nothing.
			if (GameObject.Find("TutorialBoard").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
				PressedOK();
				return;
			}
		}
	}
}
