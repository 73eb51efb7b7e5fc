using UnityEngine;

public class HUDFPS : MonoBehaviour {

	public  float updateInterval = 0.5F;
	
	private float        accum   = 0; // FPS accumulated over the interval
	private int          frames  = 0; // Frames drawn over the interval
	private float        timeleft; // Left time for current interval
	
	public static string displayFPS;
	public static float FPS;

	void  Start ()
	{
		timeleft = updateInterval;  
	}
	
	void  Update () {
		timeleft -= Time.deltaTime;
		// Sums instantaneous rates scaled by timeScale; a paused frame (timeScale 0, no delta)
		// adds 0.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			FPS = accum/frames;
			// Frames per second averaged over the interval, for example 30 frames near 60 each
			// give "60.00 FPS".
			displayFPS = string.Format("{0:F2} FPS",FPS);
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
