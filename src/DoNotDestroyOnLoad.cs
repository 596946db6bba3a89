/*
 * Keeps a single instance alive across scene loads and destroys later copies, except in the
 * gameplay scene.
 */
using UnityEngine;

public class DoNotDestroyOnLoad : MonoBehaviour {
	static private DoNotDestroyOnLoad instanceRef;
	
	void Awake () {
		if(Application.loadedLevelName == "gameplay") {
			return;
		}

		if (instanceRef==null) {
			instanceRef = this;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}
}
