using UnityEngine;

/// <summary>
/// On "Main Camera": moves the camera's x and y toward target_climber at my_speed, keeping its z.
/// The camera never goes below bot_limit nor right of right_limit; a level that sets no limits is
/// not clamped.
/// </summary>
public class SmoothFollowScript : MonoBehaviour {

	public GameObject target_climber;
	public float my_speed = 2f;
	public float bot_limit = -Mathf.Infinity;
	public float right_limit = Mathf.Infinity;

	void LateUpdate () {
		if (target_climber == null){
			return;
		}
		Vector3 goal = new Vector3(target_climber.transform.position.x, target_climber.transform.position.y, transform.position.z);
		Vector3 next = Vector3.Lerp(transform.position, goal, my_speed * Time.deltaTime);
		if (next.y < bot_limit){
			next.y = bot_limit;
		}
		if (next.x > right_limit){
			next.x = right_limit;
		}
		transform.position = next;
	}
}
