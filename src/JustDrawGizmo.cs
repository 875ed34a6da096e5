using UnityEngine;

/// <summary>
/// A marker only: it draws its scaled bounds as a red cube when selected in the editor.
/// </summary>
public class JustDrawGizmo : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
        Gizmos.DrawCube(transform.position, transform.lossyScale);
    }
}
