/*
 * On the first collision only, enables this object's Animator and the target's, sets the named
 * bool on the target's Animator when a name is given, and makes each listed rigidbody
 * non-kinematic so physics takes over. The activated flag turns every later collision into a
 * no-op.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ActivateLever : MonoBehaviour {

public bool activated;
public GameObject target;
public string change_boolean_condition;
public List<GameObject> unfreeze_rigidbodyies = new List<GameObject>();

// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update () {

}

void OnCollisionEnter(Collision other)
{
	if(!activated){
		activated = true;
		gameObject.GetComponent <Animator> ().enabled = true;
		if(target != null){
			target.GetComponent <Animator> ().enabled = true;
		}
		if(!string.IsNullOrEmpty(change_boolean_condition)){
			target.GetComponent <Animator> ().SetBool(change_boolean_condition, true);
		}
		if(unfreeze_rigidbodyies.Count != 0){
			EnableRigidbodies();
		}
	}
}


void EnableRigidbodies()
{
	foreach(GameObject current in unfreeze_rigidbodyies){
		current.GetComponent <Rigidbody> ().isKinematic = false;
	}
}


void OnDrawGizmosSelected()
{
	Gizmos.color = new Color(1,0,0,0.5F);
}

}
