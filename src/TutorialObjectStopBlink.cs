/*
 * Once kill_me is set, which Tutorial_Control does, waits for the animator to reach WaitAndRepeat,
 * then stops the animator and removes this component, freezing the blink at that state.
 */
using UnityEngine;

public class TutorialObjectStopBlink : MonoBehaviour {

	public bool kill_me;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		if (kill_me){
			if (this.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("WaitAndRepeat")){
				this.gameObject.GetComponent<Animator>().enabled = false;
				Destroy(this,0);
			}
		}
	}
}
