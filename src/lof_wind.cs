/*
 * Shows the level's wind on the scene's wind signs and applies that wind to the climber once he
 * falls. Start hides the arrow pair for the other direction along X and writes the magnitude,
 * rounded to one decimal, to the text and its shadow. Update polls climber_fell on the Main
 * Camera's Movement, and once it is true gives each listed body part a ConstantForce of
 * level_force, then removes this component.
 */
using UnityEngine;

public class lof_wind : MonoBehaviour {
    public Transform[] body_parts;

    public Vector3 level_force;
    
	void Start () {    
       
        // Zero or negative X takes the else branch, which hides the Arrow1 pair instead.
        if(level_force.x > 0)
        {
            GameObject.Find("WindTextArrow2").SetActive(false);
            GameObject.Find("WindTextArrow2Shadow").SetActive(false);
            GameObject.Find("WindText").GetComponent<TextMesh>().text = (Mathf.Round(level_force.x * 10) / 10).ToString();
            GameObject.Find("WindTextShadow").GetComponent<TextMesh>().text = (Mathf.Round(level_force.x * 10) / 10).ToString();
        }
        else
        {
            GameObject.Find("WindTextArrow1").SetActive(false);
            GameObject.Find("WindTextArrow1Shadow").SetActive(false);
            // Multiplying by -10 makes the shown value positive; for example, x = -2.34 gives
            // 23.4, which rounds to 23 and shows 2.3.
            GameObject.Find("WindText").GetComponent<TextMesh>().text = (Mathf.Round(level_force.x * -10) / 10).ToString();
            GameObject.Find("WindTextShadow").GetComponent<TextMesh>().text = (Mathf.Round(level_force.x * -10) / 10).ToString();
        }        
	}
	
	void Update () {
        //once he fell - apply wind
	    if(GameObject.Find("Main Camera").GetComponent<Movement>().climber_fell == true)
        {
            foreach (Transform part in body_parts)
            {
                // Each part gets a fresh ConstantForce, and the component is destroyed right
                // after, so the force is added only once.
                part.gameObject.AddComponent<ConstantForce>().force = level_force;
            }
            Destroy(this, 0);
        }
	}
}
