/*
 * Averages per-frame rates (1 / frame time, measured in real time) and writes the mean to the
 * object's TextMesh every updateInterval seconds. For example, frames of 0.02 and 0.025 seconds
 * give rates of 50 and 40, which average to 45.00. HasFPS returns true only after three intervals.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	float accum;
	float frames;
	float timeleft;
	float lastSample;
	int gotIntervals;
	public float updateInterval = 1;

	private float fps = 15.0f;
	void Start () {
		timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
	}
	
	float GetFPS() {
		return fps;
	}
	
	bool HasFPS() {
		return gotIntervals>2;
	}

	void Update () {
		++frames;
		float realTimeNow = Time.realtimeSinceStartup;
		float deltaRealTime = realTimeNow-lastSample;
		lastSample = realTimeNow;

		timeleft -= deltaRealTime;
		accum += 1/deltaRealTime;
		if( timeleft <= 0.0f ) {  
			// display two fractional digits (f2 format)
			fps = accum/frames;
			transform.GetComponent<TextMesh>().text = "FPS=" + fps.ToString("f2");
			timeleft = updateInterval;  
			accum = 0.0f;
			frames = 0;
			gotIntervals++;
		}
	}
}
