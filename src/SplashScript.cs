/*
 * Fades a splash texture in, holds it, then loads one of two scenes depending on whether an avatar
 * was already chosen.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {
	public UITexture textureSplash;
	public string Level1Name;
	public string Level2Name;

	public float Delay = 1;

	void Awake(){
		textureSplash.alpha = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(SplashAndLoadGame());
	}

	IEnumerator SplashAndLoadGame() {

		float a_value = 0;

		while(a_value < Delay) {
			textureSplash.alpha = a_value;
			yield return null;
			a_value += Time.deltaTime; 
		}

		yield return new WaitForSeconds(Delay);

		// A stored 0, or no key at all, means no avatar was chosen yet, so Level1Name loads.
		if (PlayerPrefs.GetInt(GameData.PREFS_IS_AVATAR_SELECTED, 0) == 0){
			Application.LoadLevel (Level1Name);
		}else {
			Application.LoadLevel (Level2Name);
		}
	}

}
