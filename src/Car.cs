using UnityEngine;

/// <summary>
/// Ends the run when the truck reaches the finish: scores it, then unlocks the best truck that the
/// new total reaches, or shows the cleared popup.
/// </summary>
public class Car : MonoBehaviour {
	private gameplay objGame;

	void Start () {
		// Needs an object named _scriptObject with a gameplay component in the scene.
		objGame = GameObject.Find("_scriptObject").GetComponent<gameplay>();
	}

	void OnTriggerEnter (Collider other) {
		if(gameplay.isGameStopped) {
			return;
		}

		if(other.gameObject.name == "finishPos") {
			int totalScore = objGame.CheckScoreValue();
			int truckNum = 0;
			for(int i = 0; i < CommonFunctions.totalPlayerTrucks; i++) {
				if(totalScore >= int.Parse(CommonFunctions.getGameDictionaryData("playertruck" + i + "unlockvalue"))) {
					truckNum = i;
				}
			}
			objGame.showUnlockTruck(truckNum);
		}
	}
}
