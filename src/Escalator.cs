using UnityEngine;

/// <summary>
/// Moves this platform up, then diagonally, then right, and then teleports it back to
/// reference_spawn.
/// </summary>
public class Escalator : MonoBehaviour
{
    public Vector3 reference_spawn;
    public Vector3 reference_diagonal_start;
    public Vector3 reference_diagonal_end;
    public Vector3 reference_end;
    //0 means going up
    //1 means going diagonally
    //2 means going right
    public int current_state;//for now stored in a int

	// Use this for initialization
	void Start ()
    {
        // The starting leg is chosen from height alone. A position above reference_diagonal_end.y
        // matches no branch and keeps the inspector value.
        if (this.gameObject.transform.position.y < reference_diagonal_start.y)
        {
            current_state = 0;
        }
        else if(this.gameObject.transform.position.y < reference_diagonal_end.y)
        {
            current_state = 1;
        }
        else if (this.gameObject.transform.position.y == reference_diagonal_end.y)
        {
            current_state = 2;
        }
    }
	
	/// <summary>
	/// Translate uses local axes, so a rotated platform moves along its own up and right.
	/// </summary>
	void FixedUpdate ()
    {
        // These are separate ifs, not else-ifs, so a state change lets the next leg move in the
        // same tick.
        if(current_state == 0)//going up (to diagonal start)
        {
            this.gameObject.transform.Translate(0, 0.02f, 0);

            // The 0.05 snap radius is wider than one 0.02 step, so the target is not stepped past.
            if(Vector3.Distance(transform.position ,reference_diagonal_start) <= 0.05f)
            {
                transform.position = reference_diagonal_start;
                current_state = 1;
            }
        }

        if (current_state == 1)//going diagonally (to diagonal end)
        {
            this.gameObject.transform.Translate(0.02f, 0.02f, 0);

            if (Vector3.Distance(transform.position, reference_diagonal_end) <= 0.05f)
            {
                transform.position = reference_diagonal_end;
                current_state = 2;
            }
        }

        if (current_state == 2)//going to the right (to end) then to the start
        {
            this.gameObject.transform.Translate(0.02f, 0, 0);

            if (Vector3.Distance(transform.position, reference_end) <= 0.05f)
            {
                transform.position = reference_spawn;
                current_state = 0;
            }
        }
    }
}
