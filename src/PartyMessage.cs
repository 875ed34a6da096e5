/*
 * Shows a one-time message on the first visit, hiding the minigame UI until OK is pressed, and
 * records in PlayerPrefs that it was shown once the closing animation finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PartyMessage: MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install shows the message; any other
        // stored value removes the message at once.
        if (PlayerPrefs.GetInt("party_message_played") == 0)
        {

            gameObject.GetComponent<Animator>().Play("CareerUIShownPreview");
            GameObject.Find("MinigamesEverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("MinigamesPlayers").GetComponent<Animator>().Play("MinigamesPlayerUIHidden");
        }
        else
        {

            Destroy(gameObject, 0);
        }
    }

    public void PressedOK()
    {
        gameObject.GetComponent<Animator>().Play("CareerUIProceed");
        GameObject.Find("MinigamesEverythingElse").GetComponent<Animator>().Play("CareerUIShow");
        GameObject.Find("MinigamesPlayers").GetComponent<Animator>().Play("MinigamesPlayerUIShow");
        if (ControllerControlClass.controller_mode)
        {
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Minigames_Button_Menu"));
        }

    }

    void FixedUpdate()
    {
        // The flag is saved only when the proceed animation reaches CareerUIProceeded, so leaving
        // before then shows the message again next time.
        if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIProceeded"))
        {
            PlayerPrefs.SetInt("party_message_played", 1);
            Destroy(gameObject, 0);
        }
    }


}
