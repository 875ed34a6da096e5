/*
 * Keeps this object at the climber head's x and y every frame, while holding the z position it had
 * at Start.
 */
using UnityEngine;

public class MessageFollowHead : MonoBehaviour
{
    public GameObject climber_head;
    float pos_x;
    float pos_z;
    void Start()
    {
        pos_x = gameObject.transform.position.x;
        pos_z = gameObject.transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = new Vector3(climber_head.transform.position.x, climber_head.transform.position.y, pos_z);
    }
}
