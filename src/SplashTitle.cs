/*
 * Fades the first logo in and out, fades the second logo in, holds, then loads one of two scenes
 * depending on whether an avatar was chosen.
 */
using UnityEngine;
using System.Collections;

public class SplashTitle : MonoBehaviour {
	public UITexture textureLogo1;
	public UITexture textureLogo2;
	public string Level1Name;
	public string Level2Name;

	public float Delay = 1;

	void Awake(){
		textureLogo1.alpha = 0;
		textureLogo2.alpha = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(SplashAndLoadGame());
	}
	
	IEnumerator SplashAndLoadGame() {
		
		float a_value = 0;
		
		while(a_value < Delay) {
			textureLogo1.alpha = a_value;
			yield return null;
			a_value += Time.deltaTime; 
		}
		
		yield return new WaitForSeconds(Delay);
		
		// The fade-out always starts from 1 and lasts about one second, whatever Delay is.
		a_value = 1;
		
		while(a_value > 0) {
			textureLogo1.alpha = a_value;
			yield return null;
			a_value -= Time.deltaTime; 
		}
		
		yield return new WaitForSeconds(Delay);

		a_value = 0;
		
		// The second logo's fade runs for Delay plus half a second, for example 1.5 seconds when
		// Delay is 1.
		while(a_value < Delay + 0.5f) {
			textureLogo2.alpha = a_value;
			yield return null;
			a_value += Time.deltaTime; 
		}
		
		yield return new WaitForSeconds(Delay + 4);

		if (PlayerPrefs.GetInt(GameData.PREFS_IS_AVATAR_SELECTED, 0) == 0){
			Application.LoadLevel (Level1Name);
		}else {
			Application.LoadLevel (Level2Name);
		}
	}
}
