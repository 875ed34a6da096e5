/*
 * Button handler that hides the unlocked-challenges board and brings back the challenge UI,
 * preview and enter button. Under controller mode it focuses the stage button named from
 * ChallengesScript's selected_stage, for example Challenges_Stage4_Button for stage 4, then it
 * removes this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChallengeUnlockMessage : MonoBehaviour {

// Use this for initialization
void Start () 
{
}

// Update is called once per frame
void Update ()
{
}
	
public void ButtonPressed()
{
GameObject.Find("ChallengesUnlockedBoard").GetComponent <Animator>().Play("CareerUIHidePreview");
GameObject.Find("ChallengesEverythingElse").GetComponent <Animator>().Play("CareerUIShow");
GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIProceedBackwards");
GameObject.Find("ChallengesEnterParent").GetComponent <Animator>().Play("CareerUIShowEnter");
if(ControllerControlClass.controller_mode == true){
	EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(GameObject.Find("Challenges_Stage" + GameObject.Find("Main Camera").GetComponent <ChallengesScript>().selected_stage.ToString() + "_Button"));
} 
Destroy(this, 0);
}


}
