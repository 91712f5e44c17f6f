/*
 * Shows the local wall-clock time as HH:MM:SS in the top-left corner, refreshed on each physics
 * step.
 */
using UnityEngine;
 
[System.Serializable]
public class TimeUser : MonoBehaviour
{
    public GUISkin mySkin;
    private System.DateTime currentTime = new System.DateTime();
    private object currentMillisecond;
    private object currentSecond;
    private object currentMinute;
    private object currentHour;
    
    void FixedUpdate ()
    {
        currentMillisecond = System.DateTime.Now.Millisecond;
        
        // Values 0 to 9 get a leading "0" through string concatenation, while larger ones stay as
        // boxed ints. Each field can therefore hold either type, and OnGUI joins them as text.
        if(System.DateTime.Now.Second>9) currentSecond = System.DateTime.Now.Second;
        else currentSecond = "0"+System.DateTime.Now.Second;

        if(System.DateTime.Now.Minute>9) currentMinute = System.DateTime.Now.Minute;
        else currentMinute = "0"+System.DateTime.Now.Minute;
        
        if(System.DateTime.Now.Hour>9) currentHour = System.DateTime.Now.Hour;
        else currentHour = "0"+System.DateTime.Now.Hour;
    }
 
 
    //Вывод текста
     void OnGUI ()
   {
		GUI.skin = mySkin;
        
        GUI.Label (new Rect (10, 10, 600, 50), currentHour + ":" + currentMinute + ":" + currentSecond);
    }
}
