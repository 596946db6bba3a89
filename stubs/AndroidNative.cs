// Stand-in for the Android native plug-in's AdMob and Google Play classes: they show nothing and
// print what they are asked.
using System;
using System.Collections.Generic;
using UnityEngine;

class SA_Singletons {
	internal static Dictionary<Type, object> instances = new Dictionary<Type, object>();
}

public class SA_Singleton<T> where T : new() {
	public static T Instance {
		get {
			object instance;
			if (!SA_Singletons.instances.TryGetValue(typeof(T), out instance)) {
				instance = new T();
				SA_Singletons.instances[typeof(T)] = instance;
			}
			return (T)instance;
		}
	}
}

public enum GADBannerSize { SMART_BANNER }

public class AndroidAdMobController {
	bool interstitialLoaded;

	public void Init(string bannerId) { Debug.Log("AdMob Init " + bannerId); }
	public void SetInterstisialsUnitID(string interstitialId) { Debug.Log("AdMob interstitial unit " + interstitialId); }
	public void CreateAdBanner(TextAnchor anchor, GADBannerSize size) { Debug.Log("AdMob banner " + size + " " + anchor); }

	public void LoadInterstitialAd() { interstitialLoaded = true; }

	/// <summary>
	/// Shows only a loaded interstitial, and uses it up.
	/// </summary>
	public void ShowInterstitialAd() {
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Debug.Log("AdMob interstitial shown");
	}
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection {
	public static GPConnectionState State;

	public void Connect() {
		State = GPConnectionState.STATE_CONNECTED;
		Debug.Log("Google Play connected");
	}
}

public class GooglePlayManager {
	Dictionary<string, long> best = new Dictionary<string, long>();

	/// <summary>
	/// Keeps the best score per leaderboard.
	/// </summary>
	public void SubmitScoreById(string leaderboardId, long score) {
		long old;
		if (!best.TryGetValue(leaderboardId, out old) || score > old) best[leaderboardId] = score;
		Debug.Log("Google Play score " + score + " submitted to " + leaderboardId);
	}

	/// <summary>
	/// Prints the scores this stub instance has kept instead of opening the Google Play leaderboard
	/// screen. Engine.Restart clears the singleton table, so the scores are lost on restart.
	/// </summary>
	public void ShowLeaderBoardsUI() {
		Debug.Log("Google Play leaderboards:");
		foreach (KeyValuePair<string, long> board in best) {
			Debug.Log(board.Key + " " + board.Value);
		}
	}
}
