/*
 * Shows a one-time intro message on the challenges screen. Start plays the message and hides the
 * rest of the UI when the challenges_message_played pref is 0, which includes a pref that was
 * never set; otherwise it destroys the message at once. PressedOK plays the proceed animation and
 * restores the UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChallengesMessage : MonoBehaviour {

// Use this for initialization
void Start ()
{
	if(PlayerPrefs.GetInt("challenges_message_played") == 0){
		gameObject.GetComponent <Animator>().Play("CareerUIShownPreview");
		GameObject.Find("ChallengesEverythingElse").GetComponent <Animator>().Play("CareerUIHidden");
		GameObject.Find("ChallengesEnterParent").GetComponent <Animator>().Play("CareerUIHiddenEnter");
		GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIHiddenPreview");
	} else {
		Destroy(gameObject,0);
	}
}

public void PressedOK()
{
gameObject.GetComponent <Animator>().Play("CareerUIProceed");
GameObject.Find("ChallengesEverythingElse").GetComponent <Animator>().Play("CareerUIShow");
GameObject.Find("ChallengesEnterParent").GetComponent <Animator>().Play("CareerUIShowEnter");
GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIShowPreview");
	if(ControllerControlClass.controller_mode == true){
		EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(GameObject.Find("Challenges_Button_Menu"));
	}
}

void FixedUpdate ()
{
	// Because this waits for CareerUIProceeded, the flag is saved only after the proceed animation
	// finishes, so leaving before then shows the message again next time.
	if(gameObject.GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded")){
		PlayerPrefs.SetInt("challenges_message_played", 1);
		Destroy(gameObject, 0);
	}
}

}
