/*
 * On the first trigger entry by a Player-tagged collider, adds a FixedJoint to that object that
 * binds it to to_be_grabbed's Rigidbody, then removes this component so the grab happens once.
 */
using UnityEngine;

public class connect_objects_with_fixedjoint : MonoBehaviour {

    public Transform to_be_grabbed;

    Transform to_be_grabbed_by;
    /// <summary>
    /// Blocks a second trigger entry that arrives before the deferred Destroy takes effect.
    /// </summary>
    bool s_activated = false;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !s_activated)
        {
            s_activated = true;
            to_be_grabbed_by = other.gameObject.transform;

            GrabObject();
        }
    }

    void GrabObject ()
    {
        to_be_grabbed_by.gameObject.AddComponent<FixedJoint>().connectedBody = to_be_grabbed.GetComponent<Rigidbody>();

        Destroy(this, 0);
    }
}
