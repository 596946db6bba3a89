/*
 * Plays a splash sequence with iTween callbacks: the background fades out over three seconds, done
 * fades it back in after a two-second delay, and LoadScene then waits 0.2 seconds and opens the
 * menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class CompanySplash : MonoBehaviour {
	public Transform trFadeBg;

	void Awake(){
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}

	void Start(){
		iTween.FadeTo(trFadeBg.gameObject, iTween.Hash("alpha",0,"time",3.0f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",this.gameObject));
	}

	void done(){
		iTween.FadeTo(trFadeBg.gameObject, iTween.Hash("alpha",1,"time",1.0f,"easetype",iTween.EaseType.linear,"oncomplete","LoadScene","oncompletetarget",this.gameObject,"delay",2.0f));
	}

	IEnumerator LoadScene () {
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene("menu");
	}
}
