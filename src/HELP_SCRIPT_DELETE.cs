using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This has no behaviour, so attaching it changes nothing.
/// </summary>
public class HELP_SCRIPT_DELETE : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
