using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Gameplay HUD: times the run from its start and shows the time as mm:ss.
/// </summary>
public class controls : MonoBehaviour {
	/// <summary>
	/// Set by gameplay before it loads the menu, so the menu opens on level selection.
	/// </summary>
	public static bool showLevelSelection;

	public Stopwatch stopWatch = new Stopwatch();
	public TimeSpan tsTotalTime;
	public TextMesh dispTime;

	void Start () {
		stopWatch.Start();
	}

	void Update () {
		tsTotalTime = stopWatch.Elapsed;
		dispTime.text = string.Format("{0:00}:{1:00}", (int)tsTotalTime.TotalMinutes, tsTotalTime.Seconds);
	}

	public void AllSoundOFF () {
		foreach (AudioSource source in FindObjectsOfType<AudioSource>()) {
			source.Stop();
		}
	}
}
