using UnityEngine;

// Attach this to a GUIText to make a frames/second indicator.
//
// It calculates frames/second over each updateInterval,
// so the display does not keep changing wildly.
//
// It is also fairly accurate at very low FPS counts (<10).
// We do this not by simply counting frames per interval, but
// by accumulating FPS for each frame. This way we end up with
// correct overall FPS even if the interval renders something like
// 5.5 frames.

public class ShowFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public bool showDelta = false;
	public bool enable=false;
	
	private float accum=0; // FPS accumulated over the interval
	private int frames=0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public void Start()
	{
		if( !GetComponent("GUIText") )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		timeleft = updateInterval;  
	}

	public void Update()
	{
	
		// The public `enable` flag gates counting separately from the component's own `enabled`;
		// while false, nothing accumulates.
		if ( enable==false)
			return;
		
		timeleft -= Time.deltaTime;
		// Adds this frame's own FPS. Frames of 0.02s and 0.04s add 50 and 25, and 2 frames average
		// 37.5. A timeScale of 0 adds 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			if ( showDelta==true)
				guiText.text = (accum/frames).ToString("f2") + " delta :" + Time.deltaTime.ToString () + " deltaSM :"+Time.smoothDeltaTime.ToString ();	
			
			if ( showDelta==false)
				guiText.text = (accum/frames).ToString("f0");	
				
			
			// Every interval starts fresh, so each figure covers only the last updateInterval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
