/*
 * Spins this object about its vertical axis by speedVint degrees for each unit of the shared
 * TimeNow clock.
 */
using UnityEngine;

[System.Serializable]
public class vint : MonoBehaviour {


	public float speedVint = 1f;
	
	void FixedUpdate () {
	
    var angles = transform.eulerAngles;
    angles.y = (float)(TimeNow.vremya * speedVint);
    transform.eulerAngles = angles;

	
 }
}
