/*
 * Swings the camera's field of view between 50 - az and 50 + az along a sine of the shared TimeNow
 * clock.
 */
using UnityEngine;

[System.Serializable]
public class Zoom : MonoBehaviour {
public float az = 15;


 void FixedUpdate () {
 
 			
	
		camera.fieldOfView = 50+Mathf.Sin ((float)(TimeNow.vremya/100)) * az;
		
 }


}
