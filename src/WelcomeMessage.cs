/*
 * Shows a one-time welcome panel in place of the top and bottom menus, remembered through the
 * welcome_message_played PlayerPrefs key. Start either shows the panel and hides both menus, or,
 * if the key is set, removes the panel and unlocks achievement 18. PressedOK starts the proceed
 * animation, brings both menus back and unlocks the achievement. FixedUpdate then waits for the
 * CareerUIProceeded state before saving the key and destroying the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WelcomeMessage : MonoBehaviour {

	void Start () {
        // GetInt returns 0 for a key that was never saved, so a first run shows the panel.
        if (PlayerPrefs.GetInt("welcome_message_played") == 0)
        {
            gameObject.GetComponent<Animator>().Play("CareerUIShownPreview");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Hidden");
        }
        else
        {
            Destroy(gameObject, 0);
            GameAchievements.Achievements_unlock(18);
        }
	}

    public void PressedOK ()
    {
        gameObject.GetComponent<Animator>().Play("CareerUIProceed");

        GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIShow");
        GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Show");
        GameAchievements.Achievements_unlock(18);
        if (ControllerControlClass.controller_mode)
        {
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Menu_Story_Button"));
        }
    }

    void FixedUpdate()
    {
        if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded"))
        {
            PlayerPrefs.SetInt("welcome_message_played", 1);
            Destroy(gameObject, 0);
        }
    }


}
