using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The one-time intro board of the character screen, shown while "character_message_played" is 0.
/// </summary>
public class CharacterMessage : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt("character_message_played") == 0){
			gameObject.GetComponent<Animator>().Play("CareerUIShownPreview");
			GameObject.Find("Character_EverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
		} else {
			Destroy(gameObject, 0);
		}
	}

	public void PressedOK () {
		gameObject.GetComponent<Animator>().Play("CareerUIProceed");
		GameObject.Find("Character_EverythingElse").GetComponent<Animator>().Play("CareerUIShow");
		if (ControllerControlClass.controller_mode){
			EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Character_Customization_Button_Menu"));
		}
	}

	void FixedUpdate () {
		// The flag is stored once the closing animation is over, as the other intro boards do.
		if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
			PlayerPrefs.SetInt("character_message_played", 1);
			Destroy(gameObject, 0);
		}
	}
}
