/*
 * Aims the menu camera from the mouse offset to screen centre, at one degree per 200 pixels around
 * yaw 43. Pitch is kept within 5 degrees of level and yaw between 38 and 48.
 */
using UnityEngine;

public class CameraMenuRotation : MonoBehaviour {

// Use this for initialization
void Start ()
{	
}

// Update is called once per frame
void Update () 
{
Vector3 mousePos = Input.mousePosition;
mousePos.x = mousePos.x - (Screen.width / 2);
mousePos.y = mousePos.y - (Screen.height / 2);
gameObject.transform.eulerAngles = new Vector3(-mousePos.y/200, 43f + mousePos.x/200  , 0F);

// Angles are read back in the range 0 to 360, so 150 separates positive pitch from negative pitch
// that has wrapped to just under 360.
if(gameObject.transform.eulerAngles.x > 5f){
if(gameObject.transform.eulerAngles.x < 150){
	gameObject.transform.eulerAngles = new Vector3(5F,gameObject.transform.eulerAngles.y , 0f);}
}
if(gameObject.transform.eulerAngles.x < 355f){
if(gameObject.transform.eulerAngles.x > 150){
	gameObject.transform.eulerAngles = new Vector3(355F,gameObject.transform.eulerAngles.y , 0);}
}

// For example, a mouse 1200 pixels right of centre gives yaw 43 + 6 = 49, which is capped to 48.
if(gameObject.transform.eulerAngles.y > 48f){
if(gameObject.transform.eulerAngles.y < 198){
	gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,48F , 0F);}
}

if(gameObject.transform.eulerAngles.y < 38f){
if(gameObject.transform.eulerAngles.y > 0){
	gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,38F , 0F);}
}

if(gameObject.transform.eulerAngles.y < 0){
if(gameObject.transform.eulerAngles.y > 198){
	gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,38F , 0F);}
}

}
}
