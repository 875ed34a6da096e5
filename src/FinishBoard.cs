/*
 * Drives the career finish board through its Animators. One call shows the unlock message. The
 * other hides it, brings back the career menu and replays the current stage's text. Every object
 * is looked up by name at call time.
 */
using UnityEngine;
using UnityEngine.EventSystems;					

public class FinishBoard : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ShowUnlockMessage()
    {      
        GameObject.Find("CareerFinishBoard").GetComponent<Animator>().Play("CareerUIProceedBackwards");
    }

    public void CloseUnlockMessage()
    {
        GameObject.Find("CareerFinishBoard").GetComponent<Animator>().Play("CareerUIHidePreview");
        GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIShow");
        GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIShowEnter");
        // The object name is built from the stage number, so stage 2 gives "Stage2_text".
        GameObject.Find("Stage" + Level_selection.current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text");

        // In controller mode, focus moves to StoryEnter so the gamepad has a selected button.
        if (ControllerControlClass.controller_mode)
        {
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("StoryEnter"));
        }
    }
}
