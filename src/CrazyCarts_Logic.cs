/*
 * Holds a level frozen until the player starts it. Once the in-game menu animator sits in
 * CareerUIHiddenPreview and LookDown is pressed with the menu closed, one Update forces the
 * character to fall, pins any held objects to the hands with breakable hinges, releases props and
 * thrusters to physics, applies the camera limits and removes this component, so the start
 * sequence runs once.
 */
using UnityEngine;

public class CrazyCarts_Logic : MonoBehaviour {

	public bool start_pressed=false;
	public int grab_break_force = 500;
	public Transform[] thruster_array;
	public Transform[] objects_array;
	public float bot_after_start=50;
	public float right_after_start=50;

	void Start () {
		// The public defaults of 50 are replaced by RightCornerPoint's position at load; the
		// camera receives them only after start.
		bot_after_start=GameObject.Find("RightCornerPoint").transform.position.y;
		right_after_start=GameObject.Find("RightCornerPoint").transform.position.x;
	}
	
	void Update () {
		if(start_pressed==false){
			if(GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIHiddenPreview")){
				if(Input.GetButtonDown("LookDown") && !GetComponent<InGameMenuControl>().menu_open){
					start_pressed=true;
				}
			}
		}
		if(start_pressed){
			GameObject.Find("Main Camera").GetComponent<Movement>().ForceFall();
			// grab object if any
			if(GameObject.Find("Main Camera").GetComponent<Movement>().Hand_1_critical_object != null){
				Transform held_object = GameObject.Find("Main Camera").GetComponent<Movement>().Hand_1_critical_object.transform;
				if(held_object!=null){
					// When the grabbed collider has no Rigidbody its parent's is used, so a child
					// collider of a physics object still anchors the joint.
					if(held_object.GetComponent<Rigidbody>()){
						// checked rigidbody
					}
					else{
						held_object = held_object.transform.parent;
					}
					// The joint breaks under a force above grab_break_force, 500 by default.
					GameObject.Find("H1").AddComponent<HingeJoint>().connectedBody = held_object.GetComponent<Rigidbody>();
					GameObject.Find("H1").GetComponent<HingeJoint>().axis = new Vector3(1,1,1);
					GameObject.Find("H1").GetComponent<HingeJoint>().breakForce = grab_break_force;
				}
			}
			if(GameObject.Find("Main Camera").GetComponent<Movement>().Hand_2_critical_object != null){
				Transform held_object = GameObject.Find("Main Camera").GetComponent<Movement>().Hand_2_critical_object.transform;
				if(held_object!=null){
					if(held_object.GetComponent<Rigidbody>()){
						// checked rigidbody
					}
					else{
						held_object = held_object.transform.parent;
					}
					GameObject.Find("H2").AddComponent<HingeJoint>().connectedBody = held_object.GetComponent<Rigidbody>();
					GameObject.Find("H2").GetComponent<HingeJoint>().axis = new Vector3(1,1,1);
					GameObject.Find("H2").GetComponent<HingeJoint>().breakForce = grab_break_force;
				}
			
			}
			
			foreach(Transform prop in objects_array){
				if(prop==null){ continue;}
				prop.GetComponent<Rigidbody>().isKinematic = false;
			}
			
			foreach(Transform thruster in thruster_array){
				 thruster.GetComponent<Rigidbody>().isKinematic = false;
				 thruster.GetComponent<ThrusterConfig>().TurnOn();
			}
			GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().bot_limit= bot_after_start;
			GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().right_limit= right_after_start;
			// Removing the component stops Update, so the joints are added only once.
			Destroy(this, 0);
		}
	}
}
