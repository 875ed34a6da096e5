/*
 * While the object named B1 is inside this trigger, each physics step pushes H, H1, H2, L1 and L2
 * along this object's up direction. B1 itself gets no push. The flag is set on enter and cleared
 * on exit.
 */
using UnityEngine;

public class Turbine : MonoBehaviour {

	public bool affected;
	GameObject Head;
	GameObject Hand1;
	GameObject Hand2;
	GameObject Leg1;
	GameObject Leg2;

	// Use this for initialization
	void Start () {
		Head = GameObject.Find("H");
		Hand1 = GameObject.Find("H1");
		Hand2 = GameObject.Find("H2");
		Leg1 = GameObject.Find("L1");
		Leg2 = GameObject.Find("L2");
	}
	
	void FixedUpdate () {
		if (affected){
			// The force of 50 is reapplied every step, so the lift continues for as long as B1
			// stays inside.
			Head.GetComponent<Rigidbody>().AddForce(transform.up*50);
			Hand1.GetComponent<Rigidbody>().AddForce(transform.up*50);
			Hand2.GetComponent<Rigidbody>().AddForce(transform.up*50);
			Leg1.GetComponent<Rigidbody>().AddForce(transform.up*50);
			Leg2.GetComponent<Rigidbody>().AddForce(transform.up*50);
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "B1"){
			affected = true;
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.name == "B1"){
			affected = false;
		}
	}
}
