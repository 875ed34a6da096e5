/*
 * Aims the credits camera from the mouse offset to screen centre, at one degree per 200 pixels
 * around (327.5, 14.6, 320.5). It then clamps the angles, which are read back in the range 0 to
 * 360.
 */
using UnityEngine;

public class CameraCreditsRotation : MonoBehaviour {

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
// For example, a mouse 400 pixels above centre gives pitch 327.5 - 2 = 325.5, inside the 322.5 to
// 332.5 range.
gameObject.transform.eulerAngles = new Vector3(-mousePos.y/200 + 327.5f,14.60016f + mousePos.x/200 , 320.5f);

if(gameObject.transform.eulerAngles.x > 332.5){
if(gameObject.transform.eulerAngles.x < 360){
	gameObject.transform.eulerAngles = new Vector3(332.5F,gameObject.transform.eulerAngles.y , 320.5f);}
}
if(gameObject.transform.eulerAngles.x < 360){
if(gameObject.transform.eulerAngles.x > 332.5){
	gameObject.transform.eulerAngles = new Vector3(332.5F,gameObject.transform.eulerAngles.y , 320.5f);}
}

// Together, this check and the next one lift any pitch below 322.5 to 322.5.
if(gameObject.transform.eulerAngles.x < 190){
if(gameObject.transform.eulerAngles.x >= 0 ){
	gameObject.transform.eulerAngles = new Vector3(322.5F,gameObject.transform.eulerAngles.y , 320.5f);}
}

if(gameObject.transform.eulerAngles.x < 322.5){
if(gameObject.transform.eulerAngles.x > 190){
	gameObject.transform.eulerAngles = new Vector3(322.5F,gameObject.transform.eulerAngles.y , 320.5f);}
}

// Yaw between 19.5 and 199.5 is capped at 19.5.
if(gameObject.transform.eulerAngles.y > 19.5){
if(gameObject.transform.eulerAngles.y < 199.5){
	gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,19.5f , 320.5F);}
}
}
}
