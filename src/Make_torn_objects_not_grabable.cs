using UnityEngine;

/// <summary>
/// Once this object's Rigidbody exists and is no longer kinematic, clears the tag on the object and
/// its direct children, then removes this component so the check stops.
/// </summary>
public class Make_torn_objects_not_grabable : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (gameObject.GetComponent<Rigidbody>() &&
            gameObject.GetComponent<Rigidbody>().isKinematic == false
            )
        {
            gameObject.tag = "Untagged";

            foreach (Transform child in gameObject.transform)
            {
                child.tag = "Untagged";
            }

            Destroy(this, 0f);
        }
	}
}
