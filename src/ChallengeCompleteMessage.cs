/*
 * Button handler that hides the finished-challenges board and plays the unlocked board's backwards
 * proceed animation. Under controller mode it focuses that board's close button, then it removes
 * this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChallengeCompleteMessage : MonoBehaviour {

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
GameObject.Find("ChallengesFinishedBoard").GetComponent <Animator>().Play("CareerUIHidePreview");
GameObject.Find("ChallengesUnlockedBoard").GetComponent <Animator>().Play("CareerUIProceedBackwards");
if(ControllerControlClass.controller_mode == true){
	EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(GameObject.Find("CHUnlockedBoard_Button_Close"));
} 
Destroy(this, 0);
}


}
