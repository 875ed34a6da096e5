/*
 * After a collision with an object tagged hit_tag, each fixed step gives the children their own
 * rigidbodies with this object's velocity and unparents them, then destroys the object once no
 * children remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BreakObjectOnContactTag : MonoBehaviour {

public string hit_tag = "empty";
public bool broken = false;

// Use this for initialization
void Start ()
{
}

void FixedUpdate()
{
	if(broken){
		if(gameObject.transform.childCount == 0){
			Destroy(gameObject, 0);
		} else {
			foreach (Transform child in gameObject.transform){
				child.gameObject.AddComponent <Rigidbody>();
				// Requires a Rigidbody on this object to copy the velocity from.
				child.gameObject.GetComponent <Rigidbody> ().velocity = gameObject.GetComponent <Rigidbody> ().velocity;
				child.parent = null;
			}
		}
	}
}

void OnCollisionEnter (Collision other)
{
    if (other.gameObject.tag == hit_tag)
    {
		if(broken == false){
			broken = true;
		}
	}
}

}
