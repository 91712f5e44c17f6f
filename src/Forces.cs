/*
 * Pulls this rigidbody toward one of two target transforms. It flips between them at random times
 * and moves both targets to new random heights on each flip. Each physics step pushes along every
 * axis where the body sits more than 100 units from the active target, with half the force on the
 * vertical axis.
 */
using UnityEngine;

[System.Serializable]
public class Forces : MonoBehaviour {
	
public Transform target1; 
public Transform target2; 
public float forcenew = 1000;
public float timeTarget;
public int targ=1;

public object targetnew;
void Start () {
	}

 void FixedUpdate () {
 
 	if(Time.time < 1) transform.position = target1.position;
 
 	// timeTarget starts at 0, so the first flip happens after 120 s. Each flip sets timeTarget 10
 	// to 119 s ahead, so the next flip comes 130 to 239 s later.
 	if(Time.time > timeTarget+120)
 	{
 	timeTarget = Time.time + Random.Range(10, 120);
 	
 	targ = targ * -1;
 	
 	var height2 = 0 - Random.Range(-10000, 10000);
 	
    var position2 = target2.position;
    
	position2.y = height2;
	
	target2.position = position2;
	
	
	
	var height1 = 0 - Random.Range(-3000, 3000);
 	
	var position1 = target1.position;
    
	position1.y = height1;
	
	target1.position = position1;
	
	
	}
	
	
 
	// targ starts at 1 and changes sign on every flip, so positive selects target1 and negative
	// selects target2.
	if(targ > 0) targetnew = target1; else targetnew = target2;
	
	Transform targetTransform = (Transform)targetnew;
	
	if(transform.position.x > targetTransform.position.x + 100) rigidbody.AddForce (-forcenew * Time.deltaTime, 0, 0);
	if(transform.position.x < targetTransform.position.x - 100) rigidbody.AddForce (forcenew * Time.deltaTime, 0, 0);
	if(transform.position.y > targetTransform.position.y + 100) rigidbody.AddForce (0, -forcenew * Time.deltaTime/2, 0);
	if(transform.position.y < targetTransform.position.y - 100) rigidbody.AddForce (0, forcenew * Time.deltaTime/2, 0);
	if(transform.position.z > targetTransform.position.z + 100) rigidbody.AddForce (0, 0, -forcenew * Time.deltaTime);
	if(transform.position.z < targetTransform.position.z - 100) rigidbody.AddForce (0, 0, forcenew * Time.deltaTime);
	
 }


}
