/*
 * Measures level time from a start mark, minus accumulated paused spans, and reports whole or
 * fractional seconds plus a periodic tick. StartTimer must run before readings update; while
 * paused or stopped, getters return the last computed value.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public bool isStarted, isPaused;
	float timeDelay;
	double start = -1;
	double startTime = -1,seconds = -1;
	double start_paused_seconds = -1, paused_seconds = -1;
	
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0; paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Stop(){
		reset ();
		isPaused = false;
		isStarted = false;
	}

	public void StartTimer(){
		if (isStarted)
			return;
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}


	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	public void SetTimeDuration(float t){
		timeDelay = t;
	}
	public void Increment(float t){
		// Moving the start later shortens elapsed time; a start beyond now would give a negative
		// reading, so the timer resets and stops instead.
		start += t;
		if (start > Time.timeSinceLevelLoad)
			reset ();
	}
	public void Decrement(float t){
		start -= t;
		if (start < 0)
			reset ();
	}

	public int GetElapsedTime(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return ((int)seconds);		
		} else
			return ((int)seconds);		
	}

	public float GetElapsedSeconds(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return ((float)seconds);		
		} else
			return ((float)seconds);		
	}

	public bool Toggle(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// Fires when at least timeDelay seconds have passed since the last firing; with delay
			// 2 and readings 1.5, 2.1, 3.9, 4.2 it fires at 2.1 and 4.2.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}
			return false;		
		} else
			return false;		
	}

     
    
}
