/*
 * Once targetObject's Animator is enabled and this object's own Animator reaches the WaitAndRepeat
 * state, stops that Animator and removes this component.
 */
using UnityEngine;


public class PartStopBlink : MonoBehaviour {
    

    public Transform targetObject;

    void FixedUpdate()
    {
        if (targetObject.GetComponent<Animator>().enabled == true)
        {
            if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("WaitAndRepeat"))
            {
                gameObject.GetComponent<Animator>().enabled = false;
                Destroy(this, 0);
            }
        }

    }


}
