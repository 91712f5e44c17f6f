/*
 * Seeds the saved version keys and restores the saved quality level. It then either loads the
 * "Earth" scene or, when the stored server version is higher than the installed one, shows a
 * centred window offering a download or a skip.
 */
using UnityEngine;

[System.Serializable]
public class Loader : MonoBehaviour {
	
	public Texture2D pictures;
	public Rect windowRect;
	
	void Start () {
		// Both keys default to 5 on first run, so the prompt stays hidden until reclama stores a
		// higher VersionINT.
		if(PlayerPrefs.GetFloat("Version") > 0) {} else PlayerPrefs.SetFloat("Version", 5);
		if(PlayerPrefs.GetFloat("VersionINT") > 0){} else PlayerPrefs.SetFloat("VersionINT", 5);
		if(PlayerPrefs.GetFloat("qual") > 0)
			{
		 	var qual = PlayerPrefs.GetFloat("qual");
			
			if(qual == 0)QualitySettings.currentLevel = QualityLevel.Fastest;
			if(qual == 1)QualitySettings.currentLevel = QualityLevel.Fast;
			if(qual == 2)QualitySettings.currentLevel = QualityLevel.Simple;
			if(qual == 3)QualitySettings.currentLevel = QualityLevel.Good;
			if(qual == 4)QualitySettings.currentLevel = QualityLevel.Beautiful;
			if(qual == 5)QualitySettings.currentLevel = QualityLevel.Fantastic;
			}
	}
	
	
	

	
	void Update () {
		// This runs every frame and recentres the window, overriding any new position GUI.Window
		// hands back.
		windowRect = new Rect (Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200);
	}
	
	
	void OnGUI () {
		        		        	
        GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height),  pictures);
        	 
		if(PlayerPrefs.GetFloat("VersionINT") > PlayerPrefs.GetFloat("Version")) windowRect = GUI.Window (0, windowRect, WindowFunction, "There is a new version!"); else Application.LoadLevel("Earth");
	}
	
	void  WindowFunction (int windowID)
	{
	
		if (GUI.Button(new Rect (50, 50, 100, 30), "Download :)"))
		{
		Application.OpenURL ("http://www.studio.example/images/files/EarthVSsetup.exe");
		// Copying VersionINT into Version makes the OnGUI comparison false, so the prompt does not
		// come back on later launches.
		PlayerPrefs.SetFloat("Version", PlayerPrefs.GetFloat("VersionINT"));
		Application.Quit();
		
		}
		
		
		if (GUI.Button(new Rect (50, 100, 100, 30), "Skip version :("))
		{
		
		PlayerPrefs.SetFloat("Version", PlayerPrefs.GetFloat("VersionINT"));
		Application.LoadLevel ("Earth");
		
		}

    }
	
}
