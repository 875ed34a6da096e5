/*
 * Holds public pause flags and a pause_transform reference; Start, Update and PauseButton have
 * empty bodies, so this component changes nothing by itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PauseMenu : MonoBehaviour {

	public bool paused =false;
	public bool pause_block=false;
    public bool time_block=false;
    public bool called_by_button=false;

    public Transform pause_transform;
    private float check_time=0;

    // Use this for initialization
    void Start () 
	{
		
	}
	

	void Update () 
	{

    }


    public void PauseButton()
        {



        }


}
