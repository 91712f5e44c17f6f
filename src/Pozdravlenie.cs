/*
 * For the first 5 seconds this draws a full-screen background with a growing loading bar. If the
 * server switch is on, it shows a downloaded 300×300 picture in the bottom-left corner between 25
 * and 45 seconds. Start launches two independent coroutines, one for the switch value and one for
 * the picture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Pozdravlenie : MonoBehaviour {
	
	public Texture2D pictures;
	public Texture2D fon;
	public Texture2D loading;
	
	public int pozdrOn_off;
	public string pozdrONUrl = "http://www.studio.example/images/files/php/earthvs3/pozdr.php"; 
	
	public Rect positionpict = new Rect (10, Screen.height - 310, 300, 300);
	public Rect fonrect = new Rect (0, 0, Screen.width, Screen.height);
	public Rect loadrect = new Rect (10, Screen.height - 20, Screen.width - 10, Screen.height - 10);
	
	void Start () {
		
			StartCoroutine(getpozdrOn());
			StartCoroutine(getPicton());
	
	}
	
	
	void FixedUpdate () {
	
	positionpict = new Rect (10, Screen.height - 310, 300, 300);
	fonrect = new Rect (0, 0, Screen.width, Screen.height);
	// The bar width grows linearly with Time.time, so at 2.5 s it is half of Screen.width - 10 and
	// full at 5 s, after which OnGUI stops drawing it.
	loadrect = new Rect (10, Screen.height - 20, (Screen.width - 10) * Time.time/5, 5);
	
	}
	
	void OnGUI () {
	
	if(Time.time > 25 && Time.time < 45 && pozdrOn_off > 0) GUI.DrawTexture(positionpict,  pictures);
	
	
	if(Time.time < 5)	GUI.DrawTexture(fonrect, fon);
	
	if(Time.time < 5)	GUI.DrawTexture(loadrect, loading);
	
	}
	
	
	IEnumerator  getPicton () {
        var ImgUrl1 = "http://www.studio.example/images/files/php/earthvs3/image/pozdravlenie.png";
        var Img1 = new WWW (ImgUrl1);
        yield return Img1;
        pictures = Img1.texture;
    } 
	
	
	IEnumerator getpozdrOn() {
	
     var hs_getpozdrOn = new WWW(pozdrONUrl);
     yield return hs_getpozdrOn;
     
              if (string.IsNullOrEmpty(hs_getpozdrOn.error))
        {
		// The reply is parsed as a float and then truncated, so "1.9" gives 1. A request error
		// sets 0, which keeps the picture hidden.
		pozdrOn_off = (int)float.Parse(hs_getpozdrOn.text, System.Globalization.CultureInfo.InvariantCulture);
        }
        else pozdrOn_off = 0;


 }
}
