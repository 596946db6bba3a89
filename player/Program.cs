using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: registers the scenes, loads the splash and plays it from the
/// commands typed on standard input, one a line.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Application.platform = RuntimePlatform.Android;
		if (args.Length == 2 && args[0] == "--platform") {
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1]);
		}
		Scenes.Register();
		Engine.LoadScene("splash");

		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try {
				Command(words);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Command (string[] words) {
		switch (words[0]) {
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), true);
				break;
			case "tap":
				Engine.Tap(words[1]);
				break;
			case "key":
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "enter":
				Engine.Contact("OnTriggerEnter", words[1], words[2]);
				break;
			case "exit":
				Engine.Contact("OnTriggerExit", words[1], words[2]);
				break;
			case "look":
				if (words.Length > 1) {
					GameObject go = GameObject.Find(words[1]);
					if (go == null) Console.WriteLine("look " + words[1] + ": no active object of that name"); else Look(go.transform, 0);
				} else {
					foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
						if (t.parent == null) Look(t, 0);
					}
				}
				break;
			default:
				Console.WriteLine("commands: wait S, tap NAME, key Escape, enter A B, exit A B, look [NAME], quit");
				break;
		}
	}

	/// <summary>
	/// One active object a line, indented by depth: name, position of a root object or local position
	/// of a child when not (0, 0, 0), scale when not 1, TextMesh text, material name and colour alpha.
	/// </summary>
	static void Look (Transform t, int depth) {
		if (!t.gameObject.activeInHierarchy) return;
		string line = new string(' ', depth * 2) + t.name;
		if (t.parent == null) line += " " + t.position;
		else if (t.localPosition.x != 0 || t.localPosition.y != 0 || t.localPosition.z != 0) line += " " + t.localPosition;
		if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) line += " scale " + t.localScale;
		TextMesh tm = t.GetComponent<TextMesh>();
		if (tm != null) line += " \"" + tm.text.Replace("\n", "\\n") + "\"";
		Renderer r = t.GetComponent<Renderer>();
		if (r != null) line += " " + r.material.name + " alpha " + r.material.color.a.ToString("0.##", CultureInfo.InvariantCulture);
		Console.WriteLine(line);
		foreach (Transform child in t) {
			Look(child, depth + 1);
		}
	}
}
