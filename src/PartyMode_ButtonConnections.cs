/*
 * Keeps this button's left and right controller navigation aimed at whichever of two buttons fits
 * the current menu state. Each frame in controller mode it reads the Animator on the object named
 * PartyMode_Enter. While that Animator is in CareerUIShownEnter, any left or right link to
 * OtherButton is moved to EnterButton; otherwise links to EnterButton are moved back to
 * OtherButton. Links aimed at any other button are left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyMode_ButtonConnections : MonoBehaviour {

    public GameObject EnterButton;
    public GameObject OtherButton;

	void Start () {
	    
	}


    void Update()
    {
        if (ControllerControlClass.controller_mode)
        {
            if (GameObject.Find("PartyMode_Enter").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownEnter"))
            {
                // Navigation is a struct, so this is a copy, and the edits only take effect once
                // it is assigned back to the Button.
                Navigation temp_nav = gameObject.GetComponent<Button>().navigation;
                if (temp_nav.selectOnRight == OtherButton.GetComponent<Button>())
                {
                    temp_nav.selectOnRight = EnterButton.GetComponent<Button>();
                }
                if (temp_nav.selectOnLeft == OtherButton.GetComponent<Button>())
                {
                    temp_nav.selectOnLeft = EnterButton.GetComponent<Button>();
                }

                gameObject.GetComponent<Button>().navigation = temp_nav;

            }

            else
            {
                Navigation temp_nav = gameObject.GetComponent<Button>().navigation;
                if (temp_nav.selectOnRight == EnterButton.GetComponent<Button>())
                {
                    temp_nav.selectOnRight = OtherButton.GetComponent<Button>();
                }
                if (temp_nav.selectOnLeft == EnterButton.GetComponent<Button>())
                {
                    temp_nav.selectOnLeft = OtherButton.GetComponent<Button>();
                }

                gameObject.GetComponent<Button>().navigation = temp_nav;

            }
        }

    }
}
