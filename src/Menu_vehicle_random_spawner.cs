/*
 * Randomly spawns copies of a vehicle prefab in the menu, each at a random entry from spawn_values
 * with a small position jitter.
 */
using UnityEngine;

public class Menu_vehicle_random_spawner : MonoBehaviour
{
    public GameObject my_vehicle;
    public int my_random_int;
    /// <summary>
    /// x, y and z give a base position, and w gives a fraction of a full turn about the y axis (w
    /// 0.25 gives 90 degrees). The array needs at least one entry.
    /// </summary>
    public Vector4[] spawn_values;
    void Start()
    {

    }
    void FixedUpdate()
    {
        my_random_int = Random.Range(0, 200);
        // The int Random.Range excludes its maximum, so values run from 0 to 199 and only 198 or
        // 199 pass: a 1 in 100 chance each physics step.
        if (my_random_int >= 198)
        {
            int my_index = Random.Range(0, spawn_values.Length);
            GameObject my_new_vehicle = Instantiate(my_vehicle, this.transform.position, Quaternion.identity);
            my_new_vehicle.transform.eulerAngles = new Vector3(0, spawn_values[my_index].w * 360, 0);
            my_new_vehicle.transform.position = new Vector3(spawn_values[my_index].x + Random.Range(-5f, 5f), spawn_values[my_index].y + Random.Range(-2.5f, 2.5f), spawn_values[my_index].z + Random.Range(-5f, 5f));
        }
    }
}
