/*
 * A stopwatch based on Time.time. Instead of counting elapsed time, it shifts startTime: pausing,
 * DecTimer and AddTime all move startTime. RunTimer starts it, EndTimer freezes it and formats it
 * with hundredths, and Update refreshes curStrTime with tenths.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	public bool run = false;
	public bool end = true;
	
	public float startTime = 0;
	public float endTime = 0;
	public float curTime = 0;
	public string curStrTime = "00:00.0";
	
	public bool pause=false;
	
	public float dec=0;
	
	
	/// <summary>
	/// Moving startTime earlier adds seconds to the elapsed time.
	/// </summary>
	public void AddTime(float seconds){
		startTime-=seconds;
	}
	
	public void PauseTimer(bool state) {
		pause=state;
	}
	
	/// <summary>
	/// Moving startTime later removes seconds from the elapsed time, and dec keeps the running
	/// total removed.
	/// </summary>
	public void DecTimer(float seconds){
		startTime+=seconds;
		dec+=seconds;
	}

	public void EndTimer(){
		// Only ends a running timer, because RunTimer is what clears end.
		if(end) return;
		run = false;
		end = true;
		endTime = Time.time;
		
		// A negative result is clamped to zero and startTime is reset to now.
		curTime = endTime - startTime;		
		if (curTime <0){
			startTime=Time.time;
			curTime=0;
		}
		int min = (int)(curTime / 60);
		int sec = (int)(curTime % 60);
		// For example, curTime 75.25 gives 1 minute, 15 seconds and 25 hundredths, so "01:15.25".
		int msec = (int)((curTime * 100)%100);
		curStrTime = string.Format("{0:00}:{1:00}.{2:00}",min,sec,msec);
	}
	/// <summary>
	/// Formats the stored curTime the same way as EndTimer without changing any state.
	/// </summary>
	public string ProcessEndTimer(){
		int min = (int)(curTime / 60);
		int sec = (int)(curTime % 60);
		int msec = (int)((curTime * 100)%100);
		return string.Format("{0:00}:{1:00}.{2:00}",min,sec,msec);
	
	}

	public void RunTimer(){
		if(run) return;
		run = true;
		end = false;
		startTime = Time.time;
	}

	public void Update () {
		// While paused, startTime moves forward with each frame, so the elapsed time stays fixed.
		if (pause)
			startTime+=Time.deltaTime;
		else{
			if (run)	
				curTime = Time.time-startTime; 
			else 	
				curTime = endTime-startTime;
		
		if (curTime <0){
			startTime=Time.time;
			curTime=0;
		}
		
		int min = (int)(curTime / 60);
		int sec = (int)(curTime % 60);
		// Here it shows tenths: 75.25 gives "01:15.2".
		int msec = (int)((curTime * 10)%10);
		curStrTime = string.Format("{0:00}:{1:00}.{2:0}",min,sec,msec);

		}
	}
}
