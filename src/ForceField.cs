/*
 * Pushes every rigidbody inside this trigger with a constant force on each physics step while
 * force_enabled is set. The trigger enter and exit callbacks keep the target list up to date.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForceField : MonoBehaviour
{
    public List<Transform> targets;
    public Vector3 force_dir;
    public bool force_enabled;

	// Use this for initialization
	void Start ()
    {
        // Any list set in the inspector is replaced by an empty one.
        targets = new List<Transform>();
	}
	
	void FixedUpdate ()
    {
        if(force_enabled)
        {
            foreach(Transform rig in targets)
            {
                // Skips destroyed entries, and colliders whose Rigidbody sits on a parent rather
                // than on their own transform.
                if(rig && rig.GetComponent<Rigidbody>())
                {
                    rig.GetComponent<Rigidbody>().AddForce(force_dir);
                }
            }
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.attachedRigidbody)
        {
            // Each collider adds its own entry, so a body with two colliders is listed and pushed
            // twice. Remove takes out one entry per exit.
            targets.Add(other.transform);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody)
        {
            targets.Remove(other.transform);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        Gizmos.DrawCube(transform.position, transform.lossyScale);
    }
}
