/*
 * The first time a Player-tagged collider enters this trigger, sets tutorial_object's
 * Tutorial_Control step to set_tutorial_value and removes this component. In the editor, a
 * selected trigger is drawn as a translucent green box.
 */
using UnityEngine;

public class TutorialTriggerEnter : MonoBehaviour {

	public bool trigger_activated;
	public int set_tutorial_value;
	public GameObject tutorial_object;

	void Start () {
	}

	void Update () {
	}
	void OnTriggerEnter(Collider other){
		if ((other.tag == "Player")&&(!trigger_activated)){
			trigger_activated = true; 
			tutorial_object.GetComponent<Tutorial_Control>().current_state = set_tutorial_value;
			Destroy(this,0);
		}
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = new Color(0,1,0,0.5f);
		// The box size is lossyScale, which matches the world size of a unit-sized collider.
		Gizmos.DrawCube(transform.position, transform.lossyScale);
	}
}
