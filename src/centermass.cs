/*
 * Reassigns the rigidbody's centre of mass to the inspector-set pivot on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class centermass : MonoBehaviour {
public Vector3 pivot;
 
void FixedUpdate(){
    rigidbody.centerOfMass = pivot;
}

}
