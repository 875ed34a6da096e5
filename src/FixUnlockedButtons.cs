/*
 * Watches this object's Button for a change from not interactable to interactable, then turns the
 * Button component off and on once. my_switch remembers that the button was last seen not
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixUnlockedButtons : MonoBehaviour
{
    bool my_switch;
   
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (my_switch)
        {
            if (this.gameObject.GetComponent<Button>().interactable)
            {
                // Clearing the switch first makes the off/on cycle run once per change, not every
                // frame.
                my_switch = false;
                this.gameObject.GetComponent<Button>().enabled = false;
                this.gameObject.GetComponent<Button>().enabled = true;
            }
        }
        else
        {
            if (!this.gameObject.GetComponent<Button>().interactable)
            {
                my_switch = true;
            }
        }  
	}
}
