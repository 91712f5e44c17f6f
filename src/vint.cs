using UnityEngine;

[System.Serializable]
public class vint : MonoBehaviour {


	public float speedVint = 1f;
	
	void FixedUpdate () {
	
	// The yaw in degrees tracks vremya directly, scaled by speedVint.
	float v = (float)(TimeNow.vremya * speedVint);
    var angles = transform.eulerAngles;
    angles.y = v;
    transform.eulerAngles = angles;

	
 }
}
