using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

/// <summary>
/// What a touch handler is given: the Collider that was touched.
/// </summary>
public class ObserverTouch {
	public Collider TouchCollider;

	public ObserverTouch(Collider touchCollider) {
		TouchCollider = touchCollider;
	}
}

/// <summary>
/// Turns taps on this object's Collider into TouchDown and TouchUp events for the scene controller.
/// </summary>
public class ObserverCollider : MonoBehaviour {
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	void OnMouseDown () {
		if (TouchDown != null) {
			TouchDown(new ObserverTouch(GetComponent<Collider>()));
		}
	}

	void OnMouseUp () {
		if (TouchUp != null) {
			TouchUp(new ObserverTouch(GetComponent<Collider>()));
		}
	}
}
