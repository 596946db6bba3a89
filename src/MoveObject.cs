using UnityEngine;

public class MoveObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Moves x to 0.5 and back forever over 5 s each way, in world space.
		iTween.MoveTo(this.gameObject, iTween.Hash("x",0.5,
		                                                "easetype", iTween.EaseType.linear, 
		                                                "looptype", iTween.LoopType.pingPong,
		                                                "time", 5.0));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
