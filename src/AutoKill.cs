/*
 * Destroys the object life_time seconds after Start, checked once a second, so removal may lag by
 * up to a second.
 */
using UnityEngine;

public class AutoKill : MonoBehaviour {

private float born_time;
public float life_time;
private float final_time;

// Use this for initialization
void Start () {
	born_time = Time.timeSinceLevelLoad;
	InvokeRepeating ("KillObject", 0, 1.0F);
	final_time = born_time + life_time;
}

void KillObject () {
	if(final_time <= Time.timeSinceLevelLoad){
		Destroy(gameObject, 0);
	}
}

}
