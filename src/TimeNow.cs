using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class TimeNow : MonoBehaviour
{
    public bool OnLine;
    public GUISkin mySkin;
    public double TimeS;
    public string timeN = "Loading";
    public bool copyright;
    public string Ip = "";
    public double TimeNew;
    public int WidthX = 10000;
    public static double vremya;
    public float Ycopy;
    public string TimeUrl = "http://www.studio.example/images/files/php/earthvs3/date.php"; 
    public string IpUrl = "http://www.studio.example/images/files/php/earthvs3/ip.php";
    public string TimeSUrl = "http://www.studio.example/images/files/php/earthvs3/times.php";
    public string CountDayUrl = "http://www.studio.example/images/files/php/earthvs3/counter/counter_day.php"; 
    public string UserUrl = "http://www.studio.example/images/files/php/earthvs/counter3/users.php"; 
    public string WorkUrl = "http://www.studio.example/images/files/php/earthvs/counter3/work.php";
    public int TimeUpdate = 60;
    public float Tim = 55;
    public float TimeIP = 0;
    public float TimeUpdateIP = 10;
    public float TimeWork = -490;
    void  Start ()
    {
    
            // Random.Range with ints gives 1 to 99999, so rotation and zoom driven by vremya start
            // at an arbitrary phase.
            vremya = Random.Range(1, 100000);
        
        // The user request goes out only while no positive status has been saved under "Time".
        // getTimeS writes that key once it gets a positive reply.
        if(PlayerPrefs.GetFloat("Time") == 0) StartCoroutine(getUser()); 
        StartCoroutine(getTimeS());
        StartCoroutine(getCountD());
    }
 
    void  FixedUpdate ()
    {
        
        	
        vremya += Time.deltaTime;
        
        
        
        
        Tim += Time.deltaTime;
        
        TimeIP += Time.deltaTime; 
        
        TimeNew += Time.deltaTime;
        
        // After 20 s the label turns on and Ycopy rises at 50 px per second until it reaches about
        // 30, which takes about 0.6 s. Once TimeNew passes 30, the label descends only while TimeS
        // equals 1.
        if(TimeNew > 20 && copyright == false) copyright = true;
        if(Ycopy < 30 && copyright && TimeNew < 30) Ycopy += Time.deltaTime * 50;
        if(Ycopy > 0 && copyright && TimeNew > 30 && TimeS == 1) Ycopy -= Time.deltaTime * 50;
        
 
        // Обновление времени
        if(Tim > TimeUpdate) {
		// Tim starts at 55 and TimeUpdate is 60, so the first refresh runs about 5 s after start
		// and then every 60 s.
		StartCoroutine(getTime()); 
		StartCoroutine(getTimeS()); 
		
		// This check reads TimeS before the new getTimeS reply has arrived, so it uses the
		// previous result.
		if(TimeS != 1) {timeN = "OffLine"; OnLine = false;}
		
        Tim = 0;
        }
        
        // IP polling runs only while OnLine, which getTime sets on success, and repeats every
        // TimeUpdateIP seconds.
        if(TimeIP > TimeUpdateIP && OnLine) {
		StartCoroutine(getIp()); 
        TimeIP = 0;
        }
        
        // TimeWork starts at -490, so the first work request fires immediately and then again
        // every 300 s.
        if(Time.time - TimeWork > 300) {
        TimeWork = Time.time;
        StartCoroutine(getWork());
        }
    }
 
 
    //Вывод текста
    void  OnGUI ()
    {
    
    	
        GUI.skin = mySkin;
        
        if(TimeS != 1)timeN = "OffLine";
        
        if(copyright) GUI.Label(new Rect(Screen.width - 400, Screen.height - Ycopy, 600f, 30), "Copyright Example Studio. All rights reserved. www.studio.example");
    }
    
    
    IEnumerator getTime() {
     var hs_get = new WWW(TimeUrl);
     yield return hs_get;
    
            if (!string.IsNullOrEmpty(hs_get.error))
        {
         timeN = "OffLine"; OnLine = false;
        }
        else{
        
         timeN = hs_get.text; OnLine = true;
         } 
    }
    
    IEnumerator getIp() {
     var hs_getIP = new WWW(IpUrl);
     yield return hs_getIP;
    
            if (!string.IsNullOrEmpty(hs_getIP.error))
        {
        }
        else Ip = hs_getIP.text;
    }
    
    IEnumerator getTimeS() {
     var hs_getTimeS = new WWW(TimeSUrl);
     yield return hs_getTimeS;
     
              if (!string.IsNullOrEmpty(hs_getTimeS.error))
        {
		TimeS = 0;
        }
        else TimeS = float.Parse(hs_getTimeS.text, System.Globalization.CultureInfo.InvariantCulture);
        // Only a positive status is saved, and that saved value skips getUser on later starts.
        if(TimeS > 0) PlayerPrefs.SetFloat("Time", (float)TimeS);


    }
    IEnumerator getCountD() {
     var hs_getCountD = new WWW(CountDayUrl);
     yield return hs_getCountD;
 
    }
    IEnumerator getUser() {
     var hs_getUser = new WWW(UserUrl);
     yield return hs_getUser;
    
    }
    IEnumerator getWork() {
     var hs_getWork = new WWW(WorkUrl);
     yield return hs_getWork;
    }
}
