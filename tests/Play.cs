using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new Android install of the game would: no saved preferences, fresh
/// statics, the player's scenes registered; what the game prints is kept for the test to read.
/// </summary>
public abstract class Play : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected Play () {
		Console.SetOut(output);
		Restart();
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
	}

	public void Dispose () { Console.SetOut(console); }

	protected string Output { get { return output.ToString(); } }

	static Dictionary<FieldInfo, object> initialStatics;

	/// <summary>
	/// Ends the game as a process exit would: the engine forgets its objects and the game's statics
	/// go back to their first values; only the saved preferences stay.
	/// </summary>
	protected static void Restart () {
		Engine.Restart();
		if (initialStatics == null) {
			initialStatics = typeof(gameplay).Assembly.GetTypes()
				.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(field => !field.IsLiteral && !field.IsInitOnly)
				.ToDictionary(field => field, field => Copy(field.GetValue(null)));
		}
		foreach (KeyValuePair<FieldInfo, object> initial in initialStatics) {
			initial.Key.SetValue(null, Copy(initial.Value));
		}
	}

	static object Copy (object value) {
		Dictionary<string, string> table = value as Dictionary<string, string>;
		return table == null ? value : new Dictionary<string, string>(table);
	}

	protected static void Wait (float seconds) { Engine.Run(seconds, false); }

	protected static void Tap (params string[] names) {
		foreach (string name in names) {
			Assert.True(Engine.Tap(name), "tap " + name);
		}
	}

	protected static bool Shown (string name) { return GameObject.Find(name) != null; }
	protected static string Text (string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	protected static void Menu () {
		Engine.LoadScene("menu");
		Wait(1);
	}

	/// <summary>
	/// From the menu to level selection with the truck shown after the given taps of btnNext.
	/// </summary>
	protected static void LevelSelection (int nextTaps) {
		Menu();
		Tap("btnPlay");
		Wait(3);
		for (int i = 0; i < nextTaps; i++) {
			Tap("btnNext");
			Wait(2);
		}
		Tap("btnGo");
		Wait(2.5f);
	}

	/// <summary>
	/// Through the menu, which sets up the ads and Google Play, straight into a level.
	/// </summary>
	protected static void Gameplay (int level, int car) {
		Engine.LoadScene("menu");
		mainmenu.selectedLevel = level;
		mainmenu.selectedCar = car;
		Engine.LoadScene("gameplay");
		Wait(0.5f);
	}

	protected static void Finish (int seconds) {
		GameObject.Find("controlsUI").GetComponent<controls>().tsTotalTime = TimeSpan.FromSeconds(seconds);
		Engine.Contact("OnTriggerEnter", "Player" + mainmenu.selectedCar, "finishPos");
	}
}
