/*
 * Spins the object each frame about the axis named in rotaionAxis (X, Y or Z, either case) at
 * rotationSpeed degrees per second. Any other axis value leaves it still, and pausing or stopping
 * the game halts it.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	
	public float rotationSpeed;
	public string rotaionAxis;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (gameplay.isPaused || gameplay.isGameStopped) {
			return;
		}
		if(rotaionAxis == "X" || rotaionAxis == "x"){
			transform.Rotate(new Vector3(rotationSpeed,0f, 0f) * Time.deltaTime);
		} else if( rotaionAxis == "Y" || rotaionAxis == "y") {
			transform.Rotate(new Vector3(0f,rotationSpeed, 0f) * Time.deltaTime);
		} else if(rotaionAxis == "Z" || rotaionAxis == "z") {
			transform.Rotate(new Vector3(0f,0f,rotationSpeed) * Time.deltaTime);
		}
	}
}
