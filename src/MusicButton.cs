/*
 * Mirrors the stored music switch with on and off buttons; each click flips it and stops or
 * resumes background music through BGMManager.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {

	public GameObject OnButton;
	public GameObject OffButton;
	
	void Start () {
		// 1 means on; a missing key also counts as on, and any other value counts as off.
		int musicState = PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1);
		
		if(musicState == 1){
			OnButton.SetActive(true);
			OffButton.SetActive(false);
		}else{
			OffButton.SetActive(true);
			OnButton.SetActive(false);
		}
	}
	
	void OnClick() {
		int musicState = PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1);
		
		if(musicState == 1){
			OnButton.SetActive(false);
			OffButton.SetActive(true);
			BGMManager.instance.StopMusic();
			PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE,0);
		}else{
			OffButton.SetActive(false);
			OnButton.SetActive(true);
			BGMManager.instance.ContinueMusic();
			PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE,1);
		}
	}
}
