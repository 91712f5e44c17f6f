/*
 * Switches to full screen at the desktop resolution and hides the cursor. After that it closes the
 * application on mouse movement, a click on this object, any key press other than Space, or loss
 * of focus.
 */
using UnityEngine;

[System.Serializable]
public class quit : MonoBehaviour {

	public float rotationX = 0;
	public float rotationY = 0;
	public bool focus = true;
	
	void Start () {
	
		var resX = Screen.currentResolution.width;
		var resY = Screen.currentResolution.height;
		
        Screen.SetResolution (resX, resY, true);
		
		Screen.showCursor = false;
	}
	

	void Update () {
		// The mouse deltas accumulate, so any movement on either axis closes the program.
		rotationX += Input.GetAxis("Mouse X");
		rotationY += Input.GetAxis("Mouse Y");  
    	
    	if(rotationX != 0 || rotationY != 0) Application.Quit();
    		
		// Space is exempt here because reclama decides what Space does.
		if(Input.anyKeyDown && !Input.GetKey(KeyCode.Space)) Application.Quit();	
		
		if(!focus) Application.Quit();	
	}
	
	
	void OnMouseDown () {
	Application.Quit();	
	}
	
	void OnApplicationFocus(bool newFocus) {
  	focus = newFocus;
	}
	
		
}
