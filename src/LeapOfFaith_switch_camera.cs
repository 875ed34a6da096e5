/*
 * Sets the main camera's follow target for this level. Pressing LookDown while the in-game menu is
 * hidden points it at the ground, and releasing LookDown points it back at the climber. Once the
 * climber falls, it locks onto the body and removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeapOfFaith_switch_camera : MonoBehaviour
{
    public GameObject climber_body;
    public GameObject ground;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		//special condition for this level only
        if(GetComponent<Movement>().climber_fell)
        {
            GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().target_climber = climber_body;
            // Removing the component stops its Update, so LookDown can no longer move the camera
            // away from the fallen body.
            Destroy(this, 0);
        }
        else
        {
            //look down holding down
            if (GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIHiddenPreview") && Input.GetButtonDown("LookDown") && !GetComponent<InGameMenuControl>().menu_open)
            {
                // Only the press frame is checked, and the animator must be in its hidden state,
                // so pressing during a menu animation is ignored.
                GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().target_climber = ground;
            }

            //remove lookdown
            if (Input.GetButtonUp("LookDown") && !GetComponent<InGameMenuControl>().menu_open)
            {
                // The release is only acted on while the menu is closed.
                GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().target_climber = climber_body;
            }
        }
	}
}
