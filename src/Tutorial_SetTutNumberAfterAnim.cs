/*
 * Waits until something enables this object's Animator, then sets tutorial_manager_object's
 * Tutorial_Control step to set_tutorial_value_to once and removes itself.
 */
using UnityEngine;

public class Tutorial_SetTutNumberAfterAnim : MonoBehaviour {

	public GameObject tutorial_manager_object;
	public int set_tutorial_value_to;

	void Start () {
	}

	void Update () {
		if (gameObject.GetComponent<Animator>().enabled){
			tutorial_manager_object.GetComponent<Tutorial_Control>().current_state = set_tutorial_value_to;
			Destroy(this,0);
		}
	}
}
