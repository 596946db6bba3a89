/*
 * Fails the level when this object stops touching an object named exitcollider, through either a
 * trigger or a collision. It does this by calling showlevelfailed on the gameplay component of
 * _scriptObject, and does nothing once the game is stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	private gameplay objGame;

	void Awake () {}

	void Start () {
		objGame = GameObject.Find("_scriptObject").GetComponent<gameplay>();
	}

	void OnTriggerExit (Collider other) {
		Debug.Log(other.gameObject.name + " -> " + gameplay.isGameStopped);
		if(gameplay.isGameStopped) {
			return;
		}

		if(other.gameObject.name == "exitcollider") {
			objGame.showlevelfailed();
		}
	}

	void OnCollisionExit (Collision other) {
		if (gameplay.isGameStopped) {
			return;
		}

		if(other.gameObject.name == "exitcollider") {
			objGame.showlevelfailed();
		}
	}
}
