/*
 * Shows and hides the credits board through animator states, swapping it with the main menu's top
 * and bottom bars, and in controller mode moves focus between the credits entry button and the
 * board's close button. The other two methods open the configured home and Twitter addresses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CreditsBoard : MonoBehaviour {

	public string home_url="empty";
	public string twitter_url="empty";
	void Start () {
	}
	public void ButtonHome(){
		Application.OpenURL(home_url);
	}
	public void ButtonTwitter(){
		Application.OpenURL(twitter_url);
	}
	public void ButtonClose(){
		// Acts only once the show animation has settled in CareerUIShownPreview, so a press
		// mid-transition is ignored.
		if(gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
			gameObject.GetComponent<Animator>().Play("CareerUIProceed");
			GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIShow");
			GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Show");
			if(ControllerControlClass.controller_mode){
				EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Menu_Credits_Button"));
			}
		}
	}
	public void ButtonShow(){
		if(GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShown")){
			gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
			GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIHide");
			GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Hide");
			if(ControllerControlClass.controller_mode){
				EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CreditsBoard_Button_Close"));
			}
		}
	}
}
