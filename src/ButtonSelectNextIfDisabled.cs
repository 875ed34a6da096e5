/*
 * Handles controller focus on a non-interactable button. By default, when controller mode is on
 * and focus lands on this button while it is disabled, the selection is cleared and moved to
 * target_object. With is_special set, the button keeps focus instead and is tinted with button_red
 * from the Main Camera's ControllerControlClass while it is selected and disabled, and white
 * otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonSelectNextIfDisabled : MonoBehaviour, ISelectHandler {

public GameObject target_object;
public GameObject target_object_shadow;
public bool is_special = false;

// Use this for initialization
void Start ()
{
}

void FixedUpdate()
{
	if(is_special){
		if(ControllerControlClass.controller_mode == true){
			if(gameObject.GetComponent <Button>().interactable == false){
				if(EventSystem.current.GetComponent <EventSystem>().currentSelectedGameObject == gameObject){
					// When controller mode is off, the tint is left as it is.
					gameObject.GetComponent <Image>().color = GameObject.Find("Main Camera").GetComponent <ControllerControlClass> ().button_red;
				} else {
					gameObject.GetComponent <Image>().color = Color.white;
				}
			} else {
				gameObject.GetComponent <Image>().color = Color.white;
			}
		}
	} else {
		if(gameObject.GetComponent <Button>().interactable == false){
			if(ControllerControlClass.controller_mode == true){
				if(EventSystem.current.GetComponent <EventSystem>().currentSelectedGameObject == gameObject){
					EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(null);
					EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(target_object);
				}
			}
		}
	} 
}

public void OnSelect (BaseEventData eventData){
	if(is_special == false){
		if(gameObject.GetComponent <Button>().interactable == false){
			if(ControllerControlClass.controller_mode == true){
			}	
		}
	}
}

}
