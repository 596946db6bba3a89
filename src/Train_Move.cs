using UnityEngine;

/// <summary>
/// Drives a train forward along its own forward axis.
/// </summary>
public class Train_Move : MonoBehaviour {
	/// <summary>
	/// Units per second.
	/// </summary>
	public float speed = 10.0f;

	void Update () {
		// The train halts while paused or after the game stops.
		if (gameplay.isPaused || gameplay.isGameStopped) {
			return;
		}
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
