/*
 * Toggles a stored sound flag, where 1 means on and 0 means off, and shows whichever of two
 * buttons matches it.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	public GameObject OnButton;
	public GameObject OffButton;

	// Use this for initialization
	void Start () {
		int isOn = PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1); //1: on, 0:off
		if (isOn == 1){
			OnButton.SetActive(true);
			OffButton.SetActive(false);
		}else{
			OffButton.SetActive(true);
			OnButton.SetActive(false);
		}
	}

	void OnClick(){
		// Reads the stored value again rather than caching it, so the saved preference decides the
		// next state.
		int isOn = PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1); //1: on, 0:off
		if (isOn == 1){
			OnButton.SetActive(false);
			OffButton.SetActive(true);
			PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 0);
		}else{
			OffButton.SetActive(false);
			OnButton.SetActive(true);
			PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 1);
		}
	}
}
