using UnityEngine;

/// <summary>
/// Measures the frame rate over fixed intervals and steps the quality level up or down from it,
/// storing the level in PlayerPrefs under "qual".
/// </summary>
[System.Serializable]
public class FPSCounter : MonoBehaviour
{
	//	What’s the interval we use for updating the FPS display? (in seconds.)
	public float updateInterval = 1.0F;
 
	
	private float accum; // FPS accumulated over the interval
	private int frames; // number of frames accumulated over the interval
	private float timeleft; // left time for the current interval
	private double lastSample; // the most cached, high-accuracy time
	private int gotIntervals;  //  have accumulated enough frames and time to be accurate in our FPS estimate?
	
	public int qual = 3;
	public int fpsM = 3;
	
	private static float fps = 15;
 
	void  Start()
	{
		timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
	}
 
	
	
	public float GetFPS()
	{
		return fps;
	}
	
	public bool HasFPS()
	
	{
		return gotIntervals > 2;
	}
	
	
	
	
	void  Update()
	{
		//	Accumulate how many frames, and the time elapsed. This will let us calculate the framerate.
		
		++frames;
 
		float newSample = Time.realtimeSinceStartup;
		double deltaTime = newSample - lastSample;
		lastSample = newSample;
		timeleft -= (float)deltaTime;
		// Adds up the per-frame rates, so the interval figure is a mean of instantaneous FPS
		// rather than frames divided by time.
		accum += 1.0F / (float)deltaTime;
		
		
		//	Interval ended - calculate the framerate, post it to the GUIText object, and start another interval.
		if (timeleft <= 0.0) 
		{
			float framerate = accum/frames;
			fps = framerate;
			
			guiText.text = "FPS " + fps.ToString("f2");
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
			
			//	We’re accurate now - note that for the benefit of other scripts.
			
			gotIntervals++;
			
			// The stored level replaces the in-memory one every interval, so the persisted value
			// is what gets adjusted.
			if(PlayerPrefs.GetFloat("qual") > 0) qual=(int)PlayerPrefs.GetFloat("qual");
			
			
			// fpsM counts intervals outside the 25–150 band, and fast and slow intervals share it.
			// After three of them the level moves one step and the count resets to 3.
			if(fps >150) fpsM--;
			if(fpsM<1) 
			{
			 qual++;
			 fpsM=3;
			} 
			
			
			if(fps <25) fpsM--;
			if(fpsM<1) {
			 qual--;
			 fpsM=3;
			}
			
			// Clamps the level to 1..5 before it is saved and applied.
			if(qual>5) qual=5;
			if(qual<1) qual=1;
			
			PlayerPrefs.SetFloat("qual", qual);
			
			if(qual == 0)QualitySettings.currentLevel = QualityLevel.Fastest;
			if(qual == 1)QualitySettings.currentLevel = QualityLevel.Fast;
			if(qual == 2)QualitySettings.currentLevel = QualityLevel.Simple;
			if(qual == 3)QualitySettings.currentLevel = QualityLevel.Good;
			if(qual == 4)QualitySettings.currentLevel = QualityLevel.Beautiful;
			if(qual == 5)QualitySettings.currentLevel = QualityLevel.Fantastic;
			
			
		}
	}
	
	
}
