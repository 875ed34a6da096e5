/*
 * Spawns a random prefab from object_pool, at a random rotation, whenever spawn_time drops below
 * zero; spawn_time falls by intensity each fixed step, so at 0.01 that is roughly every 100 steps.
 */
using UnityEngine;

public class DropItems : MonoBehaviour {

	public GameObject[] object_pool;
	public int lenght = 20;
	public int width = 5;
	
	public float intensity = 0.01f;
	private float spawn_time = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		spawn_time -= intensity;

		if (spawn_time < 0){
			spawn_time = 1;
			// With lenght 20 and width 5 the integer offsets span -10 to 9 on x and -2 to 2 on z,
			// because Random.Range with ints excludes its maximum.
			Instantiate(object_pool[Random.Range(0,object_pool.Length)], new Vector3(gameObject.transform.position.x-(lenght/2) + Random.Range(0,lenght),gameObject.transform.position.y,gameObject.transform.position.z-(width/2) + Random.Range(0,width)),Random.rotation);
		}


	}
}
