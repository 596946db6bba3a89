using System;
using UnityEngine;

/// <summary>
/// Chase camera: stays distance units behind the target, height units above it, with damped yaw and
/// height.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	// The target we are following
	public static Transform target;
	public float targetHeight = 1.5f;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float heightDamping = 4.0f;
	
	public float rotationDamping = 2.0f;

	public float turnFromInput = 45.0f;

	private Vector3 camTrans;
	float xRotationAngle;
	int selTruck;

	float wantedRotationAngle;
	float wantedHeight;
	float currentRotationAngle;
	float currentHeight;
	
	public static bool cam1 = false, cam2 = false;

	// Use this for initialization
	void Start () {
		cam1 = true;

		// The truck object must be named Player plus the selected index, e.g. Player2; otherwise
		// Find returns null.
		target = GameObject.Find("Player" + mainmenu.selectedCar).transform;

		xRotationAngle = 23.0f;
		selTruck = mainmenu.selectedCar;
		// Per-truck framing; an index outside 0 to 4 keeps the inspector values.
		switch(selTruck) {
			case 0 : distance = 9; height = 6; break;
			case 1 : distance = 10; height = 6; break;
			case 2 : distance = 9.5f; height = 7; break;
			case 3 : distance = 9; height = 6; break;
			case 4 : distance = 10; height = 7; break;
		}
	}
	
	
	// Update is called once per frame
	void LateUpdate () {
		// Calculate the current rotation angles
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		
		transform.position = target.position;
		// Offsets backward along the damped yaw only, so target pitch and roll do not tilt the
		// camera path.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		Vector3 tem = transform.position;
		tem.y = currentHeight;
		transform.position = tem;
		
		// Always look at the target
		transform.LookAt (target);
		
		// Overrides the LookAt above with a fixed 23° downward pitch and the damped yaw, so the
		// view does not follow the target's vertical position.
		transform.localRotation = Quaternion.Euler(xRotationAngle, currentRotationAngle, 0);
	}


}
