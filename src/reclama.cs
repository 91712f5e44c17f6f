/*
 * Cycles through numbered advert images on a timer. The server supplies the advert count
 * reclOn_off and a version number, and the current index is saved under "ON" and used to fetch
 * each image pair. TimeRecl drives the cycle: a small corner image slides in from the right, then
 * a large centred image drops from the top. When the cycle wraps, the index advances and new
 * images load. While the large image shows, Space opens that advert's page and quits; at other
 * times Space just quits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class reclama : MonoBehaviour {

	public float TimeRecl = 540;
	public float TimeReklOn = 600;
	public int Version = 5;
	
	public Texture2D pictures;
	public Texture2D pictures1;
	
	public Rect positionpict = new Rect (-1000, -1000, 0, 0);
	public Rect positionpict2 = new Rect (-1000, -1000, 0, 0);
	
	public int Y1 = -500;
	public int Y2 = Screen.height - 2000;
	public int X3 = Screen.width + 2000;
	public int Yreal = -500;
	public int Y2real = Screen.height - 2000;
	public int X3real = Screen.width + 2000;
	public int reclOn_off;
	public string reclONUrl = "http://www.studio.example/images/files/php/earthvs3/reclon.php"; 
	public string VersONUrl = "http://www.studio.example/images/files/php/earthvs3/version.php";
		
		
		void Start () {
		
		
		// The index defaults to 1 on first run.
		if(PlayerPrefs.GetFloat("ON") > 0) {} else PlayerPrefs.SetFloat("ON", 1);
		
			StartCoroutine(getreclOn());
			StartCoroutine(getPicton());
			StartCoroutine(getVersion());
	}

	
	
	void FixedUpdate () {
	
	
	
	// Once the server's count is in, pulls the advert index back to 1 if the count is below it, and reloads its images.
	if(reclOn_off > 0 && PlayerPrefs.GetFloat("ON") > reclOn_off) {PlayerPrefs.SetFloat("ON", 1); StartCoroutine(getPicton());}
		
		
	TimeRecl += Time.deltaTime;	
			// TimeRecl starts at 540 and TimeReklOn is 600, so the corner image is targeted
			// on-screen from 60 s to 120 s after start. The server version is stored here for
			// Loader to compare on the next launch.
			if(TimeRecl > TimeReklOn && TimeRecl < TimeReklOn + 60) {
		
			X3 = Screen.width-150;
		
		PlayerPrefs.SetFloat("VersionINT", Version);
			
			
		} else X3 = Screen.width + 2000;
	
		// The large image targets y = 0 from 610 to 655 on the cycle timer, which falls inside the
		// corner image's window.
		if(TimeRecl > TimeReklOn+10 && TimeRecl < TimeReklOn + 55) {
		
		Y1 = 0;
		
		
		
		if (Input.GetKeyDown(KeyCode.Space) && reclOn_off > 0)
    	{
    	
    	Application.OpenURL("http://www.studio.example/images/files/php/earthvs3/image/"+PlayerPrefs.GetFloat("ON")+".php");
    	
		Application.Quit();
    	}
		
		} else 
		{
		if (Input.GetKeyDown(KeyCode.Space))Application.Quit();
		Y1 = -2000;
		}  
		
		// Past 680 the timer drops back to 300, so later cycles repeat every 380 s. The index
		// steps 1, 2, … up to reclOn_off and then back to 1.
		if(TimeRecl > 680) 
		{
		TimeRecl = 300;
		
		if(PlayerPrefs.GetFloat("ON") < reclOn_off)PlayerPrefs.SetFloat("ON", PlayerPrefs.GetFloat("ON") + 1); else PlayerPrefs.SetFloat("ON", 1);
		
		StartCoroutine(getPicton());
		
		
		}
	
	
	
	
	// Each step moves the drawn position by a deltaTime fraction of the remaining gap, which eases
	// it in. For example, from -500 toward 0 with a 0.02 s step it moves to -490. The int cast
	// truncates toward zero.
	Yreal = (int)(Yreal + (Y1 - Yreal) * Time.deltaTime);
	
	X3real = (int)(X3real + (X3 - X3real) * Time.deltaTime);
	
	positionpict = new Rect (Screen.width/2 - 175, Yreal, 350, 350);
	
	positionpict2 = new Rect (X3real, Screen.height - 180, 150, 150);
	
	}
	
	void OnGUI () {
	
	if(reclOn_off > 0)
	{
		GUI.DrawTexture(positionpict,  pictures);
		GUI.DrawTexture(positionpict2, pictures1);
	}
	}
	
	
	IEnumerator getreclOn() {
	
     var hs_getreclOn = new WWW(reclONUrl);
     yield return hs_getreclOn;
     
              if (string.IsNullOrEmpty(hs_getreclOn.error))
        {
		reclOn_off = (int)float.Parse(hs_getreclOn.text, System.Globalization.CultureInfo.InvariantCulture);
        }
        else reclOn_off = 0;


 }
	
	IEnumerator  getPicton () {
	
        // Both URLs embed the saved index formatted as a float, so index 2 requests "2.png" and
        // "2s.png".
        var ImgUrl1 = "http://www.studio.example/images/files/php/earthvs3/image/"+PlayerPrefs.GetFloat("ON")+".png";
        
        var ImgUrl1s = "http://www.studio.example/images/files/php/earthvs3/image/"+PlayerPrefs.GetFloat("ON")+"s.png";
        
        var Img1 = new WWW (ImgUrl1);
        
        var Img1s = new WWW (ImgUrl1s);
        
        yield return Img1;
        
        yield return Img1s;
        
        
        // OnGUI draws pictures in the large centred rectangle and pictures1 in the corner
        // rectangle.
        pictures = Img1.texture;
        
        pictures1 = Img1s.texture;
    } 
    
    
    IEnumerator getVersion() {
     
    var hs_getVersion = new WWW(VersONUrl);
    yield return hs_getVersion;
    
            if (!string.IsNullOrEmpty(hs_getVersion.error))
        {
		// On failure the version falls back to 5, which matches Loader's default, so no update
		// prompt appears.
		Version = 5;
        }
        else Version = (int)float.Parse(hs_getVersion.text, System.Globalization.CultureInfo.InvariantCulture);


    }
    
    
    	
}
