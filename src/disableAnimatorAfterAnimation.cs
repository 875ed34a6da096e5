/*
 * Waits for the object's Animator to be enabled, then for it to reach a state named end. At that
 * point it can add a Rigidbody with rigidbody_mass, and it removes both the Animator and itself.
 */
using UnityEngine;

public class disableAnimatorAfterAnimation : MonoBehaviour {

    bool wait_for_kill = false;
    public bool add_rigidbody = false;
    public int rigidbody_mass = 1;
	
	void FixedUpdate () {
        // The first check only arms the wait, so an Animator that starts disabled is ignored until
        // something enables it.
        if(!wait_for_kill)
        {
            if(gameObject.GetComponent<Animator>().enabled == true)
            {
                wait_for_kill = true;
            }
        }
        else if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("end"))
        {
            if(add_rigidbody)
            {
                gameObject.AddComponent<Rigidbody>().mass = rigidbody_mass;
            }
            Destroy(gameObject.GetComponent<Animator>(), 0);
            Destroy(this, 0);
        }
	}
}
